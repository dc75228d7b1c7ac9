/*
 * Talks to a league web service over HTTP POST and keeps per-league player values locally, using a
 * start-then-poll pattern. Each public starter method resolves the server name and launches a
 * coroutine, and a matching result method is polled until it stops returning "2". The server name
 * is shared with ObvolixFunc and mirrored in the file lstserv15.arp, so a name learned once is
 * reused later. Every coroutine reads the player id and API key from files, posts a form with a
 * hash and a tick stamp, decrypts non-empty replies with CryptoHelper, and folds them into a
 * status string. League values live in PlayerPrefs under encrypted keys, and a colon-separated
 * name index per league lets SyncDataLeague find and upload them.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class LeagueCl : MonoBehaviour
{
    /// <summary>
    /// Re-fetched with GetComponent at the start of every public method and coroutine, so an
    /// ObvolixFunc must sit on the same GameObject. It supplies the server name, file paths,
    /// credentials, hashing and the CanUse gate.
    /// </summary>
    private ObvolixFunc func;
    /*Start league*/
    private bool IsGetLeagueData = false;
    /// <summary>
    /// True from the moment _GetLeaguesData starts until its reply has been handled.
    /// GetLeaguesDataResult reports "2" while it is set.
    /// </summary>
    private bool IsGetLeagueDataBeg = false;
    /// <summary>
    /// Starts at "-1" before any request. It ends as "none" for a "-1", empty or failed reply. It
    /// ends as "-2", "-3", "-4" or "0" when the decrypted reply carries the error-1inres marker.
    /// Otherwise it holds the decrypted reply text itself.
    /// </summary>
    public string GetLeagueDataResult = "-1";
    /// <summary>
    /// Entry point for the league list request; poll GetLeaguesDataResult afterwards. Type is sent
    /// to the server unchanged as the tp field.
    /// </summary>
    public void GetLeaguesData(string Type)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetLeagueData = false;
        // Server resolution used by every starter and coroutine here. A non-empty ServerName is
        // written to lstserv15.arp when it differs from what is stored. An empty ServerName is
        // filled from the file instead. Example: ServerName empty and the file holding name S
        // leaves ServerName set to S.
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
        // With no name from either source no coroutine starts. The running flag then stays false
        // and the result field keeps its earlier value.
        if (func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(_GetLeaguesData(Type));
        }
    }
    IEnumerator _GetLeaguesData(string Type)
    {
        // Overwrites func.playerId and func.apiKey from their files on every request, so the form
        // carries what is stored on disk at that moment. The API key file name is built from the
        // application's company and product names.
        func = GetComponent<ObvolixFunc>();
        IsGetLeagueDataBeg = true;
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("tp", Type);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("playerId", func.playerId);
        frm.AddField("pkgName", Application.identifier);
        // ttnc and the t query parameter both carry the current tick count, which gives each
        // request a distinct URL. Together with the no-cache headers below, this keeps a cached
        // reply from being reused.
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        // md is an MD5 of a fixed per-endpoint prefix joined to the application identifier.
        // Changing either part changes the value sent.
        frm.AddField("md", func.md5("getleague**" + Application.identifier));
        // The server name is resolved again here, so the URL uses whatever name is current when
        // the coroutine runs.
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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetLeagueData.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        // Turns off the Expect: 100-continue handshake, so the form body goes out with the request
        // headers.
        www.useHttpContinue = false;
        // Control returns to Unity here until the request finishes. The using declaration disposes
        // the request when the coroutine ends.
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetLeagueData.php:" + www.downloadHandler.text);
        }
        GetLeagueDataResult = "2";
        if (www.error == null)
        {
            // Only the exact, untrimmed reply "-1" means no data. Other replies are trimmed before
            // the empty check and before decryption.
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                GetLeagueDataResult = "none";
                IsGetLeagueData = true;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetLeagueData.php:data " + data);
                    }
                    GetLeagueDataResult = data;
                    // Decrypted replies carrying the marker collapse to a code. The checks run in
                    // order, so a reply containing both noLeagueFound and noAppFound becomes "-2".
                    // Replies without the marker stay as the decrypted text.
                    if (GetLeagueDataResult.Contains("error-1inres"))
                    {
                        if (GetLeagueDataResult.Contains("noLeagueFound"))
                            GetLeagueDataResult = "-2";
                        else
                        if (GetLeagueDataResult.Contains("noAppFound"))
                            GetLeagueDataResult = "-3";
                        else
                            if (GetLeagueDataResult.Contains("FailedToLoad"))
                            GetLeagueDataResult = "-4";
                        else
                            GetLeagueDataResult = "0";
                    }
                }
                else
                {
                    GetLeagueDataResult = "none";
                    IsGetLeagueData = true;
                }
                IsGetLeagueData = true;
            }
        }
        else
        {
            GetLeagueDataResult = "none";
            IsGetLeagueData = true;
        }
        // Cleared last, so a poller never sees a finished state before the result field holds its
        // final value.
        IsGetLeagueDataBeg = false;
    }
    /// <summary>
    /// Poll for the league request. While the request runs it writes "2" into the field and returns
    /// it. Afterwards it repeats the marker mapping, which changes nothing once applied because the
    /// codes no longer contain the marker.
    /// </summary>
    public string GetLeaguesDataResult()
    {
        func = GetComponent<ObvolixFunc>();
        // CanUse gates every poll method in this class. While it is false they return "-1" and
        // leave all state untouched.
        if (!func.CanUse)
            return "-1";

        if (IsGetLeagueDataBeg)
        {
            GetLeagueDataResult = "2";
        }
        else
        {
            if (GetLeagueDataResult.Contains("error-1inres"))
            {
                if (GetLeagueDataResult.Contains("noLeagueFound"))
                    GetLeagueDataResult = "-2";
                else
                if (GetLeagueDataResult.Contains("noAppFound"))
                    GetLeagueDataResult = "-3";
                else
                    if (GetLeagueDataResult.Contains("FailedToLoad"))
                    GetLeagueDataResult = "-4";
                else
                    GetLeagueDataResult = "0";
            }
        }
        return GetLeagueDataResult;
    }
    /*end league*/

    /*Start Join league*/
    private bool IsGetJoinLeagueData = false;
    /// <summary>
    /// Set while _GetJoinLeaguesData is running; GetJoinLeaguesDataResult returns "2" while it is
    /// true.
    /// </summary>
    private bool IsGetJoinLeagueDataBeg = false;
    /// <summary>
    /// Ends as "none" for a "-1", empty or failed reply. It becomes "1" for a reply containing ok
    /// but not fail, and a negative or zero code for a reply containing fail. Any other reply is
    /// kept as the decrypted text.
    /// </summary>
    public string GetJoinLeagueDataResult = "-1";
    /// <summary>
    /// Asks the server to join league LeagueId; poll GetJoinLeaguesDataResult afterwards. Nothing
    /// starts when no server name is known.
    /// </summary>
    public void GetJoinLeaguesData(string LeagueId)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetJoinLeagueData = false;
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
        if (func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(_GetJoinLeaguesData(LeagueId));
        }
    }
    IEnumerator _GetJoinLeaguesData(string LeagueId)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetJoinLeagueDataBeg = true;
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        // The fields match the league list request, except that lId takes the place of tp and the
        // hash uses a different prefix.
        frm.AddField("lId", LeagueId);
        frm.AddField("playerId", func.playerId);
        frm.AddField("pkgName", Application.identifier);
        frm.AddField("md", func.md5("getJoinLeague**" + Application.identifier));
        frm.AddField("apikey", func.apiKey);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetJoinLeagueData.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        // Set as soon as the request exists, so GetJoinLeaguesDataResultData reports "2" during
        // the transfer.
        GetJoinLeagueDataResult = "2";
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetJoinLeagueData.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                GetJoinLeagueDataResult = "none";
                IsGetJoinLeagueData = true;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetJoinLeagueData.php: data " + data);
                    }
                    GetJoinLeagueDataResult = data;
                    // fail is tested before ok, so a reply holding both goes through the fail
                    // branch. Inside that branch order decides: Expired gives "-2", then Already
                    // gives "-3", then any text containing Found gives "-4", else "0". A reply
                    // with both Expired and Found therefore gives "-2".
                    if (GetJoinLeagueDataResult.Contains("fail"))
                    {
                        if (GetJoinLeagueDataResult.Contains("Expired"))
                            GetJoinLeagueDataResult = "-2";
                        else
                       if (GetJoinLeagueDataResult.Contains("Already"))
                            GetJoinLeagueDataResult = "-3";
                        else
                       if (GetJoinLeagueDataResult.Contains("Found"))
                            GetJoinLeagueDataResult = "-4";
                        else
                            GetJoinLeagueDataResult = "0";
                    }
                    else
                       if (GetJoinLeagueDataResult.Contains("ok"))
                    {
                        GetJoinLeagueDataResult = "1";
                    }
                }
                else
                {
                    GetJoinLeagueDataResult = "none";
                }
                // Marked as handled even for an empty reply, which the poll then reports as
                // "none".
                IsGetJoinLeagueData = true;
            }
        }
        else
        {
            GetJoinLeagueDataResult = "none";
            IsGetJoinLeagueData = true;
        }
        IsGetJoinLeagueDataBeg = false;
    }
    /// <summary>
    /// Returns "2" while running and "-1" before any reply has been handled. Otherwise it returns
    /// the mapped code or the raw text, writing any mapped code back into the field.
    /// </summary>
    public string GetJoinLeaguesDataResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        if (IsGetJoinLeagueDataBeg)
        {
            return "2";
        }
        else
        {
            // Starts at "-1" because the starter clears the handled flag before it checks the
            // server. A call made before any join, or after a starter that found no server,
            // therefore reports "-1".
            string tempResult = "-1";
            if (IsGetJoinLeagueData)
            {
                tempResult = GetJoinLeagueDataResult;
                if (GetJoinLeagueDataResult.Contains("fail"))
                {
                    if (GetJoinLeagueDataResult.Contains("Expired"))
                        tempResult = GetJoinLeagueDataResult = "-2";
                    else
                   if (GetJoinLeagueDataResult.Contains("Already"))
                        tempResult = GetJoinLeagueDataResult = "-3";
                    else
                   if (GetJoinLeagueDataResult.Contains("Found"))
                        tempResult = GetJoinLeagueDataResult = "-4";
                    else
                        tempResult = GetJoinLeagueDataResult = "0";
                }
                else
                   if (GetJoinLeagueDataResult.Contains("ok"))
                {
                    tempResult = GetJoinLeagueDataResult = "1";
                }
            }
            return tempResult;
        }
    }
    /// <summary>
    /// Uses the same mapping as GetJoinLeaguesDataResult but skips the running and handled checks,
    /// so it returns whatever the field holds. That is "-1" before any request, "2" during one, and
    /// then the code or the raw text.
    /// </summary>
    public string GetJoinLeaguesDataResultData()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        if (GetJoinLeagueDataResult.Contains("fail"))
        {
            if (GetJoinLeagueDataResult.Contains("Expired"))
                GetJoinLeagueDataResult = "-2";
            else
           if (GetJoinLeagueDataResult.Contains("Already"))
                GetJoinLeagueDataResult = "-3";
            else
           if (GetJoinLeagueDataResult.Contains("Found"))
                GetJoinLeagueDataResult = "-4";
            else
                GetJoinLeagueDataResult = "0";
        }
        else
           if (GetJoinLeagueDataResult.Contains("ok"))
        {
            GetJoinLeagueDataResult = "1";
        }
        return GetJoinLeagueDataResult;
    }
    /*End Join league*/

    /*Get saved data for league*/
    private bool IsGetLeagueSavedData = false;
    /// <summary>
    /// Set while _GetLeagueSavedData runs; GetLeagueSavedDataResult writes "2" into the result
    /// while it is true.
    /// </summary>
    private bool IsGetLeagueSavedDataBeg = false;
    /// <summary>
    /// Ends as "none" on a "-1", empty or failed reply. Replies containing fail become "-2", "-4"
    /// or "0", and other replies containing ok become "1". Anything else is kept as the decrypted
    /// text.
    /// </summary>
    public string LeagueSavedDataResult = "-1";
    /// <summary>
    /// Requests stored league data for LeagueId, forwarding MyCount as myCount; poll
    /// GetLeagueSavedDataResult afterwards.
    /// </summary>
    public void GetLeagueSavedData(string LeagueId, string MyCount)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetLeagueSavedData = false;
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
        if (func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(_GetLeagueSavedData(LeagueId, MyCount));
        }
    }
    IEnumerator _GetLeagueSavedData(string LeagueId, string myCount)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetLeagueSavedDataBeg = true;
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("lId", LeagueId);
        frm.AddField("myCount", myCount);
        frm.AddField("playerId", func.playerId);
        frm.AddField("pkgName", Application.identifier);
        frm.AddField("md", func.md5("GetLeagueData**" + Application.identifier));
        frm.AddField("apikey", func.apiKey);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        // Set before the request is built, so the field reads "2" for the whole transfer.
        LeagueSavedDataResult = "2";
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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetLeagueSavedData.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetLeagueSavedData.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                LeagueSavedDataResult = "none";
                IsGetLeagueSavedData = true;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetLeagueSavedData.php: data " + data);
                    }
                    LeagueSavedDataResult = data;
                    // NoDataFound is checked before appNotFound, and any other fail reply becomes
                    // "0". A reply containing ok but not fail is reduced to "1", which drops the
                    // rest of its text.
                    if (LeagueSavedDataResult.Contains("fail"))
                    {
                        if (LeagueSavedDataResult.Contains("NoDataFound"))
                            LeagueSavedDataResult = "-2";
                        else
                       if (LeagueSavedDataResult.Contains("appNotFound"))
                            LeagueSavedDataResult = "-4";
                        else
                            LeagueSavedDataResult = "0";
                    }
                    else
                       if (LeagueSavedDataResult.Contains("ok"))
                    {
                        LeagueSavedDataResult = "1";
                    }
                }
                else
                {
                    LeagueSavedDataResult = "none";
                }
                IsGetLeagueSavedData = true;
            }
        }
        else
        {
            LeagueSavedDataResult = "none";
            IsGetLeagueSavedData = true;
        }
        IsGetLeagueSavedDataBeg = false;
    }
    /// <summary>
    /// Unlike the join poll there is no handled check, so before any request it returns the initial
    /// "-1". The ok mapping is not repeated here because the coroutine has already applied it.
    /// </summary>
    public string GetLeagueSavedDataResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        if (IsGetLeagueSavedDataBeg)
        {
            LeagueSavedDataResult = "2";
        }
        else
        {
            if (LeagueSavedDataResult.Contains("fail"))
            {
                if (LeagueSavedDataResult.Contains("NoDataFound"))
                    LeagueSavedDataResult = "-2";
                else
               if (LeagueSavedDataResult.Contains("appNotFound"))
                    LeagueSavedDataResult = "-4";
                else
                    LeagueSavedDataResult = "0";
            }
        }
        return LeagueSavedDataResult;
    }
    /*End Get saved data for league*/

    /*Start Sync Data*/
    private bool IsSyncedLeague = false;
    /// <summary>
    /// IsSyncedWebLeague means a sync attempt has finished or was skipped, and IsSyncedLeague means
    /// it succeeded. Both start false, so SyncLeagueResult reports "2" before any sync.
    /// </summary>
    private bool IsSyncedWebLeague = false;
    /// <summary>
    /// Server status kept for SyncLeagueResult when a sync did not succeed: "-2" or "0".
    /// </summary>
    private string SyncWebResult = "";
    /// <summary>
    /// Collects every value named in the league's index file and uploads them in one request. The
    /// names come from dtNL_&lt;leagueId&gt;.arp in FolderPathMe, which SetDataLeague and
    /// GetDataLeague append to.
    /// </summary>
    public void SyncDataLeague(string leagueId)
    {
        func = GetComponent<ObvolixFunc>();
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
        string DT = "";
        bool ThereIsSomethingToSend = false;
        if (func.ServerName.CompareTo("") != 0)
        {
            // The index has the form ":a:b", so splitting on ':' yields a leading empty entry. The
            // Trim check skips it along with any other blanks.
            string tempDt = func.readFile(func.FolderPathMe, "dtNL_" + leagueId + ".arp");
            string[] tempDts = tempDt.Split(new string[] { ":" }, StringSplitOptions.None);
            for (int i = 0; i < tempDts.Length; i++)
            {
                if (tempDts[i].Trim() != "")
                {
                    // Each value is looked up through func.GetData using the same
                    // league_dt_obvolix_ prefix that SetDataLeague uses for its key. Names whose
                    // value is "none" or blank are left out.
                    string tempDtS = func.GetData("league_dt_obvolix_" + leagueId + "_" + tempDts[i].Trim());
                    if (tempDtS.Trim() != "none" && tempDtS.Trim() != "")
                    {
                        // Packs entries as name_dot_value_htg_. Example: score = 10 and lvl = 3
                        // give "score_dot_10_htg_lvl_dot_3_htg_". A name or value that contains
                        // these separators is sent as is.
                        DT = DT + tempDts[i].Trim() + "_dot_" + tempDtS.Trim() + "_htg_";
                    }
                }
            }
            if (DT.CompareTo("") != 0)
            {
                ThereIsSomethingToSend = true;
            }
            // With nothing to send, the sync counts as finished and successful at once, so the
            // poll returns "1" without any request.
            if (ThereIsSomethingToSend)
            {
                StartCoroutine(SendSavedDataToServerLeague(DT, leagueId));
            }
            else
            {
                IsSyncedLeague = true;
                IsSyncedWebLeague = true;
            }
        }
        else
        {
            // No server name is reported as a finished, failed sync with status "0".
            IsSyncedLeague = false;
            IsSyncedWebLeague = true;
            SyncWebResult = "0";
        }
    }
    /// <summary>
    /// Encrypts the packed text and posts it with the player id, API key and league id, then
    /// records the outcome in the three sync fields. The reply is compared as raw text and is not
    /// decrypted.
    /// </summary>
    IEnumerator SendSavedDataToServerLeague(string data, string leagueId)
    {
        func = GetComponent<ObvolixFunc>();
        string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(data);
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("data", DataToSend);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("lId", leagueId);

        // Here the hash input is a fixed prefix joined to the player id, not the application
        // identifier.
        string md = func.md5("dtSenddata" + func.playerId + "**");

        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/SyncWebDataLeague.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("SyncWebDataLeague.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            // Only the exact replies "1" and "-2" are recognised. Anything else, including a
            // transfer error, gives "0".
            if (www.downloadHandler.text == "1")
            {
                IsSyncedLeague = true;
                IsSyncedWebLeague = true;
                SyncWebResult = "1";
            }
            else
            if (www.downloadHandler.text == "-2")
            {
                IsSyncedLeague = false;
                IsSyncedWebLeague = true;
                SyncWebResult = "-2";
            }
            else
            {
                IsSyncedLeague = false;
                IsSyncedWebLeague = true;
                SyncWebResult = "0";
            }
        }
        else
        {
            IsSyncedLeague = false;
            IsSyncedWebLeague = true;
            SyncWebResult = "0";
        }
    }
    /// <summary>
    /// Returns "2" while a sync is pending and "1" after success, including when there was nothing
    /// to send. Otherwise it returns the stored server status.
    /// </summary>
    public string SyncLeagueResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        string res = "-1";
        if (IsSyncedWebLeague)
        {
            if (IsSyncedLeague)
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

    /*Start mange local data that saved in league*/
    public void SetDataLeague(string DataName, string Value, string LeagueId, bool IsSyncNow)
    {
        // Stores a league value under a PlayerPrefs key that is the encryption of
        // league_dt_obvolix_<LeagueId>_<DataName>, and encrypts the value too. It also records
        // DataName in the league's index so SyncDataLeague can find it. With IsSyncNow it clears
        // both sync flags first, so the poll reads "2" until the upload ends.
        func = GetComponent<ObvolixFunc>();
        string toSaveP = CryptoHelperClSln.CryptoHelper.Encrypt("league_dt_obvolix_" + LeagueId + "_" + DataName);
        string toSaveV = CryptoHelperClSln.CryptoHelper.Encrypt(Value);
        string DTSaved = func.readFile(func.FolderPathMe, "dtNL_" + LeagueId + ".arp");
        // A readFile result of "none" and a blank file both mean an empty index.
        if (DTSaved == "none" || DTSaved.Trim() == "")
        {
            DTSaved = "";
        }
        // Appending ':' and searching for ':name:' matches whole names only. Example: index
        // ":score:lvl" becomes ":score:lvl:", which contains ":lvl:" but not ":sc:", so sc would
        // still be added. The file is rewritten only when a new name is added.
        if (!(DTSaved + ":").Contains(":" + DataName + ":"))
        {
            DTSaved = DTSaved + ":" + DataName;
            func.writeFile(func.FolderPathMe, "dtNL_" + LeagueId + ".arp", DTSaved);
        }
        // PlayerPrefs.Save writes the preferences to disk now instead of waiting for the
        // application to quit.
        PlayerPrefs.SetString(toSaveP, toSaveV);
        PlayerPrefs.Save();
        if (IsSyncNow)
        {
            IsSyncedWebLeague = false;
            IsSyncedLeague = false;
            SyncDataLeague(LeagueId);
        }
    }
    /// <summary>
    /// Reads back a value set by SetDataLeague and returns "none" when the key is absent. The
    /// lookup finds the entry only if Encrypt returns the same text for the same key string each
    /// time.
    /// </summary>
    public string GetDataLeague(string DataName, string LeagueId)
    {
        func = GetComponent<ObvolixFunc>();
        string txtBack = "none";
        string toSaveP = CryptoHelperClSln.CryptoHelper.Encrypt("league_dt_obvolix_" + LeagueId + "_" + DataName);
        string DTSaved = func.readFile(func.FolderPathMe, "dtNL_" + LeagueId + ".arp");
        if (DTSaved == "none" || DTSaved.Trim() == "")
        {
            DTSaved = "";
        }
        // Reading also registers DataName in the index, so a later sync looks it up even if it was
        // never set.
        if (!(DTSaved + ":").Contains(":" + DataName + ":"))
        {
            DTSaved = DTSaved + ":" + DataName;
            func.writeFile(func.FolderPathMe, "dtNL_" + LeagueId + ".arp", DTSaved);
        }
        if (!PlayerPrefs.HasKey(toSaveP))
        {
            return "none";
        }
        else
        {
            txtBack = PlayerPrefs.GetString(toSaveP);
            // A stored "none" is returned as is; anything else is decrypted.
            if (txtBack != "none")
            {
                txtBack = CryptoHelperClSln.CryptoHelper.Decrypt(txtBack);
            }
        }
        return txtBack;
    }
    /*End mange local data that saved in league*/

    /*Start leader league*/
    private bool IsLeaderLeagueCatchedDataRecieved = false;
    /// <summary>
    /// IsLeaderLeagueCatchedDataRecieved marks a request that finished or was skipped, and
    /// IsLeaderLeagueCatched marks one that produced data. Both start false, so LeaderLeagueResult
    /// reports "2" before any call.
    /// </summary>
    private bool IsLeaderLeagueCatched = false;
    /// <summary>
    /// Decrypted leaderboard reply, or "none" after a "-1", empty or failed reply. It keeps its
    /// previous text while a new request is in flight.
    /// </summary>
    public string LeagueLeaderJsonText = "none";
    /// <summary>
    /// Returns "2" until the request finishes, then "1" when data arrived and "0" otherwise. Read
    /// the text itself with GetLeaderLeagueResult.
    /// </summary>
    public string LeaderLeagueResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        string res = "-1";
        if (IsLeaderLeagueCatchedDataRecieved)
        {
            if (IsLeaderLeagueCatched)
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
    public string GetLeaderLeagueResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        return LeagueLeaderJsonText;
    }
    /// <summary>
    /// Starts a leaderboard fetch for leagueId and passes myCount through. Without a server name it
    /// marks the request finished with no data, so the poll returns "0" at once.
    /// </summary>
    public void GetLeaderLeagueBoard(string leagueId, string myCount)
    {
        func = GetComponent<ObvolixFunc>();
        IsLeaderLeagueCatchedDataRecieved = false;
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
        if (func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(_GetLeaderLeagueBoard(leagueId, myCount));
        }
        else
        {
            IsLeaderLeagueCatched = false;
            IsLeaderLeagueCatchedDataRecieved = true;
        }
    }
    IEnumerator _GetLeaderLeagueBoard(string leagueId, string myCount)
    {
        func = GetComponent<ObvolixFunc>();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("leagueId", leagueId);
        frm.AddField("myCount", myCount);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        // The leaderboard, reward and set-reward requests share this hash: a fixed prefix joined
        // to the player id.
        frm.AddField("md", func.md5("dtgetdatal" + func.playerId + "**"));
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetWebDataLeaderLeague.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetWebDataLeaderLeague.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                LeagueLeaderJsonText = "none";
                IsLeaderLeagueCatched = false;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetWebDataLeaderLeague.php:data " + data);
                    }
                    // Any non-empty reply other than "-1" counts as caught, whatever its decrypted
                    // text is.
                    LeagueLeaderJsonText = data;
                    IsLeaderLeagueCatched = true;
                }
                else
                {
                    IsLeaderLeagueCatched = false;
                    LeagueLeaderJsonText = "none";
                }
            }
        }
        else
        {
            IsLeaderLeagueCatched = false;
            LeagueLeaderJsonText = "none";
        }
        // Set on every path after the text and the success flag, so a poll that sees "1" finds the
        // text ready.
        IsLeaderLeagueCatchedDataRecieved = true;
    }
    /*End leader league*/
    /*Start rewards*/
    private bool IsRewardCatchedDataRecieved = false;
    private bool IsRewardCatched = false;
    /// <summary>
    /// Decrypted reward reply, or "none". It keeps the previous call's text while a new request
    /// runs.
    /// </summary>
    public string RewardJsonText = "none";
    /// <summary>
    /// Returns "2" until _GetReward finishes, then "1" with data or "0" without. The text comes
    /// from GetRewardResult.
    /// </summary>
    public string RewardResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        string res = "-1";
        if (IsRewardCatchedDataRecieved)
        {
            if (IsRewardCatched)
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
    public string GetRewardResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        return RewardJsonText;
    }
    /// <summary>
    /// Fetches reward data for leagueId. Without a server name the poll reports "0" immediately.
    /// </summary>
    public void GetReward(string leagueId)
    {
        func = GetComponent<ObvolixFunc>();
        IsRewardCatchedDataRecieved = false;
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
        if (func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(_GetReward(leagueId));
        }
        else
        {
            IsRewardCatched = false;
            IsRewardCatchedDataRecieved = true;
        }
    }
    IEnumerator _GetReward(string leagueId)
    {
        func = GetComponent<ObvolixFunc>();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("leagueId", leagueId);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("md", func.md5("dtgetdatal" + func.playerId + "**"));
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetWebDataReward.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("GetWebDataReward.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                RewardJsonText = "none";
                IsRewardCatched = false;
            }
            else
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    // Reply handling matches the leaderboard request: any non-empty reply other
                    // than "-1" is decrypted and counts as caught.
                    string data = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                    if (func.isDebug)
                    {
                        Debug.Log("GetWebDataReward.php: data " + data);
                    }
                    RewardJsonText = data;
                    IsRewardCatched = true;
                }
                else
                {
                    IsRewardCatched = false;
                    RewardJsonText = "none";
                }
            }
        }
        else
        {
            IsRewardCatched = false;
            RewardJsonText = "none";
        }
        IsRewardCatchedDataRecieved = true;
    }

    /// <summary>
    /// Set when the set-reward request has finished or was skipped; SetRewardResult returns "2"
    /// until then.
    /// </summary>
    private bool IsSetRewardCatchedDataRecieved = false;
    /// <summary>
    /// Final status of the reward claim: "1", "-2" or "0". It starts at "-1".
    /// </summary>
    private string SetRewardRes = "-1";
    public string SetRewardResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";

        string res = "-1";
        if (IsSetRewardCatchedDataRecieved)
        {
            res = SetRewardRes;
        }
        else
        {
            res = "2";
        }
        return res;
    }
    /// <summary>
    /// Sends a reward claim for rewardId in leagueId together with myCount. With no server name the
    /// status becomes "0" at once.
    /// </summary>
    public void SetReward(string rewardId, string leagueId, string myCount)
    {
        func = GetComponent<ObvolixFunc>();
        IsSetRewardCatchedDataRecieved = false;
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
        if (func.ServerName.CompareTo("") != 0)
        {
            StartCoroutine(_SetReward(rewardId, leagueId, myCount));
        }
        else
        {
            SetRewardRes = "0";
            IsSetRewardCatchedDataRecieved = true;
        }
    }
    IEnumerator _SetReward(string rewardId, string leagueId, string myCount)
    {
        func = GetComponent<ObvolixFunc>();
        // Set when the coroutine begins, though SetRewardResult already reports "2" from the
        // cleared flag until the coroutine ends.
        SetRewardRes = "2";
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        WWWForm frm = new WWWForm();
        frm.AddField("rewardId", rewardId);
        frm.AddField("leagueId", leagueId);
        frm.AddField("myCount", myCount);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("md", func.md5("dtgetdatal" + func.playerId + "**"));
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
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
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/SetWebDataReward.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("SetWebDataReward.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            // The reply is compared as plain text. "-2" and "1" pass through, while "-1", any
            // other text or a transfer error become "0".
            if (www.downloadHandler.text.CompareTo("-1") == 0)
            {
                SetRewardRes = "0";
            }
            else if (www.downloadHandler.text.CompareTo("-2") == 0)
            {
                SetRewardRes = "-2";
            }
            else if (www.downloadHandler.text.CompareTo("1") == 0)
            {
                SetRewardRes = "1";
            }
            else
            {
                SetRewardRes = "0";
            }
        }
        else
        {
            SetRewardRes = "0";
        }
        // Raised last, so the poll returns SetRewardRes only once it holds the final status.
        IsSetRewardCatchedDataRecieved = true;
    }
    /*End rewards*/
}
