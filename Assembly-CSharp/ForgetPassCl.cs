/*
 * Runs four password-recovery requests: an answer check, setting a new password, recovery by phone
 * and recovery by email. Each has a start method, a coroutine and a polling method, with its own
 * pair of flags and its own result string. Each coroutine reads the player id and api key from
 * files in func.FolderPathDt, adds device fields and an md value from func.md5, posts to a script
 * on func.ServerName and maps the decrypted reply to a code. ForgetPassAuth must come before
 * SetPass, because it stores the username locally under "spunf" and SetPass reads it back. Polls
 * return "-1" when func.CanUse is false, "none" with nothing pending, "2" while waiting, and
 * otherwise "1" or "-3", each only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System;
using CryptoHelperClSln;

public class ForgetPassCl : MonoBehaviour
{
    ObvolixFunc func;

    /// <summary>
    /// Set once forgetPassAuthResult is final; the flag pairs below follow the same pattern for
    /// their own requests.
    /// </summary>
    public bool IsForgetPassAuth = false;
    /// <summary>
    /// ForgetPassAuth checks this to refuse a second start; a poll clears it only after reading a
    /// finished result.
    /// </summary>
    public bool IsForgetPassAuthBeg = false;
    /// <summary>
    /// Holds "2" while the request is in flight, then "1", "-3" or "-1"; the poller turns this into
    /// the code the caller sees.
    /// </summary>
    public string forgetPassAuthResult = "-1";

    public bool IsSetPass = false;
    public bool IsSetPassBeg = false;
    public string setPassResult = "-1";

    public bool IsGetPassWithPhone = false;
    public bool IsGetPassWithPhoneBeg = false;
    public string getPassWithPhoneResult = "-1";

    public bool IsGetPassWithMail = false;
    public bool IsGetPassWithMailBeg = false;
    public string getPassWithMailResult = "-1";

    /// <summary>
    /// A call made while an earlier auth is running, or finished but not yet polled, is ignored and
    /// the caller gets no signal.
    /// </summary>
    public void ForgetPassAuth(string username, string answer)
    {
        func = GetComponent<ObvolixFunc>();
        if (IsForgetPassAuthBeg == false)
        {
            StartCoroutine(_ForgetPassAuth(username, answer));
        }
    }

    IEnumerator _ForgetPassAuth(string username, string answer)
    {
        func = GetComponent<ObvolixFunc>();
        // StartCoroutine runs this body synchronously up to the first yield, so the flags are
        // already set when ForgetPassAuth returns and an immediate poll reports "2".
        IsForgetPassAuthBeg = true;
        IsForgetPassAuth = false;
        forgetPassAuthResult = "2";
        
        WWWForm frm = new WWWForm();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        // The device's unique identifier, name and model are sent as the imei, BRAND and MODEL
        // fields.
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        // md is built from the same prefix plus player id in all four requests of this class.
        string md = func.md5("dtgetdatal" + func.playerId + "**");
        // Saved before sending, so SetPass can later send this username even if this request
        // fails.
        func.SetData("spunf", username, ElteTia.SyncType.Local);

        frm.AddField("username", username);
        frm.AddField("answer", answer);
        // The value stored locally under "sqqi" goes with the answer as field q.
        string q = func.GetData("sqqi");
        frm.AddField("q", q);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/ForgetPassAuth.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        if (func.isDebug)
        {
            Debug.Log("ForgetPassAuth.php: " + www.downloadHandler.text);
        }

        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug)
                {
                    Debug.Log("ForgetPassAuth.php:res " + res);
                }

                // A server "-1" maps to "-3", "1" stays "1", and any other text gives "-1"; a
                // transport error or an empty body also gives "-1".
                if (res.CompareTo("-1") == 0)
                {
                    forgetPassAuthResult = "-3";
                }
                else if (res.CompareTo("1") == 0)
                {
                    forgetPassAuthResult = "1";
                }
                else
                {
                    forgetPassAuthResult = "-1";
                }
            }
            else
            {
                forgetPassAuthResult = "-1";
            }
        }
        else
        {
            forgetPassAuthResult = "-1";
        }

        // Marked finished only after the result string is final, so the poller never treats "2" as
        // an outcome.
        IsForgetPassAuth = true;
        yield return new WaitForFixedUpdate();
    }

    public string ForgetPassAuthResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanUse == false)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsForgetPassAuthBeg == true)
            {
                if (IsForgetPassAuth == true)
                {
                    // "ccp" is written only here, at poll time, so a successful auth that is never
                    // polled leaves it unset. Every result other than "1", including "-1" from a
                    // network failure, is reported as "-3".
                    if (forgetPassAuthResult == "1")
                    {
                        res = "1";
                        func.SetData("ccp", "1", ElteTia.SyncType.Local);
                    }
                    else
                    {
                        res = "-3";
                    }

                    // Consumes the result: the next poll returns "none" and ForgetPassAuth may
                    // start again.
                    IsForgetPassAuthBeg = false;
                }
                else
                {
                    //waiting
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

    /// <summary>
    /// Uses the same guard as ForgetPassAuth, so the call is ignored while a SetPass request is
    /// pending or its result is unread.
    /// </summary>
    public void SetPass(string pass)
    {
        func = GetComponent<ObvolixFunc>();
        if (IsSetPassBeg == false)
        {
            StartCoroutine(_SetPass(pass));
        }
    }

    IEnumerator _SetPass(string pass)
    {
        func = GetComponent<ObvolixFunc>();
        IsSetPassBeg = true;
        IsSetPass = false;
        setPassResult = "2";

        WWWForm frm = new WWWForm();
        // The player id and api key are read from files on every request and not reused from an
        // earlier call.
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        string md = func.md5("dtgetdatal" + func.playerId + "**");
        // Reads the username stored by _ForgetPassAuth; without that earlier call this sends
        // whatever GetData returns for "spunf".
        string username = func.GetData("spunf");
        frm.AddField("username", username);
        frm.AddField("pass", pass);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/SetPass.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        if (func.isDebug)
        {
            Debug.Log("SetPass.php: " + www.downloadHandler.text);
        }

        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug)
                {
                    Debug.Log("SetPass.php:res " + res);
                }

                // Same mapping as the auth reply: "-1" becomes "-3", "1" stays, and any other text
                // or a failed request becomes "-1".
                if (res.CompareTo("-1") == 0)
                {
                    setPassResult = "-3";
                }
                else if (res.CompareTo("1") == 0)
                {
                    setPassResult = "1";
                }
                else
                {
                    setPassResult = "-1";
                }
            }
            else
            {
                setPassResult = "-1";
            }
        }
        else
        {
            setPassResult = "-1";
        }

        IsSetPass = true;
        yield return new WaitForFixedUpdate();
    }

    public string SetPassResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanUse == false)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsSetPassBeg == true)
            {
                if (IsSetPass == true)
                {
                    // Both "-3" and "-1" collapse into "-3", so callers see only success or
                    // failure.
                    if (setPassResult == "1")
                    {
                        res = "1";
                    }
                    else
                    {
                        res = "-3";
                    }

                    IsSetPassBeg = false;
                }
                else
                {
                    //waiting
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

    /// <summary>
    /// Ignored while a phone request is pending or its result is unread.
    /// </summary>
    public void GetPassWithPhone(string phoneno)
    {
        func = GetComponent<ObvolixFunc>();
        if (IsGetPassWithPhoneBeg == false)
        {
            StartCoroutine(_GetPassWithPhone(phoneno));
        }
    }

    IEnumerator _GetPassWithPhone(string phoneno)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetPassWithPhoneBeg = true;
        IsGetPassWithPhone = false;
        getPassWithPhoneResult = "2";

        WWWForm frm = new WWWForm();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        string md = func.md5("dtgetdatal" + func.playerId + "**");
        // The phone number is the only account field sent here; no username from "spunf" is
        // included.
        frm.AddField("phoneno", phoneno);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetPassWithPhone.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        if (func.isDebug)
        {
            Debug.Log("GetPassWithPhone.php: " + www.downloadHandler.text);
        }

        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug)
                {
                    Debug.Log("GetPassWithPhone.php: " + res);
                }
                
                // Same mapping as the other requests: server "-1" gives "-3", "1" gives "1", and
                // anything else, an error or an empty body gives "-1".
                if (res.CompareTo("-1") == 0)
                {
                    getPassWithPhoneResult = "-3";
                }
                else if (res.CompareTo("1") == 0)
                {
                    getPassWithPhoneResult = "1";
                }
                else
                {
                    getPassWithPhoneResult = "-1";
                }
            }
            else
            {
                getPassWithPhoneResult = "-1";
            }
        }
        else
        {
            getPassWithPhoneResult = "-1";
        }

        IsGetPassWithPhone = true;
        yield return new WaitForFixedUpdate();
    }

    public string GetPassWithPhoneResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanUse == false)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsGetPassWithPhoneBeg == true)
            {
                if (IsGetPassWithPhone == true)
                {
                    // Any stored value other than "1" is reported as "-3"; the flag reset below
                    // then lets GetPassWithPhone start again.
                    if (getPassWithPhoneResult == "1")
                    {
                        res = "1";
                    }
                    else
                    {
                        res = "-3";
                    }

                    IsGetPassWithPhoneBeg = false;
                }
                else
                {
                    //waiting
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

    /// <summary>
    /// lang becomes "fa" when IsPersian is true and "en" otherwise. It is written to func.mailLang
    /// even when the request below is refused because one is pending.
    /// </summary>
    public void GetPassWithMail(string email, bool IsPersian)
    {
        func = GetComponent<ObvolixFunc>();
        string lang = "fa";
        if (!IsPersian)
        {
            lang = "en";
        }
        func.mailLang = lang;
        if (IsGetPassWithMailBeg == false)
        {
            // The coroutine copies func.mailLang into the form before its first yield, so a later
            // change to mailLang does not affect a request already started.
            StartCoroutine(_GetPassWithMail(email));
        }
    }

    IEnumerator _GetPassWithMail(string email)
    {
        func = GetComponent<ObvolixFunc>();
        IsGetPassWithMailBeg = true;
        IsGetPassWithMail = false;
        getPassWithMailResult = "2";

        WWWForm frm = new WWWForm();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        string md = func.md5("dtgetdatal" + func.playerId + "**");
        frm.AddField("email", email);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        // Read from func, not passed in, which is why GetPassWithMail sets it before it starts the
        // coroutine.
        frm.AddField("lang", func.mailLang);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/GetPassWithMail.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        if (func.isDebug)
        {
            Debug.Log("GetPassWithMail.php: " + www.downloadHandler.text);
        }

        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug)
                {
                    Debug.Log("GetPassWithMail.php: " + res);
                }

                // Same mapping: "-1" gives "-3", "1" gives "1", and other replies, errors and
                // empty bodies give "-1".
                if (res.CompareTo("-1") == 0)
                {
                    getPassWithMailResult = "-3";
                }
                else if (res.CompareTo("1") == 0)
                {
                    getPassWithMailResult = "1";
                }
                else
                {
                    getPassWithMailResult = "-1";
                }
            }
            else
            {
                getPassWithMailResult = "-1";
            }
        }
        else
        {
            getPassWithMailResult = "-1";
        }

        // The result is final here; the WaitForFixedUpdate after it does not delay what a poll
        // sees.
        IsGetPassWithMail = true;
        yield return new WaitForFixedUpdate();
    }

    public string GetPassWithMailResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanUse == false)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsGetPassWithMailBeg == true)
            {
                if (IsGetPassWithMail == true)
                {
                    // As with the other requests, anything but "1" becomes "-3", and the flag
                    // cleared below consumes the result.
                    if (getPassWithMailResult == "1")
                    {
                        res = "1";
                    }
                    else
                    {
                        res = "-3";
                    }

                    IsGetPassWithMailBeg = false;
                }
                else
                {
                    //waiting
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
