/*
 * Runs five server exchanges on one component. SetCodeMoaref submits a code. GetCodeMoaref reads
 * the player's own code from a cache file or fetches it. GetMoarefiCount, GetMoarefiCountAll and
 * GetMoarefiSetReward each fetch three numbers named code, app and video. Every task except
 * GetCodeMoaref follows one contract. A start method does nothing while its Beg flag is set. A
 * coroutine posts the stored player id, api key, device fields and an md5 check value, then stores
 * a status string. A result method is polled until it returns the final status once. Parsed
 * numbers stay in public fields and are read through getters after a result of "1".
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

public class CodeMoarefCl : MonoBehaviour
{

	ObvolixFunc func;	
	/// <summary>
	/// Becomes true once _SetCodeMoaref has stored its final status.
	/// </summary>
	public bool IsCodeMoaref = false;
    /// <summary>
    /// Blocks another SetCodeMoaref while a submission runs or its result has not been read yet.
    /// </summary>
    public bool IsCodeMoarefBeg = false;
    /// <summary>
    /// Raw status of the last submission: "2" while running, one of the server's known codes, or
    /// "0" when the server could not be reached or sent nothing.
    /// </summary>
    public string codeMoarefResult="-1";
	/// <summary>
	/// Starts submitting code; the outcome is read later with CodeMoarefResult.
	/// </summary>
	public void SetCodeMoaref(string code)
	{
		func = GetComponent<ObvolixFunc>();
		if (!IsCodeMoarefBeg)
        {
            // StartCoroutine runs the coroutine up to its first yield at once, so the Beg flag is
            // set before this method returns.
            StartCoroutine(_SetCodeMoaref(code));
        }
	}
    private IEnumerator _SetCodeMoaref(string code)
    {
		func = GetComponent<ObvolixFunc>();
		
        IsCodeMoarefBeg = true;
        IsCodeMoaref = false;
        codeMoarefResult = "2";


        WWWForm frm = new WWWForm();
        
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        // The api key file is named after Application.companyName and Application.productName with
        // ".arp" added; the player id and key are reread for every request.
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");

        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        // The check value is the md5 of the player id wrapped in fixed text; the three counter
        // requests below compute it the same way.
        string md = func.md5("dtgetdatal" + func.playerId + "**");


        frm.AddField("code", code);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/CodeMoarefUser.php?t=" + DateTime.Now.Ticks, frm);
        // The no-cache headers and the tick count in the URL keep any cache from answering with an
        // earlier reply.
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;

        yield return www.SendWebRequest();

		if(func.isDebug){Debug.Log("CodeMoarefUser.php:" + www.downloadHandler.text);}
        // Only a request without a transport error is decrypted; otherwise the status becomes "0".
        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);

				// The decrypted reply must equal one of the four known codes exactly; anything
				// else is stored as "-1".
				if (res.CompareTo("-1") == 0) { codeMoarefResult = "-1"; }
				else if (res.CompareTo("-2") == 0) { codeMoarefResult = "-2"; }
                else if (res.CompareTo("1") == 0) { codeMoarefResult = "1"; }
                else if (res.CompareTo("-3") == 0) { codeMoarefResult = "-3"; }
                else codeMoarefResult="-1";

            }
            else
            {
                // An empty body is treated like an unreachable server.
                codeMoarefResult = "0";
            }
        }
        else
        {
            codeMoarefResult = "0";
        }

        // Set only after codeMoarefResult is final, so a poller never reads the "2" placeholder as
        // a result.
        IsCodeMoaref = true;
        yield return new WaitForFixedUpdate();
    }

	/// <summary>
	/// Returns "-1" when func.CanUse is false and "none" when nothing is pending. It returns "2"
	/// while the submission runs, and otherwise the translated status once.
	/// </summary>
	public string CodeMoarefResult()
	{func = GetComponent<ObvolixFunc>();
		if (!func.CanUse) return "-1";

		string res = "-1";
        if (IsCodeMoarefBeg)
        {
            if (IsCodeMoaref)
            {

                // Translation: "1" and "-2" pass through, the "0" for no connection becomes "-3",
                // and the server's "-3" becomes "-4". A stored "-1" matches none of these and
                // comes back as "-1".
                if (codeMoarefResult == "1")
                {
                    res = "1";//successfully
                }
                else if (codeMoarefResult == "-2")
                {
                    res = "-2";//warning Done before
                }
                else if (codeMoarefResult == "0")
                {
                    res = "-3";//error
                }
                else if (codeMoarefResult == "-3")
                {
                    res = "-4";//warning dont have to do this
                }
                // Clearing the flag hands out the finished status once; later calls return "none"
                // until a new submission starts.
                IsCodeMoarefBeg = false;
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

    /// <summary>
    /// Returns the code cached in codem15.arp right away. When no code is cached it starts a
    /// background fetch. Because this call has already returned the old value, the fetched code is
    /// only seen on a later call, which rereads the file.
    /// </summary>
    public string GetCodeMoaref()
    {
		func = GetComponent<ObvolixFunc>();
        func.codeMoaref = func.readFile(func.FolderPathDt,"codem15.arp");
        // A cached value longer than 10 characters is discarded and treated as missing, which
        // triggers the fetch below.
        if (func.codeMoaref.Length > 10)
        { func.codeMoaref = ""; }
        
        // Both "none" and an empty string count as no cached code.
        if (func.codeMoaref.Trim() == "none" || func.codeMoaref.Trim()=="")
        {
            StartCoroutine(_GetCodeMoaref());
        }
        return func.codeMoaref;
    }

    IEnumerator _GetCodeMoaref()
    {
        func = GetComponent<ObvolixFunc>();
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        // No fetch is made while the player id is "none".
        if (func.playerId != "none")
        {
            // lstserv15.arp keeps the last known server name. A non-empty current name is saved
            // when it differs from the stored one, and an empty current name is filled from the
            // stored one, so the request below still has a host when possible.
            string LastServer = func.readFile(func.FolderPathDt, "lstserv15.arp");
            if (func.ServerName.CompareTo("") != 0)
            {
                if (func.ServerName.CompareTo(LastServer) != 0)
                {
                    func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
                }
            }
            else if (LastServer.CompareTo("") != 0)
            {
                func.ServerName = LastServer;
            }

            string address = "http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/getCodeMoaref.php?playerId=" + func.playerId+"&t="+DateTime.Now.Ticks;
            // Spaces in the address, for example from the player id, are escaped as %20.
            address=address.Replace(" ", "%20");

            using UnityWebRequest www = UnityWebRequest.Get(address);
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            www.useHttpContinue = false;

            yield return www.SendWebRequest();

			if(func.isDebug){Debug.Log("getCodeMoaref.php:" + www.downloadHandler.text);}
            // On a transport error, func.codeMoaref becomes "-1" in memory only; the file is
            // untouched, so the next GetCodeMoaref still finds no cached code and fetches again.
            if (www.error == null)
            {
                // Unlike the posted requests, this reply is used as plain text with no decryption.
                string res = www.downloadHandler.text;
                // Only a reply that is neither empty nor "-1" is cached, so a refused lookup
                // leaves codem15.arp as it was.
                if (res != "" && res != "-1") { func.codeMoaref = res; func.writeFile(func.FolderPathDt, "codem15.arp", func.codeMoaref); }
            }
            else
            { func.codeMoaref = "-1"; }
        }
    }

    /// <summary>
    /// The fields down to MoarefiCountVideoShare belong to GetMoarefiCount: the two flags, the raw
    /// status and the three parsed numbers.
    /// </summary>
    public bool IsMoarefiCount = false;
    public bool IsMoarefiCountBeg = false;
    public string moarefiCountResult="-1";
    /// <summary>
    /// The three counts are assigned only from a successful reply, so after a failure they keep the
    /// values from the last success, or 0 if there was none.
    /// </summary>
    public int MoarefiCount=0;
    public int MoarefiCountAppShare = 0;
    public int MoarefiCountVideoShare = 0;
    public void GetMoarefiCount()
    {
        func = GetComponent<ObvolixFunc>();
        // Ignored while an earlier count request is running or its result has not been read.
        if (!IsMoarefiCountBeg)
        {
            StartCoroutine(_GetMoarefiCount());
        }
    }
    private IEnumerator _GetMoarefiCount()
    {
        func = GetComponent<ObvolixFunc>();
        IsMoarefiCountBeg = true;
        IsMoarefiCount = false;
        moarefiCountResult = "2";
        

        WWWForm frm = new WWWForm();
        
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        // Same md5 check value as in _SetCodeMoaref.
        string md = func.md5("dtgetdatal" + func.playerId + "**");


        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/getMoarefiCount.php?t=" + DateTime.Now.Ticks, frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;

        yield return www.SendWebRequest();

        if (func.isDebug) { Debug.Log("getMoarefiCount.php:" + www.downloadHandler.text); }
        // A transport error or an empty body leaves the status "-1".
        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("getMoarefiCount.php: res" + res); }
                // A decrypted "-1" means refusal. Any other reply is parsed as JSON with numeric
                // code, app and video fields; for example {"code":"3","app":"1","video":"0"} gives
                // 3, 1 and 0.
                if (res.CompareTo("-1") == 0) { moarefiCountResult = "-1"; }
                else
                {
                    moarefiCountResult = "1";
                    ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                    MoarefiCount = int.Parse(N["code"].Value);
                    MoarefiCountAppShare = int.Parse(N["app"].Value);
                    MoarefiCountVideoShare = int.Parse(N["video"].Value);
                }
            }
            else
            {
                moarefiCountResult = "-1";
            }
        }
        else
        {
            moarefiCountResult = "-1";
        }

        // Set only after the status and counts are stored.
        IsMoarefiCount = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Returns the last count parsed by _GetMoarefiCount; it is current only after
    /// GetMoarefiCountResult has returned "1".
    /// </summary>
    public int GetMoarefiCountVal()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiCount;
    }
    public int GetMoarefiCountAppShareVal()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiCountAppShare;
    }
    public int GetMoarefiCountVideoShareVal()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiCountVideoShare;
    }

    /// <summary>
    /// Returns "-1" when func.CanUse is false, "none" with nothing pending and "2" while running.
    /// Otherwise it returns the final status once: a stored "-1" is reported as "-3" and "1" passes
    /// through.
    /// </summary>
    public string GetMoarefiCountResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse) return "-1";

        string res = "-1";
        if (IsMoarefiCountBeg)
        {
            if (IsMoarefiCount)
            {

                if (moarefiCountResult == "-1")
                {
                    res = "-3";//error
                }
                else
                {
                    res = moarefiCountResult;
                }
                IsMoarefiCountBeg = false;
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

    
    /// <summary>
    /// Same layout as the GetMoarefiCount fields, filled by the getMoarefiCountAll request and kept
    /// separately.
    /// </summary>
    public bool IsMoarefiCountAll = false;
    public bool IsMoarefiCountAllBeg = false;
    public string moarefiCountResultAll = "-1";
    public int MoarefiCountAll = 0;
    public int MoarefiCountAllAppShare = 0;
    public int MoarefiCountAllVideoShare = 0;
    public void GetMoarefiCountAll()
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsMoarefiCountAllBeg)
        {
            StartCoroutine(_GetMoarefiCountAll());
        }
    }
    /// <summary>
    /// Follows _GetMoarefiCount step by step; only the script it posts to and the fields it fills
    /// differ.
    /// </summary>
    private IEnumerator _GetMoarefiCountAll()
    {
        func = GetComponent<ObvolixFunc>();
        IsMoarefiCountAllBeg = true;
        IsMoarefiCountAll = false;
        moarefiCountResultAll = "2";


        WWWForm frm = new WWWForm();
        
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        string md = func.md5("dtgetdatal" + func.playerId + "**");


        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/getMoarefiCountAll.php?t=" + DateTime.Now.Ticks, frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;

        yield return www.SendWebRequest();

        if (func.isDebug) { Debug.Log("getMoarefiCountAll.php:" + www.downloadHandler.text); }
        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("getMoarefiCountAll.php:res "+res); }
                // "-1" is a refusal; otherwise the JSON code, app and video values become the
                // three All counts.
                if (res.CompareTo("-1") == 0) { moarefiCountResultAll = "-1"; }
                else
                {
                    moarefiCountResultAll = "1";
                    ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                    MoarefiCountAll = int.Parse(N["code"].Value);
                    MoarefiCountAllAppShare = int.Parse(N["app"].Value);
                    MoarefiCountAllVideoShare = int.Parse(N["video"].Value);
                }
            }
            else
            {
                moarefiCountResultAll = "-1";
            }
        }
        else
        {
            moarefiCountResultAll = "-1";
        }

        IsMoarefiCountAll = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Current only after GetMoarefiCountResultAll has returned "1"; otherwise it holds the last
    /// successful value or 0.
    /// </summary>
    public int GetMoarefiCountValAll()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiCountAll;
    }
    public int GetMoarefiCountValAllAppShare()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiCountAllAppShare;
    }
    public int GetMoarefiCountValAllVideoShare()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiCountAllVideoShare;
    }

    /// <summary>
    /// Same polling contract as GetMoarefiCountResult: a stored "-1" becomes "-3" and "1" passes
    /// through, once.
    /// </summary>
    public string GetMoarefiCountResultAll()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse) return "-1";

        string res = "-1";
        if (IsMoarefiCountAllBeg)
        {
            if (IsMoarefiCountAll)
            {

                if (moarefiCountResultAll == "-1")
                {
                    res = "-3";//error
                }
                else
                {
                    res = moarefiCountResultAll;
                }
                IsMoarefiCountAllBeg = false;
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

    /// <summary>
    /// State for the MoarefiSetReward.php request. Its reply has the same code, app and video
    /// layout as the counters, but its numbers are kept apart from them.
    /// </summary>
    public bool IsMoarefiSetReward = false;
    public bool IsMoarefiSetRewardBeg = false;
    public string moarefiSetRewardResult = "-1";
    public int MoarefiSetReward = 0;
    public int MoarefiSetRewardAppShare = 0;
    public int MoarefiSetRewardVideoShare = 0;
    public void GetMoarefiSetReward()
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsMoarefiSetRewardBeg)
        {
            StartCoroutine(_GetMoarefiSetReward());
        }
    }
    /// <summary>
    /// Posts the same fields as the counter requests; a reply other than "-1" is parsed into the
    /// three MoarefiSetReward fields.
    /// </summary>
    private IEnumerator _GetMoarefiSetReward()
    {
        func = GetComponent<ObvolixFunc>();
        IsMoarefiSetRewardBeg = true;
        IsMoarefiSetReward = false;
        moarefiSetRewardResult = "2";


        WWWForm frm = new WWWForm();
        
        func.playerId = func.readFile(func.FolderPathDt,"pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        string md = func.md5("dtgetdatal" + func.playerId + "**");


        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/MoarefiSetReward.php?t=" + DateTime.Now.Ticks, frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;

        yield return www.SendWebRequest();

        if (func.isDebug) { Debug.Log("MoarefiSetReward.php: " + www.downloadHandler.text); }
        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("MoarefiSetReward.php:res " + res); }
                if (res.CompareTo("-1") == 0) { moarefiSetRewardResult = "-1"; }
                else
                {
                    moarefiSetRewardResult = "1";
                    ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                    MoarefiSetReward = int.Parse(N["code"].Value);
                    MoarefiSetRewardAppShare = int.Parse(N["app"].Value);
                    MoarefiSetRewardVideoShare = int.Parse(N["video"].Value);
                }
            }
            else
            {
                moarefiSetRewardResult = "-1";
            }
        }
        else
        {
            moarefiSetRewardResult = "-1";
        }

        IsMoarefiSetReward = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Returns "none", "2", or the final status once, with a stored "-1" reported as "-3"; it
    /// returns "-1" early when func.CanUse is false.
    /// </summary>
    public string GetMoarefiSetRewardResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse) return "-1";

        string res = "-1";
        if (IsMoarefiSetRewardBeg)
        {
            if (IsMoarefiSetReward)
            {

                if (moarefiSetRewardResult == "-1")
                {
                    res = "-3";//error
                }
                else
                {
                    res = moarefiSetRewardResult;
                }
                IsMoarefiSetRewardBeg = false;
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

    /// <summary>
    /// Returns the last value parsed from MoarefiSetReward.php; it is current only after
    /// GetMoarefiSetRewardResult has returned "1".
    /// </summary>
    public int GetMoarefiSetRewardCount()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiSetReward;
    }
    public int GetMoarefiSetRewardCountAppShare()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiSetRewardAppShare;
    }
    public int GetMoarefiSetRewardCountVideoShare()
    {
        func = GetComponent<ObvolixFunc>();
        return MoarefiSetRewardVideoShare;
    }



}
