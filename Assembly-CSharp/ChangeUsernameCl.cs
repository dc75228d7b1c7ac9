/*
 * Asks the server to change the player's username and lets the caller poll for the outcome.
 * ChangeUsername starts _ChangeUsername. That coroutine posts the new name with the stored player
 * id, api key, device identifiers and an md5 check value, then maps the decrypted bare-code reply
 * into changeUsernameResult. On success it also writes the name to un15.arp. ChangeUsernameResult
 * is polled and hands out the final code once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using CryptoHelperClSln;

public class ChangeUsernameCl : MonoBehaviour
{

    ObvolixFunc func;
    /// <summary>
    /// Public completion flag; true once _ChangeUsername has stored its final code.
    /// </summary>
    public bool IsChangeUsername = false;
    /// <summary>
    /// Public in-progress flag; while true, ChangeUsername starts nothing.
    /// </summary>
    public bool IsChangeUsernameBeg = false;
    public string changeUsernameResult="-1";
    public void ChangeUsername(string username)
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsChangeUsernameBeg)
        {
            // The coroutine sets IsChangeUsernameBeg before its first yield, during this call.
            StartCoroutine(_ChangeUsername(username));
        }
    }
    private IEnumerator _ChangeUsername(string username)
    {
        func = GetComponent<ObvolixFunc>();

        IsChangeUsernameBeg = true;
        IsChangeUsername = false;
        changeUsernameResult = "2";

        WWWForm frm = new WWWForm();
        
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        // The api key file name is built from Application.companyName and Application.productName
        // plus ".arp".
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        // The check value is the md5 of the player id wrapped in fixed text.
        string md = func.md5("dtgetdatal" + func.playerId + "**");


        frm.AddField("username", username);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion +"/ChangeUsername.php?t="+DateTime.Now.Ticks, frm);
        // These headers and the tick count in the URL keep caches from answering with an earlier
        // reply.
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;

        yield return www.SendWebRequest();

        if (func.isDebug) { Debug.Log("ChangeUsername.php: " + www.downloadHandler.text); }
        // A transport error or an empty body both end as "-1".
        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("ChangeUsername.php:res "+res); }

                // The reply is a bare code, not JSON, and the codes are remapped. Server "-1"
                // becomes "-3", "1" saves the name and stays "1", "-2" stays "-2", and anything
                // else becomes "-1".
                if (res.CompareTo("-1") == 0) { changeUsernameResult = "-3"; }
                else if (res.CompareTo("1") == 0) { func.writeFile(func.FolderPathDt, "un15.arp",username);changeUsernameResult = "1"; }
                else if (res.CompareTo("-2") == 0) { changeUsernameResult = "-2"; }
                else changeUsernameResult = "-1";

            }
            else
            {
                changeUsernameResult = "-1";
            }
        }
        else
        {
            changeUsernameResult = "-1";
        }

        // Set only after changeUsernameResult is final.
        IsChangeUsername = true;
        yield return new WaitForFixedUpdate();
    }

	/// <summary>
	/// Returns "none" when nothing is pending and "2" while running, and a finished code once. It
	/// returns "-1" early when func.CanUse is false.
	/// </summary>
	public string ChangeUsernameResult()
	{func = GetComponent<ObvolixFunc>();
		if (!func.CanUse) return "-1";

		string res = "-1";
        if (IsChangeUsernameBeg)
        {
            if (IsChangeUsername)
            {

                // Everything except "1" and "-2" is reported as "-3". That covers both a server
                // "-1" (stored as "-3") and connection failures (stored as "-1").
                if (changeUsernameResult == "1")
                {
                    res = "1";//success
                }
                else
                if (changeUsernameResult == "-2")
                {
                    res = "-2";//username exists
                }
                else
                {                    
                    res = "-3";//error
                }
                IsChangeUsernameBeg = false;
            }
            else
            {
                res = "2";
            }
        }
        else
        {
            return "none";
        }
		return res;
	}

	
}
