/*
 * Fetches two kinds of leaderboard data from a web server and exposes them to callers through
 * polling. A caller starts a request with GetLeaderBoard or GetMyLeaderBoard. Each one builds a
 * field-name string, agrees on a server name with the copy stored on disk, and starts a coroutine
 * that posts an encrypted form and stores the decrypted reply. Callers then poll LeaderResult or
 * MyLeaderResult until the status is no longer "2", and read the payload with GetLeaderResult,
 * GetMyLeaderResult or GetLeaderPageCount. All state lives in fields of this component and of the
 * sibling ObvolixFunc component, which every method fetches again with GetComponent.
 */
using CryptoHelperClSln;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LeaderBoardCl : MonoBehaviour {

    //****************************************************************************
    //****************************************************************************
    ObvolixFunc func;
    /// <summary>
    /// Set only when a general leaderboard reply decrypts and splits successfully; failures leave
    /// the previous value in place.
    /// </summary>
    public int LeaderPageCount = 0;
    #region Leader
    /// <summary>
    /// Cleared when a request starts and set when its coroutine finishes for any reason, so false
    /// means a request is still in flight or never started.
    /// </summary>
    private bool IsLeaderCatchedDataRecieved = false;
    private bool IsLeaderCatched = false;
    /// <summary>
    /// Holds "none" until a reply succeeds, and again after an empty, "-1" or failed reply.
    /// </summary>
    public string LeaderData = "none";
    /// <summary>
    /// Polling status for the general leaderboard: "-1" when func.CanUse is false, "2" while no
    /// reply has arrived, "1" on success and "0" on an empty, "-1" or failed reply.
    /// </summary>
    public string LeaderResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";
        string res = "-1";
        if (IsLeaderCatchedDataRecieved)
        {
            if (IsLeaderCatched)
            {
                res = "1";
            }
            else
            {
                res = "0";
            }
        }
        else
        {
            res = "2";
        }

        return res;
    }

    /// <summary>
    /// Returns the payload without checking the status, so callers should first see "1" from
    /// LeaderResult.
    /// </summary>
    public string GetLeaderResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";
        return LeaderData;
    }

    /// <summary>
    /// If DataName is empty or no server name can be found, no coroutine starts and the received
    /// flag stays false, so LeaderResult keeps reporting "2".
    /// </summary>
    public void GetLeaderBoard(string PeriodTime, int pageNo, string[] DataName)
    {
        func = GetComponent<ObvolixFunc>();
        IsLeaderCatchedDataRecieved = false;
        if (DataName.Length > 0)
        {
            string DataNameStr = "";
            for (int i = 0; i < DataName.Length; i++)
            {
                // Each name is followed by the separator, for example ["score","time"] becomes
                // "score_dot_time_dot_", trailing separator included.
                DataNameStr += DataName[i] + "_dot_";
            }

            // The server name in memory wins and is written to the stored file when it differs;
            // when it is empty, the stored value is loaded instead.
            string LastServerLeader = func.readFile(func.FolderPathDt, "lstserv15.arp");
            if (func.ServerName.CompareTo("") != 0)
            {
                if (func.ServerName.CompareTo(LastServerLeader) != 0)
                {
                    func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
                }
            }
            else
            {
                if (LastServerLeader.CompareTo("") != 0)
                {
                    func.ServerName = LastServerLeader;
                }
            }

            if (func.ServerName.CompareTo("") != 0)
            {
                StartCoroutine(_GetLeaderBoard(DataNameStr, pageNo, PeriodTime));
            }
        }//if
    }

    /// <summary>
    /// Runs the request for one page; the server-name check is repeated here because ServerName may
    /// change between the call and the coroutine's first step.
    /// </summary>
    IEnumerator _GetLeaderBoard(string SortingFields, int pageNo, string PeriodTime)
    {
        func = GetComponent<ObvolixFunc>();
        // Player id and key are reread from disk on every request rather than cached, so changes
        // to those files take effect on the next call.
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        //*********************************************************************
        string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(SortingFields);
        //*********************************************************************
        WWWForm frm = new WWWForm();
        frm.AddField("per", PeriodTime);
        frm.AddField("data", DataToSend);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("page", pageNo.ToString());
        // The md field hashes a fixed prefix, the player id and a suffix through func.md5, binding
        // the request to this player.
        frm.AddField("md", func.md5("dtgetdatal" + func.playerId + "**"));
        // The current tick count is sent as a form field and also appended to the URL, so each
        // request is unique and is not served from a cache.
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        //*********************************************************************
        string LastServer = func.readFile(func.FolderPathDt, "lstserv15.arp");
        if (func.ServerName.CompareTo("") != 0)
        {
            if (func.ServerName.CompareTo(LastServer) != 0)
            {
                func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
            }
        }
        else
        {
            if (LastServer.CompareTo("") != 0)
            {
                func.ServerName = LastServer;
            }
        }
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetWebDataLeader.php?t=" + DateTime.Now.Ticks, frm);
        // These headers and the disabled Expect: 100-continue ask proxies and the server for a
        // fresh response in a single round trip.
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetWebDataLeader.php:" + www.downloadHandler.text);
        }
        // A transport or HTTP error is handled like an empty reply: the data becomes "none", the
        // status becomes "0", and the page count is left unchanged.
        if (www.error == null)
        {
            // A reply of exactly "-1" is treated as a failure; it is compared before trimming, so
            // surrounding whitespace would send it to the decrypt path.
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                LeaderData = "none";
                IsLeaderCatched = false;
                IsLeaderCatchedDataRecieved = true;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    //decrypt the data
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetWebDataLeader.php:" + data);
                    }
                    LeaderData = data;
                    // The decrypted text has the form count_htg_payload; for "3_htg_[...]" the
                    // page count becomes 3 and LeaderData becomes "[...]".
                    string[] dt = LeaderData.Split(new string[] { "_htg_" }, StringSplitOptions.None);
                    LeaderData = dt[1];
                    LeaderPageCount = int.Parse(dt[0]);
                    // Both flags are set last, after the parse, so a poller never sees "1" before
                    // the data and the count are in place.
                    IsLeaderCatched = true;
                    IsLeaderCatchedDataRecieved = true;
                }
                else
                {
                    LeaderData = "none";
                    IsLeaderCatched = false;
                    IsLeaderCatchedDataRecieved = true;
                }

            }
        }
        else
        {
            IsLeaderCatched = false;
            LeaderData = "none";
            IsLeaderCatchedDataRecieved = true;
        }//if
    }
    #endregion
    //****************************************************************************
    //****************************************************************************
    //MyLeader
    #region MyLeader
    private bool IsMyLeaderCatchedDataRecieved = false;
    /// <summary>
    /// Same status scheme as the general leaderboard, kept in separate fields so the two requests
    /// can be in flight together.
    /// </summary>
    private bool IsMyLeaderCatched = false;
    public string MyLeaderData = "none";
    /// <summary>
    /// Same flow as GetLeaderBoard but with no page number; it has the same empty-input rule, where
    /// an empty DataName leaves the status at "2".
    /// </summary>
    public void GetMyLeaderBoard(string PeriodTime, string[] DataName)
    {
        func = GetComponent<ObvolixFunc>();
        IsMyLeaderCatchedDataRecieved = false;
        if (DataName.Length > 0)
        {
            string DataNameStr = "";
            for (int i = 0; i < DataName.Length; i++)
            {
                DataNameStr += DataName[i] + "_dot_";
            }
            string LastServerMyLeader = func.readFile(func.FolderPathDt, "lstserv15.arp");
            if (func.ServerName.CompareTo("") != 0)
            {
                if (func.ServerName.CompareTo(LastServerMyLeader) != 0)
                {
                    func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
                }
            }
            else
            {
                if (LastServerMyLeader.CompareTo("") != 0)
                {
                    func.ServerName = LastServerMyLeader;
                }
            }

            if (func.ServerName.CompareTo("") != 0)
            {
                StartCoroutine(_GetMyLeaderBoard(DataNameStr, PeriodTime));
            }
        }//if
    }

    /// <summary>
    /// Posts the same fields as the general request except page, to a separate endpoint, and keeps
    /// the decrypted reply in MyLeaderData.
    /// </summary>
    IEnumerator _GetMyLeaderBoard(string SortingFields, string PeriodTime)
    {
        func = GetComponent<ObvolixFunc>();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        //*********************************************************************
        string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(SortingFields);
        //*********************************************************************
        WWWForm frm = new WWWForm();
        frm.AddField("per", PeriodTime);
        frm.AddField("data", DataToSend);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("md", func.md5("dtgetdatal" + func.playerId + "**"));
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        //*********************************************************************
        string LastServer = func.readFile(func.FolderPathDt, "lstserv15.arp");
        if (func.ServerName.CompareTo("") != 0)
        {
            if (func.ServerName.CompareTo(LastServer) != 0)
            {
                func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
            }
        }
        else
        {
            if (LastServer.CompareTo("") != 0)
            {
                func.ServerName = LastServer;
            }
        }
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetWebMyDataLeader.php?t=" + DateTime.Now.Ticks, frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetWebMyDataLeader.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            // As in the general request, a bare "-1" reply counts as failure and sets the data to
            // "none".
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                IsMyLeaderCatched = false;
                MyLeaderData = "none";
                IsMyLeaderCatchedDataRecieved = true;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    //decrypt the data
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetWebMyDataLeader.php:" + data);
                    }
                    MyLeaderData = data;
                    // Drops everything after the last "]", so "[a,b]xyz" becomes "[a,b]"; a reply
                    // with no "]" gives LastIndexOf -1 and therefore an empty string.
                    MyLeaderData = MyLeaderData.Substring(0, MyLeaderData.LastIndexOf("]") + 1);
                    IsMyLeaderCatched = true;
                    IsMyLeaderCatchedDataRecieved = true;
                }
                else
                {
                    IsMyLeaderCatched = false;
                    MyLeaderData = "none";
                    IsMyLeaderCatchedDataRecieved = true;
                }

            }
        }
        else
        {
            IsMyLeaderCatched = false;
            MyLeaderData = "none";
            IsMyLeaderCatchedDataRecieved = true;
        }//if
    }

    /// <summary>
    /// Returns "-1" when func.CanUse is false, "2" while no reply has arrived, "1" on success and
    /// "0" otherwise; the initial "-1" is always overwritten once past the CanUse check.
    /// </summary>
    public string MyLeaderResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        string res = "-1";
        if (IsMyLeaderCatchedDataRecieved)
        {
            if (IsMyLeaderCatched)
            {
                res = "1";
            }
            else
            {
                res = "0";
            }
        }
        else
        {
            res = "2";
        }

        return res;
    }

    /// <summary>
    /// Returns MyLeaderData without checking the status, so it may hold "none" or an earlier reply.
    /// </summary>
    public string GetMyLeaderResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";
        return MyLeaderData;
    }
    #endregion


    /// <summary>
    /// Reports the page count from the last successful general leaderboard reply, or 0 when
    /// func.CanUse is false.
    /// </summary>
    public int GetLeaderPageCount()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return 0;
        return LeaderPageCount;
    }





}
