/*
 * Sends a nickname change to the server and lets the caller poll for the outcome. ChangeNickName
 * starts the _ChangeNickName coroutine. The coroutine posts the encrypted nickname and player id,
 * decrypts the reply and stores a status code in changeNickNameResult. The caller then calls
 * ChangeNickNameResult repeatedly: it returns "2" while the request runs and the final code
 * exactly once. The two flags shared by these methods keep a second request from starting until
 * the first one's result has been read.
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

public class ChangeNickNameCl : MonoBehaviour
{

    ObvolixFunc func;
    /// <summary>
    /// Set once the coroutine has stored its final code; ChangeNickNameResult reads it to tell a
    /// finished request from a running one.
    /// </summary>
    private bool IsChangeNickName = false;
    /// <summary>
    /// True from the moment a request starts until ChangeNickNameResult hands back a finished code;
    /// while it is true, ChangeNickName starts nothing.
    /// </summary>
    private bool IsChangeNickNameBeg = false;
    /// <summary>
    /// Raw code from the last request: "2" while running, the server's result value, or "-4" when
    /// the reply is empty, unreadable or has no result field.
    /// </summary>
    public string changeNickNameResult = "-1";
    public void ChangeNickName(string newNickName)
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsChangeNickNameBeg)
        {
            // StartCoroutine runs the coroutine up to its first yield at once, so
            // IsChangeNickNameBeg is already true when this call returns and a second call in the
            // same frame does nothing.
            StartCoroutine(_ChangeNickName(newNickName));
        }
    }
    private IEnumerator _ChangeNickName(string newNickName)
    {func = GetComponent<ObvolixFunc>();
        IsChangeNickNameBeg = true;
        IsChangeNickName = false;
        changeNickNameResult = "2";

        WWWForm frm = new WWWForm();

        // The player id is read again from pid15.arp on every request, so a change written there
        // by another component is picked up.
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        // Nickname and player id are joined with a colon before encryption; for example "Sam" and
        // "42" become "Sam:42".
        string data = newNickName + ":" + func.playerId;
        string DataToSend = CryptoHelper.Encrypt(data);

        string md = func.md5(func.playerId + "chngNickName");
        frm.AddField("data", DataToSend);
        frm.AddField("playerId", func.playerId);
        frm.AddField("md", md);
        frm.AddField("ttnc",DateTime.Now.Ticks.ToString());
        
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/ChangeNickName.php?t=" + DateTime.Now.Ticks, frm);
        // The tick count in the query string and these no-cache headers make each request
        // distinct, so no cache along the way can answer with an earlier reply.
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        // Stops UnityWebRequest from sending an Expect: 100-continue header, so the form body goes
        // out with the first request.
        www.useHttpContinue = false;

        yield return www.SendWebRequest();
        if (func.isDebug) { Debug.Log("ChangeNickName.php: " + www.downloadHandler.text); }
        // Any exception from decryption or JSON parsing ends in the catch below and is reported as
        // "-4".
        try
        {
            // An empty body, which is also what a failed connection leaves, is reported as "-4".
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("ChangeNickName.php: res " + res); }
                // Drops anything after the last closing brace of the decrypted text. With no
                // brace, LastIndexOf gives -1, the length becomes 0, res turns empty, and the
                // missing result field leads to "-4".
                res = res.Substring(0, res.LastIndexOf("}") + 1);
                if (res.Contains("result"))
                {
                    ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                    string result = N["result"].Value;

                    // Only a success writes the new nickname to nm15.arp, so the local copy stays
                    // unchanged when the server refuses.
                    if (result == "1")
                        func.writeFile(func.FolderPathDt, "nm15.arp", newNickName);

                    changeNickNameResult = result;
                }
                else
                {
                    changeNickNameResult = "-4";
                }
            }
            else
            {
                changeNickNameResult = "-4";
            }
            
        }
        catch (Exception ex) { changeNickNameResult = "-4"; }

        // Set only after changeNickNameResult holds its final code, so a poller never mistakes the
        // "2" placeholder for a result.
        IsChangeNickName = true;
        yield return new WaitForFixedUpdate();
    }

	/// <summary>
	/// Returns "none" when no request is pending, "2" while one runs, and otherwise the finished
	/// code once, after which IsChangeNickNameBeg is cleared. When func.CanUse is false it returns
	/// "-1" and leaves all state as it is.
	/// </summary>
	public string ChangeNickNameResult()
	{func = GetComponent<ObvolixFunc>();
		if (!func.CanUse) return "-1";

		string res = "-1";
        if (IsChangeNickNameBeg)
        {
            if (IsChangeNickName)
            {

                // Only these four codes are passed through; any other finished value, such as a
                // server result of "5", is reported as "-1".
                if (changeNickNameResult == "-2")
                {
                    res = "-2";//No Data To Change
                }
                else
                if (changeNickNameResult == "-3")
                {
                    res = "-3";//Invalid ApiKey
                }
                else
                if (changeNickNameResult == "-4")
                {
                    res = "-4";//No Connection
                }
                else
                if (changeNickNameResult == "1")
                {
                    res = "1";//Success
                }
                IsChangeNickNameBeg = false;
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
