/*
 * Sends a password change (old and new password) to the server and lets the caller poll for the
 * outcome. ChangePassword starts _ChangePassword. That coroutine posts the encrypted
 * "old:new:playerId" string with an md5 check value, decrypts the JSON reply and stores its result
 * field in ChangePassResult. ChangePasswordResult is polled for "2" while the request runs and
 * hands out the final code once. Unlike the nickname change, nothing is written locally on
 * success.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using UnityEngine.UI;
using CryptoHelperClSln;
using ObvoLix;

public class ChangePasswordCl : MonoBehaviour
{

    ObvolixFunc func;
    /// <summary>
    /// Becomes true once the coroutine has stored a final code in ChangePassResult.
    /// </summary>
    private bool IsChangePass = false;
    /// <summary>
    /// Guards against overlapping requests; cleared only when ChangePasswordResult returns a
    /// finished code.
    /// </summary>
    private bool IsChangePassBeg = false;
    /// <summary>
    /// "2" while running; afterwards the server's result value, or "-4" for an empty, unreadable or
    /// result-less reply.
    /// </summary>
    public string ChangePassResult = "-1";
    public void ChangePassword(string oldPass,string newPass)
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsChangePassBeg)
        {
            // The guard flag is set inside the coroutine before its first yield, which happens
            // during this call, so repeat calls are ignored at once.
            StartCoroutine(_ChangePassword(oldPass,newPass));
        }
    }
    private IEnumerator _ChangePassword(string oldPass,string newPass)
    {
        func = GetComponent<ObvolixFunc>();
        IsChangePassBeg = true;
        IsChangePass = false;
        ChangePassResult = "2";


        WWWForm frm = new WWWForm();

        // The player id comes from pid15.arp at request time, not from an earlier cached value.
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        // The three values are colon-joined, so "a", "b" and "42" are encrypted as "a:b:42".
        string data = oldPass + ":" + newPass + ":" + func.playerId;
        string DataToSend = CryptoHelper.Encrypt(data);

        // The check value is the md5 of the player id followed by fixed text.
        string md = func.md5(func.playerId + "chngpass");
        frm.AddField("data", DataToSend);
        frm.AddField("playerId", func.playerId);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/ChangePass.php?t=" + DateTime.Now.Ticks, frm);
        // The tick-based query string and these headers keep any cache from returning an earlier
        // reply.
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;

        yield return www.SendWebRequest();

        if (func.isDebug) { Debug.Log("ChangePass.php: " + www.downloadHandler.text); }
        try
        {
            // An empty body also covers a failed connection and is reported as "-4".
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("ChangePass.php res: " + res); }
                // Cuts the decrypted text after its last closing brace; with no brace the text
                // becomes empty and the request ends with "-4".
                res = res.Substring(0, res.LastIndexOf("}") + 1);
                if (res.Contains("result"))
                {
                    ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                    string result = N["result"].Value;

                    ChangePassResult = result;
                }
                else
                {
                    ChangePassResult = "-4";
                }
            }
           else
            {
                ChangePassResult = "-4";
            }
        }
        catch (Exception ex) { ChangePassResult = "-4"; }

        // Marked done only after the final code is stored, so pollers never read a partial state.
        IsChangePass = true;
        yield return new WaitForFixedUpdate();
    }

	/// <summary>
	/// Returns "none" with nothing pending and "2" while running. A finished result is returned
	/// once and IsChangePassBeg is cleared. If func.CanUse is false it returns "-1" without
	/// touching state.
	/// </summary>
	public string ChangePasswordResult()
	{
		func = GetComponent<ObvolixFunc>();
		if (!func.CanUse) return "-1";

		string res = "-1";
        if (IsChangePassBeg)
        {
            if (IsChangePass)
            {

                // Codes outside "-2", "-3", "-4" and "1" are reported as "-1".
                if (ChangePassResult == "-2")
                {
                    res = "-2";//No Data To Change
                }
                else
                if (ChangePassResult == "-3")
                {
                    res = "-3";//Invalid ApiKey
                }
                else
                if (ChangePassResult == "-4")
                {
                    res = "-4";//No Connection
                }
                else
                if (ChangePassResult == "1")
                {
                    res = "1";//Success
                }
                IsChangePassBeg = false;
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
