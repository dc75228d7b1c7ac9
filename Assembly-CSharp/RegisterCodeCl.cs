/*
 * Runs three server exchanges for a phone registration code, plus a resend that is limited by
 * time. Each exchange has a start method that launches a coroutine, a coroutine that posts a form
 * and fills shared fields, and a polling method that turns those fields into a string status.
 * Callers start an operation and then poll its result method: "none" means nothing is pending, "2"
 * means still waiting, "-1" means ObvolixFunc.CanUse is false, and other codes come from the
 * reply. All coroutines write the same webRes, err and errCode fields, so overlapping operations
 * overwrite each other's outcome. RegisterCode must run first, because the check and resend
 * requests reuse the code and phone number it captured.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using CryptoHelperClSln;
using ObvoLix;
public class RegisterCodeCl : MonoBehaviour {

    /// <summary>
    /// Set true by each register coroutine path once the reply, or the lack of one, has been
    /// handled.
    /// </summary>
    public bool IsRegisterCode = false;
    /// <summary>
    /// Blocks a second RegisterCode until RegisterCodeResult has been polled after completion,
    /// which clears it.
    /// </summary>
    public bool IsRegisterCodeBeg = false;
    /// <summary>
    /// Set to "1" when the reply was parsed and "-2" when it was empty or had no "err" text;
    /// RegisterCodeResult does not read it and decides from webRes instead.
    /// </summary>
    public string RegisterCodeResultData = "-1";
    /// <summary>
    /// Holds "2" while a request is in flight, then either the reply's "res" value or "-1" on a
    /// local failure; all four coroutines and three result methods share it.
    /// </summary>
    public string webRes = "";
    public string err = "";
    /// <summary>
    /// Compared as trimmed text by the result methods; ResendCodeTaied also sets "406" and "407"
    /// locally without any request.
    /// </summary>
    public string errCode = "";
    /// <summary>
    /// The cTaied value from the last register or resend reply, which is also written to
    /// actreg15.arp.
    /// </summary>
    public string CodeTaied = "";
    /// <summary>
    /// Captured by RegisterCode and reused by the check and resend coroutines; on a successful
    /// check they are saved to rgcCo15.arp and rgcPh15.arp.
    /// </summary>
    private string _regCode = "";
    private string _PhoneNo = "";
    private string cTaied = "";

    /// <summary>
    /// Taken from the same GameObject by GetComponent; RegisterCodeResult, CheckCodeTaiedResult and
    /// ResendCodeTaiedResult do not fetch it themselves, so a start method must have run first.
    /// </summary>
    private ObvolixFunc func;
    public enum RegisterCodeResults
    {
        NotInitialized,
        success,
        Fail,
        none,
        Loading,
        UsedCode,
        WrongCode
    }
    /// <summary>
    /// RegisterCodeResult changes this only on loading or on a "-1" reply; after a reply with res
    /// "1" it keeps whatever value it held before.
    /// </summary>
    public RegisterCodeResults registerCodeResult = RegisterCodeResults.none;

    public bool IsCheckCodeTaied = false;
    public bool IsCheckCodeTaiedBeg = false;
    /// <summary>
    /// "-4" when the entered code is rejected locally, "1" when the addRegisterCode reply was
    /// parsed, and "-2" when that reply was empty or unmatched.
    /// </summary>
    public string checkCodeTaiedResult = "-1";

    public bool IsCheckRegisterCode = false;
    public bool IsCheckRegisterCodeBeg = false;
    public string checkRegisterCodeResultData = "-1";
    public enum checkRegisterCodeResults
    {
        NotInitialized,
        success,
        Fail,
        none,
        Loading,
        notRegistered
    }
    /// <summary>
    /// Static, so every RegisterCodeCl instance shares one value; only CheckRegisterCodeResult
    /// writes it.
    /// </summary>
    private static checkRegisterCodeResults checkRegisterCodeResult = checkRegisterCodeResults.none;
    

    /// <summary>
    /// Does nothing while an earlier register request is still pending or has not yet been polled.
    /// </summary>
    public void RegisterCode(string regCode, string PhoneNo)
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsRegisterCodeBeg)
        {
            IsRegisterCode = false;
            IsRegisterCodeBeg = true;
            _regCode = regCode;
            _PhoneNo = PhoneNo;
            StartCoroutine(_RegisterCode());
        }
    }
    IEnumerator _RegisterCode()
    {
        
        func = GetComponent<ObvolixFunc>();
        // Device identifier, name and model are sent with every request as the imei, BRAND and
        // MODEL fields.
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        IsRegisterCodeBeg = true;
        webRes = "2";
        WWWForm frm = new WWWForm();
        // The API key is read again from disk on each request, from a file named after the company
        // and product names.
        func.apiKey = func.readFile("dt", Application.companyName + Application.productName + ".arp");
        // The "h" field is an MD5 of a fixed prefix, the player id and a fixed suffix; the other
        // requests use different prefixes or suffixes.
        string md = func.md5("dtgetReg" + func.playerId + "**");
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("regcode", _regCode);
        frm.AddField("phoneno", _PhoneNo);
        frm.AddField("h", md);
        // The current tick count appears both as a form field and as the "t" query value, so every
        // URL is unique; together with the no-cache headers this keeps a cached reply from being
        // reused.
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        var www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/checkPhoneRegisterCode.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        // Suspends until the request ends; the transport error is not checked here, so only the
        // body text decides the outcome.
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("checkPhoneRegisterCode.php:" + www.downloadHandler.text);
        }
        if (www.downloadHandler.text.Trim() != "")
        {
            // The body is decrypted before it is parsed.
            string res = CryptoHelper.Decrypt(www.downloadHandler.text);
            if (func.isDebug)
            {
                Debug.Log("checkPhoneRegisterCode.php: res " + res);
            }
            // Drops everything after the last "}". For example, "{…}" followed by padding keeps
            // only the object; if there is no "}", LastIndexOf gives -1 and Substring(0, 0) leaves
            // an empty string, which takes the failure branch.
            res = res.Substring(0, res.LastIndexOf("}") + 1);
            // A reply counts as parsed only if it contains the text "err", so success replies must
            // carry that key too; the outcome then comes from its "res" field.
            if (res.Contains("err"))
            {
                var N = ObvoLixJSON.Parse(res);
                webRes = N["res"].Value.ToString();
                err = N["err"].Value.ToString();
                errCode = N["errCode"].Value.ToString();
                CodeTaied = N["cTaied"].Value.ToString();
                // The returned code is stored both through SetData and as the file actreg15.arp,
                // which CheckCodeTaied later reads from FolderPathDt.
                func.SetData("actreg15.arp", CodeTaied, ElteTia.SyncType.Local);
                func.writeFile("dt", "actreg15.arp", CodeTaied);
                RegisterCodeResultData = "1";
                IsRegisterCode = true;
            }
            else
            {
                webRes = "-1";
                RegisterCodeResultData = "-2";
                IsRegisterCode = true;
            }
        }
        else
        {
            webRes = "-1";
            RegisterCodeResultData = "-2";
            IsRegisterCode = true;
        }
        // Every path ends with the done flag set, so polling stops returning "2".
        IsRegisterCode = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Maps the finished register reply: webRes "1" gives "1"; webRes "-1" gives "-2" for errCode
    /// 405, "-3" for 400 and "-4" for anything else; any other webRes leaves "-1".
    /// </summary>
    public string RegisterCodeResult()
    {
        if (!func.CanUse)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsRegisterCodeBeg)
            {
                if (IsRegisterCode)
                {
                    if (webRes == "1")
                    {
                        // Opens the resend window: ResendCodeTaied and getDelayNeeded measure the
                        // 60-second wait from this time.
                        func.CanSendCodeTaied = true;
                        func.startTimeCodeTaied = Time.time;
                        res = "1";
                    }
                    else if (webRes.CompareTo("-1") == 0)
                    {
                        res = "-1";
                        if (errCode.Trim().CompareTo("405") == 0)
                        {
                            res = "-2";
                            registerCodeResult = RegisterCodeResults.UsedCode;
                        }
                        else if (errCode.Trim().CompareTo("400") == 0)
                        {
                            res = "-3";
                            registerCodeResult = RegisterCodeResults.WrongCode;
                        }
                        else
                        {
                            res = "-4";
                            registerCodeResult = RegisterCodeResults.Fail;
                        }
                    }
                    // Clearing the flag after a completed poll makes the next poll return "none"
                    // and lets RegisterCode start again.
                    IsRegisterCodeBeg = false;
                }
                else
                {
                    res = "2";
                    registerCodeResult = RegisterCodeResults.Loading;
                }
            }
            else
            {
                return "none";
            }
            return res;
        }
    }

    /// <summary>
    /// Sends the addRegisterCode request only when the entered code equals the code stored in
    /// actreg15.arp; otherwise it finishes at once with "-4".
    /// </summary>
    public void CheckCodeTaied(string _CodeTaied)
    {
        func = GetComponent<ObvolixFunc>();
        string cTaied = func.readFile(func.FolderPathDt, "actreg15.arp");
        string tmpNo = func.readFile(func.FolderPathMe, "tmpphreg15.arp");
        string tmpcode = func.readFile(func.FolderPathMe, "tmpcodereg15.arp");
        if (!IsCheckCodeTaiedBeg)
        {
            IsCheckCodeTaiedBeg = true;
            IsCheckCodeTaied = false;
            // Empty or whitespace-only input is rejected without a request.
            if (_CodeTaied.Trim().Length > 0)
            {
                // Only the stored code is trimmed, so an entered "1234 " does not match a stored
                // "1234" and gives "-4".
                if (_CodeTaied.CompareTo(cTaied.Trim()) == 0)
                {
                    StartCoroutine(_CheckCodeTaied());

                }
                else
                {

                    checkCodeTaiedResult = "-4";
                    IsCheckCodeTaied = true;
                }
            }
            else
            {

                checkCodeTaiedResult = "-4";
                IsCheckCodeTaied = true;
            }
        }
    }
    /// <summary>
    /// Posts the _regCode and _PhoneNo captured by the last RegisterCode call; its hash suffix has
    /// three asterisks where the register request has two.
    /// </summary>
    IEnumerator _CheckCodeTaied()
    {

        func = GetComponent<ObvolixFunc>();
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        IsRegisterCodeBeg = true;
        webRes = "2";
        WWWForm frm = new WWWForm();
        func.apiKey = func.readFile("dt", Application.companyName + Application.productName + ".arp");
        string md = func.md5("dtgetReg" + func.playerId + "***");
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("regcode", _regCode);
        frm.AddField("phoneno", _PhoneNo);
        frm.AddField("h", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        var www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/addRegisterCode.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("addRegisterCode.php:" + www.downloadHandler.text);
        }
        if (www.downloadHandler.text.Trim() != "")
        {
            string res = CryptoHelper.Decrypt(www.downloadHandler.text);
            if (func.isDebug)
            {
                Debug.Log("addRegisterCode.php: res " + res);
            }
            res = res.Substring(0, res.LastIndexOf("}") + 1);
            if (res.Contains("err"))
            {
                var N = ObvoLixJSON.Parse(res);
                webRes = N["res"].Value.ToString();
                err = N["err"].Value.ToString();
                errCode = N["errCode"].Value.ToString();
                // Any reply that contains "err" is recorded as "1", whatever its "res" value, and
                // CheckCodeTaiedResult reports that as success.
                checkCodeTaiedResult = "1";
                IsCheckCodeTaied = true;
            }
            else
            {
                webRes = "-1";
                checkCodeTaiedResult = "-2";
                IsCheckCodeTaied = true;
            }
        }
        else
        {
            webRes = "-1";
            checkCodeTaiedResult = "-2";
            IsCheckCodeTaied = true;
        }
        IsCheckCodeTaied = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Passes the stored outcome through; on "1" it also saves the phone number and code that
    /// checkRegisterCode later reads.
    /// </summary>
    public string CheckCodeTaiedResult()
    {
        if (!func.CanUse)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsCheckCodeTaiedBeg)
            {
                if (IsCheckCodeTaied)
                {
                    if (checkCodeTaiedResult == "-2")
                    {
                        res = "-2";
                    }
                    else if (checkCodeTaiedResult == "-3")
                    {
                        res = "-3";
                    }
                    else if (checkCodeTaiedResult == "-4")
                    {
                        res = "-4";
                    }
                    else if (checkCodeTaiedResult == "1")
                    {
                        res = "1";
                        // These files are written only here, during a poll, so a completed check
                        // that is never polled leaves them unwritten.
                        func.writeFile(func.FolderPathMe, "rgcPh15.arp", _PhoneNo);
                        func.writeFile(func.FolderPathMe, "rgcCo15.arp", _regCode);
                    }
                    IsCheckCodeTaiedBeg = false;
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
            if (func.isDebug)
            {
                Debug.Log("CheckCodeTaiedResult: " + res);
            }

            return res;
        }
    }

    /// <summary>
    /// Checks a registration saved earlier by CheckCodeTaiedResult; if either file reads "none" or
    /// is blank, it finishes at once with errCode 400, which CheckRegisterCodeResult reports as
    /// "-2" (notRegistered).
    /// </summary>
    public void checkRegisterCode()
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsCheckRegisterCodeBeg)
        {
            IsCheckRegisterCode = false;
            IsCheckRegisterCodeBeg = true;
            string regNo = func.readFile(func.FolderPathMe, "rgcPh15.arp");
            string regCod = func.readFile(func.FolderPathMe, "rgcCo15.arp");
            if (regNo != "none" && regCod != "none" && regNo.Trim() != "" && regCod.Trim() != "")
            {
                StartCoroutine(_checkRegisterCode());
            }
            else
            {
                webRes = "-1";
                errCode = "400";
                IsCheckRegisterCode = true;
            }
        }
    }
    /// <summary>
    /// Unlike the other coroutines, this one sends the phone number and code read again from
    /// rgcPh15.arp and rgcCo15.arp rather than the fields.
    /// </summary>
    IEnumerator _checkRegisterCode()
    {

        func = GetComponent<ObvolixFunc>();
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        IsRegisterCodeBeg = true;
        webRes = "2";
        WWWForm frm = new WWWForm();
        func.apiKey = func.readFile("dt", Application.companyName + Application.productName + ".arp");
        string md = func.md5("dtgetChReg" + func.playerId + "**");
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        var ph = func.readFile(func.FolderPathMe, "rgcPh15.arp");
        var co = func.readFile(func.FolderPathMe, "rgcCo15.arp");
        frm.AddField("regcode", co);
        frm.AddField("phoneno", ph);
        frm.AddField("h", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        var www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/CheckRegisterCode.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("CheckRegisterCode.php:" + www.downloadHandler.text);
        }
        if (www.downloadHandler.text.Trim() != "")
        {
            string res = CryptoHelper.Decrypt(www.downloadHandler.text);
            if (func.isDebug)
            {
                Debug.Log("CheckRegisterCode.php: res " + res);
            }
            res = res.Substring(0, res.LastIndexOf("}") + 1);
            if (res.Contains("err"))
            {
                var N = ObvoLixJSON.Parse(res);
                webRes = N["res"].Value.ToString();
                err = N["err"].Value.ToString();
                errCode = N["errCode"].Value.ToString();
                checkRegisterCodeResultData = "1";
                IsCheckRegisterCode = true;
            }
            else
            {
                webRes = "-1";
                checkRegisterCodeResultData = "-2";
                IsCheckRegisterCode = true;
            }
        }
        else
        {
            webRes = "-1";
            checkRegisterCodeResultData = "-2";
            IsCheckRegisterCode = true;
        }
        IsCheckRegisterCode = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Fetches func itself, so it can be polled before any start. webRes "1" gives "1" (success);
    /// webRes "-1" gives "-2" for errCode 400, "-1" for 402 and "-3" otherwise.
    /// </summary>
    public string CheckRegisterCodeResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
        {
            checkRegisterCodeResult = checkRegisterCodeResults.NotInitialized;
            return "-1";
        }

        string res = "-1";
        if (IsCheckRegisterCodeBeg)
        {
            if (IsCheckRegisterCode)
            {
                if (webRes == "1")
                {
                    res = "1";
                    checkRegisterCodeResult = checkRegisterCodeResults.success;
                }
                else if (webRes.CompareTo("-1") == 0)
                {
                    res = "-1";
                    if (errCode.Trim().CompareTo("400") == 0)
                    {
                        res = "-2";
                        checkRegisterCodeResult = checkRegisterCodeResults.notRegistered;
                    }
                    else if (errCode.Trim().CompareTo("402") == 0)
                    {
                        res = "-1";
                        checkRegisterCodeResult = checkRegisterCodeResults.Fail;
                    }
                    else
                    {
                        res = "-3";
                        checkRegisterCodeResult = checkRegisterCodeResults.Fail;
                    }
                }
                IsCheckRegisterCodeBeg = false;
            }
            else
            {
                res = "2";
                checkRegisterCodeResult = checkRegisterCodeResults.Loading;
            }
        }
        else
        {
            return "none";
        }
        return res;
    }

    /// <summary>
    /// Allowed only after a successful register (CanSendCodeTaied) and more than 60 seconds after
    /// startTimeCodeTaied. With a start at 100 s, a call at 130 s gives errCode 406, reported as
    /// "-5"; a call at 161 s sends the request and moves the start to 161. Without the flag,
    /// errCode 407 is reported as "-6".
    /// </summary>
    public void ResendCodeTaied()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanSendCodeTaied)
        {
            float end = Time.time;
            Delay = end - func.startTimeCodeTaied;
            if (Delay > 60f)
            {
                func.startTimeCodeTaied = Time.time;
                // Rejections also set both flags, so the next ResendCodeTaiedResult poll reports
                // them instead of "none".
                IsGetCodeTaiedBeg = true;
                IsGetCodeTaied = false;
                StartCoroutine(_ResendCodeTaied());
            }
            else
            {
                webRes = "-1";
                errCode = "406";
                IsGetCodeTaiedBeg = true;
                IsGetCodeTaied = true;
            }
        }
        else
        {
            webRes = "-1";
            errCode = "407";
            IsGetCodeTaiedBeg = true;
            IsGetCodeTaied = true;
        }
    }

    /// <summary>
    /// Returns the whole seconds still to wait, truncated and never below 0. With a start at 100 s
    /// and now 130.7 s, Delay is 30.7 and 60 − 30.7 = 29.3 becomes 29. It also updates Delay.
    /// </summary>
    public int getDelayNeeded()
    {
        func = GetComponent<ObvolixFunc>();
        float end = Time.time;
        Delay = end - func.startTimeCodeTaied;
        int dDelay = (int)(60f - Delay);
        if (dDelay < 0)
        {
            dDelay = 0;
        }
        return dDelay;
    }
    /// <summary>
    /// The elapsed seconds last measured by ResendCodeTaied or getDelayNeeded.
    /// </summary>
    public float Delay;
    private bool IsGetCodeTaied = false;
    private bool IsGetCodeTaiedBeg = false;
    /// <summary>
    /// Repeats the register request to the same endpoint with the same hash and stores the newly
    /// returned cTaied.
    /// </summary>
    IEnumerator _ResendCodeTaied()
    {

        func = GetComponent<ObvolixFunc>();
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        IsRegisterCodeBeg = true;
        webRes = "2";
        WWWForm frm = new WWWForm();
        func.apiKey = func.readFile("dt", Application.companyName + Application.productName + ".arp");
        string md = func.md5("dtgetReg" + func.playerId + "**");
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("regcode", _regCode);
        frm.AddField("phoneno", _PhoneNo);
        frm.AddField("h", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        var www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/checkPhoneRegisterCode.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("checkPhoneRegisterCode.php:" + www.downloadHandler.text);
        }
        if (www.downloadHandler.text.Trim() != "")
        {
            string res = CryptoHelper.Decrypt(www.downloadHandler.text);
            if (func.isDebug)
            {
                Debug.Log("checkPhoneRegisterCode.php: res " + res);
            }
            res = res.Substring(0, res.LastIndexOf("}") + 1);
            if (res.Contains("err"))
            {
                var N = ObvoLixJSON.Parse(res);
                webRes = N["res"].Value.ToString();
                err = N["err"].Value.ToString();
                errCode = N["errCode"].Value.ToString();
                CodeTaied = N["cTaied"].Value.ToString();
                func.SetData("actreg15.arp", CodeTaied, ElteTia.SyncType.Local);
                func.writeFile("dt", "actreg15.arp", CodeTaied);
                // Overrides the server's "res": any reply containing "err" is reported as a
                // successful resend.
                webRes = "1";
                IsGetCodeTaied = true;
            }
            else
            {
                webRes = "-1";
                IsGetCodeTaied = true;
            }
        }
        else
        {
            webRes = "-1";
            IsGetCodeTaied = true;
        }
        IsGetCodeTaied = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Maps the resend outcome: "1" for success; for webRes "-1", "-2" for errCode 405, "-5" for
    /// 406, "-6" for 407, "-3" for 400 and "-4" otherwise.
    /// </summary>
    public string ResendCodeTaiedResult()
    {
        if (!func.CanUse)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsGetCodeTaiedBeg)
            {
                if (IsGetCodeTaied)
                {
                    if (webRes == "1")
                    {
                        res = "1";
                    }
                    else if (webRes.CompareTo("-1") == 0)
                    {
                        res = "-1";
                        if (errCode.Trim().CompareTo("405") == 0)
                        {
                            res = "-2";
                        }
                        else if (errCode.Trim().CompareTo("406") == 0)
                        {
                            res = "-5";
                        }
                        else if (errCode.Trim().CompareTo("407") == 0)
                        {
                            res = "-6";
                        }
                        else if (errCode.Trim().CompareTo("400") == 0)
                        {
                            res = "-3";
                        }
                        else
                        {
                            res = "-4";
                        }
                    }
                    IsGetCodeTaiedBeg = false;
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
}
