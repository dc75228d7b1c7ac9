/*
 * Uploads locally saved game values to a web server and downloads them back, each as a coroutine
 * whose progress callers poll through string status codes. SyncData reconciles the server name
 * with the one saved on disk and reads the player id. It then builds a payload from the keys
 * listed in dtN1515.arp, using func.GetData for each value, and encrypts and posts it.
 * UpdateDataFromServer posts the player id, decrypts the reply and writes each name/value pair
 * back through func.SetData. Callers start an operation, then call SyncResult or GetLastDataResult
 * each frame until the answer stops being "2".
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class SyncCl : MonoBehaviour
{
    /// <summary>
    /// Every public entry point and coroutine re-fetches this with GetComponent, so an ObvolixFunc
    /// must sit on the same GameObject; no method relies on an earlier call having set it.
    /// </summary>
    private ObvolixFunc func;
    /*Start Sync Data*/
    private bool IsSynced = false;
    /// <summary>
    /// IsSyncedWeb marks that the last sync attempt has finished, IsSynced that it ended in success
    /// or had nothing to send, and SyncWebResult holds the code SyncResult reports when it finished
    /// without success.
    /// </summary>
    private bool IsSyncedWeb = false;
    private string SyncWebResult = "";
    /// <summary>
    /// Alias for SyncData; it starts a sync and returns at once, and the outcome is read later
    /// through SyncResult.
    /// </summary>
    public void SyncNow()
    {
        SyncData();
    }
    public void SyncData()
    {
        func = GetComponent<ObvolixFunc>();
        // Both flags are cleared first, so SyncResult reports "2" until one of the paths below
        // marks the attempt finished.
        IsSynced = false;
        IsSyncedWeb = false;
        // A non-empty ServerName is saved when it differs from the stored one; an empty one is
        // filled from the file. If both are empty, ServerName stays empty and the upload below is
        // skipped.
        string LastServerFind = func.readFile(func.FolderPathDt, "lstserv15.arp");
        if (func.ServerName.CompareTo("") != 0)
        {
            if (func.ServerName.CompareTo(LastServerFind) != 0)
            {
                func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
            }
        }
        else
        {
            if (LastServerFind.CompareTo("") != 0)
            {
                func.ServerName = LastServerFind;
            }
        }
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        // Without a usable player id the attempt ends at once with IsSynced false, so SyncResult
        // reports "3".
        if (func.playerId.Trim() == "" || func.playerId == "none" || func.playerId == "-1")
        {
            IsSyncedWeb = true;
            SyncWebResult = "3";
            return;
        }
        string DT = "";
        string tempDt = func.readFile(func.FolderPathMe, "dtN1515.arp");
        // The file holds ':'-separated keys, and only tokens ending in 'h' are sent, without that
        // 'h': for "coinsh:level:gemsh", where GetData gives "12" for coins and "none" for gems,
        // DT becomes "coins_dot_12_htg_".
        string[] tempDts = tempDt.Split(new string[] { ":" }, StringSplitOptions.None);
        for (int i = 0; i < tempDts.Length; i++)
        {
            string token = tempDts[i].Trim();
            if (token.EndsWith("h"))
            {
                string name = token.Substring(0, token.Length - 1);
                string tempDtS = func.GetData(name);
                if (tempDtS.Trim() != "none" && tempDtS.Trim() != "")
                {
                    DT = DT + name + "_dot_" + tempDtS.Trim() + "_htg_";
                }
            }
        }
        // With nothing to send or no server known, the attempt counts as a success with no request
        // made, so SyncResult reports "1".
        if (DT.CompareTo("") != 0 && func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(SendSavedDataToServer(DT));
        }
        else
        {
            IsSynced = true;
            IsSyncedWeb = true;
        }
    }
    IEnumerator SendSavedDataToServer(string data)
    {
        func = GetComponent<ObvolixFunc>();
        // The whole encoded payload is encrypted as one string; the md field is an md5 of a fixed
        // prefix plus the player id. The apikey is re-read from a file named after the company and
        // product.
        string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(data);
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("data", DataToSend);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("md", func.md5("dtSenddata" + func.playerId + "**"));
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/SyncWebData.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        // With useHttpContinue off, the body is sent without first waiting for a 100-continue
        // reply.
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("SyncWebData.php:" + www.downloadHandler.text);
        }
        // A reply of exactly "1" means success; "-2" maps to "3", the same code as a missing
        // player id; any network error or other text gives "0".
        if (www.error == null && www.downloadHandler.text == "1")
        {
            IsSynced = true;
            SyncWebResult = "1";
        }
        else if (www.error == null && www.downloadHandler.text == "-2")
        {
            SyncWebResult = "3";
        }
        else
        {
            SyncWebResult = "0";
        }
        IsSyncedWeb = true;
    }
    /// <summary>
    /// Returns "-1" when func.CanUse is false, "2" while a sync runs, "1" on success, otherwise
    /// SyncWebResult. Before any sync has started, IsSyncedWeb is false, so this also reports "2".
    /// </summary>
    public string SyncResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        string res = "-1";
        if (IsSyncedWeb)
        {
            if (IsSynced)
            {
                res = "1";
            }
            else
            {
                res = SyncWebResult;
            }
        }
        else
        {
            res = "2";
        }
        return res;
    }
    /*End Sync*/

    /*Start Get Data*/
    private bool IsGetData = false;
    /// <summary>
    /// IsGetDataBeg tells "never started" apart from "running"; IsGetData marks completion, and
    /// GetDataRes holds the outcome.
    /// </summary>
    private bool IsGetDataBeg = false;
    private string GetDataRes = "-1";
    public void UpdateDataFromServer()
    {
        func = GetComponent<ObvolixFunc>();
        IsGetData = false;
        IsGetDataBeg = true;
        StartCoroutine(_UpdateDataFromServer());
    }
    IEnumerator _UpdateDataFromServer()
    {
        func = GetComponent<ObvolixFunc>();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("md", func.md5("dtgetdatal" + func.playerId + "**"));
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetWebData.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetWebData.php:" + www.downloadHandler.text);
        }
        // "-2" covers a network error, an empty or "-1" reply, and a decrypted "0"; only a
        // decrypted payload that reaches the split sets "1".
        GetDataRes = "-2";
        if (www.error == null && www.downloadHandler.text.Trim() != "" && www.downloadHandler.text != "-1")
        {
            string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
            if (data != "0")
            {
                // The reply uses the upload's encoding: "coins_dot_12_htg_" splits into
                // "coins_dot_12" and a trailing "", and that empty piece, like any piece with more
                // than one "_dot_", is skipped. "1" is still reported even if no pair was valid.
                string[] pairs = data.Split(new string[] { "_htg_" }, StringSplitOptions.None);
                for (int i = 0; i < pairs.Length; i++)
                {
                    string[] pair = pairs[i].Split(new string[] { "_dot_" }, StringSplitOptions.None);
                    if (pair.Length == 2)
                    {
                        func.SetData(pair[0], pair[1], ElteTia.SyncType.Sync);
                    }
                }
                GetDataRes = "1";
            }
        }
        IsGetData = true;
    }
    /// <summary>
    /// "-1" when func.CanUse is false or no download was ever started, "2" while one runs, then "1"
    /// or "-2".
    /// </summary>
    public string GetLastDataResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";
        if (!IsGetDataBeg)
            return "-1";
        if (!IsGetData)
            return "2";
        return GetDataRes;
    }
    /*End Get Data*/
}
