/*
 * Runs account registration for a Unity game against a remote PHP backend: by password, by phone
 * or by email, then a second step that confirms a code, plus a device-only registration at start.
 * The public entry methods set mode flags on the sibling ObvolixFunc component and start
 * coroutines. Each coroutine posts encrypted data with device identifiers, decrypts and parses the
 * JSON reply, copies player fields onto ObvolixFunc and into files under FolderPathDt, and leaves
 * a string status code. Callers poll RegisterResult or RegisterCheckCodeTaiedResult: "none" means
 * nothing was started, "2" means a request is running, and any other value is the outcome. The
 * phone or email route must run before RegisterCheckCodeTaied, which reads the code and contact
 * those routes saved to files.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Networking;


using ObvoLix;
using System.Linq;

/// <summary>
/// Must sit on the same GameObject as an ObvolixFunc, because every method fetches it with
/// GetComponent.
/// </summary>
public class RegisterCl : MonoBehaviour {
    /// <summary>
    /// Set to true once a registration coroutine has finished, including the early exit for a
    /// player who is already logged in.
    /// </summary>
    public bool IsRegister = false;
    /// <summary>
    /// Set to true when a registration coroutine starts, and cleared only when RegisterResult
    /// reports a finished outcome.
    /// </summary>
    public bool IsRegisterBeg = false;
    /// <summary>
    /// Starts at "-1", holds "2" while a request runs, and then one of "1", "5", "-2", "-3" or
    /// "-4".
    /// </summary>
    public string RsgisterResult = "-1";

    /// <summary>
    /// Same pattern as IsRegister, but for the code-confirmation step.
    /// </summary>
    public bool IsCheckCodeTaied = false;
    public bool IsCheckCodeTaiedBeg = false;
    public string CheckCodeTaiedResult = "-1";
    /// <summary>
    /// Re-fetched at the top of every public method and coroutine rather than once at startup.
    /// </summary>
    ObvolixFunc func;
    //***************************فاز اول******************************
    //**********************************ثبت نام با پسورد*********************************
    public void RegisterPlayer(string userName,string pass,string answer)
    {
        // Fetched here because the two mode flags below are written before the coroutine starts.
        func = GetComponent<ObvolixFunc>();
        // Only the password route has this guard. A second call is ignored until RegisterResult
        // has reported the previous outcome. The phone and email routes start a new coroutine
        // every time they are called.
        if (!IsRegisterBeg)
        {
            // These flags record which route ran, for steps that come later.
            func.withPassReg = true;
            func.withMailReg = false;
            StartCoroutine(_RegisterPlayer(userName, pass, answer));
        }
    }

    IEnumerator _RegisterPlayer(string userName, string pass, string answer)
    {
        func = GetComponent<ObvolixFunc>();
        // StartCoroutine runs the body up to its first yield at once, so this flag is already true
        // when RegisterPlayer returns.
        IsRegisterBeg = true;
     
        // A player who is already logged in gets "5" and no request is sent.
        if (func.IsLogined())
        {
            RsgisterResult = "5";
            IsRegister = true;
        }
        else
        {
            // "2" makes RegisterResult answer "in progress" until IsRegister becomes true.
            RsgisterResult = "2";
            WWWForm frm = new WWWForm();
            // The api key file name is built from the company and product names plus ".arp".
            func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
            func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
            // The payload joins fields with colons: user name, password, the stored
            // security-question index, then the answer. For example, "ali", "pw", index 3 and
            // "blue" give "ali:pw:3:blue".
            string data = userName;
            data += ":" + pass;
            // "sqqi" holds the index that getSecurityQuestion last advanced to, so it names the
            // question the player was shown.
            string q = func.GetData("sqqi");
            data += ":" + q;
            data += ":" + answer;
            string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(data);
            string imei = SystemInfo.deviceUniqueIdentifier;
            string BRAND = SystemInfo.deviceName;
            string MODEL = SystemInfo.deviceModel;
            // A hash of the device identifier, name and model, sent alongside the raw values.
            string md = func.md5(imei + BRAND + MODEL);
            frm.AddField("data", DataToSend);
            frm.AddField("playerId", func.playerId);
            frm.AddField("apikey", func.apiKey);
            frm.AddField("imei", imei);
            frm.AddField("BRAND", BRAND);
            frm.AddField("MODEL", MODEL);
            frm.AddField("md", md);
            // "1" marks password registration. The code-confirmation step posts "0" to the same
            // endpoint.
            frm.AddField("withPass", "1");
            // Tick stamps in this field and in the "t" query make every request unique. Together
            // with the no-cache headers, they keep a cached reply from being reused.
            frm.AddField("ttnc", System.DateTime.Now.Ticks.ToString());


            using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/RegisterUser.php?t="+ System.DateTime.Now.Ticks.ToString(), frm);
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            // Sends the body at once instead of first waiting for an HTTP 100-continue reply.
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (func.isDebug) { Debug.Log("RegisterUser.php: " + www.downloadHandler.text); }
            
            // Reset before parsing, so every path that does not succeed leaves the id as "none".
            func.playerId = "none";
            if (www.downloadHandler.text.Trim() != "")
            {

                // The reply is decrypted first.
                string res = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("RegisterUser.php: res" + res); }
                // Everything after the last "}" is cut off. If the text has no "}", LastIndexOf
                // gives -1, the result is an empty string, and the check below yields "-4".
                res = res.Substring(0, res.LastIndexOf("}") + 1);
                if (res.Contains("pid"))
                {
                    

                    // Parsing happens only when the decrypted text contains "pid".
                    var N = ObvoLixJSON.Parse(res);


                    func.playerId = N["pid"].Value;
                    func.playerName = N["plname"].Value;
                    func.playerEmail = N["plemail"].Value;
                    func.playerPhoneNo = N["plphone"].Value;
                    func.CodeTaied = N["cTaied"].Value;
                    func.playerUserName = N["username"].Value;
                    func.codeMoaref = N["code"].Value;
                    // A non-numeric cTaied counts as -3. The value -2 maps to "-2", both -3 and -4
                    // map to "-3", and every other integer, including 0, counts as success.
                    int ct = int.TryParse(func.CodeTaied, out int code) ? code : -3;
                    if (ct == -2)
                    {
                        RsgisterResult = "-2";
                    }
                    else if (ct == -3)
                    {
                        RsgisterResult = "-3";
                    }
                    else if (ct == -4)
                    {
                        RsgisterResult = "-3";
                    }
                    else
                    {
                        RsgisterResult = "1";
                        // On success the player fields are written to files, so later sessions can
                        // read them without a request.
                        func.writeFile(func.FolderPathDt, "pid15.arp", func.playerId);
                        func.writeFile(func.FolderPathDt, "nm15.arp", func.playerName);
                        func.writeFile(func.FolderPathDt, "em15.arp", func.playerEmail);
                        func.writeFile(func.FolderPathDt, "ph15.arp", func.playerPhoneNo);
                        func.writeFile(func.FolderPathDt, "ac15.arp", func.CodeTaied);
                        func.writeFile(func.FolderPathDt, "un15.arp", func.playerUserName);
                        func.writeFile(func.FolderPathDt, "codem15.arp", func.codeMoaref);
                        // md15.arp holds the concatenation of id, name, phone and email, in that
                        // order.
                        func.writeFile(func.FolderPathDt, "md15.arp", func.playerId + func.playerName + func.playerPhoneNo + func.playerEmail);

                    }
                }
                else
                {
                    RsgisterResult = "-4";
                }
            }
            else
            {
                RsgisterResult = "-4";
            }
            // Set last, so a poller never sees a finished flag alongside a half-written result.
            IsRegister = true;
        }
        // Waits one fixed-update step before the coroutine ends.
        yield return new WaitForFixedUpdate();
    }
    //**********************************ثبت نام با تلفن همراه******************************
    public void RegisterPlayer(string PhoneNo)
    {
        // This route does not check IsRegisterBeg. Both flags set to false mark it as the phone
        // route for the confirmation step.
        func = GetComponent<ObvolixFunc>();
        func.withPassReg = false;
        func.withMailReg = false;
        StartCoroutine(_RegisterPlayer(PhoneNo));
    }
    IEnumerator _RegisterPlayer(string PhoneNo)
    {
        func = GetComponent<ObvolixFunc>();
        // The flag is set before the login check, so RegisterResult reports this run whichever
        // branch it takes.
        IsRegisterBeg = true;
        if (func.IsLogined())
        {
            RsgisterResult = "5";
            IsRegister = true;
        }
        else
        {            
            // Records when a code was requested and allows code sending, both on the shared
            // component, before the request goes out.
            func.startTimeCodeTaied = Time.time;
            func.CanSendCodeTaied = true;
            RsgisterResult = "2";
            WWWForm frm = new WWWForm();
            func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
            func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
            // The phone number is saved before the request because RegisterCheckCodeTaied reads it
            // back from this file to send again.
            func.writeFile(func.FolderPathDt, "ppnt15.arp", PhoneNo);
            // Only the phone number is encrypted. Unlike the password route, no withPass field is
            // sent.
            string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(PhoneNo);
            string imei = SystemInfo.deviceUniqueIdentifier;
            string BRAND = SystemInfo.deviceName;
            string MODEL = SystemInfo.deviceModel;
            string md = func.md5(imei + BRAND + MODEL);
            frm.AddField("data", DataToSend);
            frm.AddField("playerId", func.playerId);
            frm.AddField("apikey", func.apiKey);
            frm.AddField("imei", imei);
            frm.AddField("BRAND", BRAND);
            frm.AddField("MODEL", MODEL);
            frm.AddField("md", md);
            frm.AddField("ttnc", System.DateTime.Now.Ticks.ToString());
            using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/CheckPhone.php?t=" + System.DateTime.Now.Ticks.ToString(), frm);
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (func.isDebug) { Debug.Log("CheckPhone.php: " + www.downloadHandler.text); }  

            // Here playerId stays "none" even on success, because only cTaied is read from the
            // reply.
            func.playerId = "none";
            if (www.downloadHandler.text.Trim() != "")
            {

                string res = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("CheckPhone.php: res " + res); }
                res = res.Substring(0, res.LastIndexOf("}") + 1);
                if (res.Contains("pid"))
                {

                    var N = ObvoLixJSON.Parse(res);

                    // On success the code goes to act15.arp, which is the value
                    // RegisterCheckCodeTaied compares the entered code against.
                    func.CodeTaied = N["cTaied"].Value;
                    int ct = int.TryParse(func.CodeTaied, out int code) ? code : -3;
                    if (ct == -2)
                    {
                        RsgisterResult = "-2";
                    }
                    else if (ct == -3)
                    {
                        RsgisterResult = "-3";
                    }
                    else if (ct == -4)
                    {
                        RsgisterResult = "-3";
                    }
                    else
                    {
                        RsgisterResult =  "1";
                        func.writeFile(func.FolderPathDt, "act15.arp", func.CodeTaied);

                    }
                }
                else
                {
                    RsgisterResult = "-4";
                }
            }
            else
            {
                RsgisterResult = "-4";
            }
            IsRegister = true;
        }
        yield return new WaitForFixedUpdate();
    }
    //**********************************ثبت نام با ایمیل******************************
    public void RegisterPlayerWithMail(string email,bool IsPersian)
    {
        // Setting withMailReg to true makes RegisterCheckCodeTaied send the saved email instead of
        // the phone number.
        func = GetComponent<ObvolixFunc>();
        func.withPassReg = false;
        func.withMailReg = true;
        // The language is "fa" unless IsPersian is false, in which case it is "en". It is sent as
        // the "lang" field.
        string lang = "fa";
        if (!IsPersian)
        {
            lang = "en";
        }
        func.mailLang = lang;
        StartCoroutine(_RegisterPlayerWithMail(email));
    }
    IEnumerator _RegisterPlayerWithMail(string email)
    {
        func = GetComponent<ObvolixFunc>();
        // As in the phone route, there is no guard against a run that is already in progress.
        IsRegisterBeg = true;
        if (func.IsLogined())
        {
            RsgisterResult = "5";
            IsRegister = true;
        }
        else
        {
            
            func.startTimeCodeTaied = Time.time;
            func.CanSendCodeTaied = true;
            RsgisterResult = "2";
            WWWForm frm = new WWWForm();
            func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
            func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
            // The email is saved to ppnte15.arp so that the confirmation step can send it again.
            func.writeFile(func.FolderPathDt, "ppnte15.arp", email);
            string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(email);
            string imei = SystemInfo.deviceUniqueIdentifier;
            string BRAND = SystemInfo.deviceName;
            string MODEL = SystemInfo.deviceModel;
            string md = func.md5(imei + BRAND + MODEL);
            frm.AddField("data", DataToSend);
            frm.AddField("playerId", func.playerId);
            frm.AddField("apikey", func.apiKey);
            frm.AddField("imei", imei);
            frm.AddField("BRAND", BRAND);
            frm.AddField("MODEL", MODEL);
            frm.AddField("md", md);
            frm.AddField("lang", func.mailLang);
            frm.AddField("ttnc", System.DateTime.Now.Ticks.ToString());
            using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/CheckMail.php?t=" + System.DateTime.Now.Ticks.ToString(), frm);
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (func.isDebug) { Debug.Log("CheckMail.php: " + www.downloadHandler.text); }
            func.playerId = "none";
            if (www.downloadHandler.text.Trim() != "")
            {

                string res = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug) { Debug.Log("CheckMail.php: res " + res); }
                res = res.Substring(0, res.LastIndexOf("}") + 1);
                if (res.Contains("pid"))
                {
                    var N = ObvoLixJSON.Parse(res);

                    func.CodeTaied = N["cTaied"].Value;
                    // The status codes map exactly as in the other routes: -2 to "-2", -3 and -4
                    // to "-3", anything else to success.
                    int ct = int.TryParse(func.CodeTaied, out int code) ? code : -3;
                    if (ct == -2)
                    {
                        RsgisterResult = "-2";
                    }
                    else if (ct == -3)
                    {
                        RsgisterResult = "-3";
                    }
                    else if (ct == -4)
                    {
                        RsgisterResult = "-3";
                    }
                    else
                    {
                        RsgisterResult = "1";
                        // Overwrites any code a previous phone request stored in the same file.
                        func.writeFile(func.FolderPathDt, "act15.arp", func.CodeTaied);
                    }
                }
                else
                {
                    RsgisterResult = "-4";
                }


            }
            else
            {
                RsgisterResult = "-4";
            }
            IsRegister = true;
        }
        yield return new WaitForFixedUpdate();
    }
    //*******************************فاز دوم********************************
    public void RegisterCheckCodeTaied(string _CodeTaied)
    {
        func = GetComponent<ObvolixFunc>();
        // No in-progress guard, so repeated calls start overlapping coroutines.
        StartCoroutine(_RegisterCheckCodeTaied(_CodeTaied));
    }
    IEnumerator _RegisterCheckCodeTaied(string _CodeTaied)
    {
        func = GetComponent<ObvolixFunc>();
        // IsCheckCodeTaied is cleared so the poller reports "2" until this run finishes.
        IsCheckCodeTaiedBeg = true;
        IsCheckCodeTaied = false;
        // Reads the code that the phone or email route stored.
        func.CodeTaied = func.readFile(func.FolderPathDt, "act15.arp");
        int enteredCode = -1;
        // TryParse leaves 0 when parsing fails, so non-numeric, zero or negative input all end in
        // "-4" without a request.
        int.TryParse(_CodeTaied, out enteredCode);
        if (enteredCode > 0)//ترای پارس موفقیت امیز بوده است
        {
            //***********************تطابق رمز فاز دوم وارد شده با رمز فاز اول*************************
            if (int.Parse(_CodeTaied) == int.Parse(func.CodeTaied))
            {
                CheckCodeTaiedResult = "2";
                WWWForm frm = new WWWForm();
                func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
                func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
                string data = "";
                // withMailReg from the last phase-one call decides which saved contact is sent,
                // and the withMail field tells the server which one it is.
                if (func.withMailReg)
                {
                    data = func.readFile(func.FolderPathDt, "ppnte15.arp");
                    frm.AddField("withMail", "1");
                }
                else
                {
                    data = func.readFile(func.FolderPathDt, "ppnt15.arp");
                    frm.AddField("withMail", "0");
                }
                string DataToSend = CryptoHelperClSln.CryptoHelper.Encrypt(data);
                string imei = SystemInfo.deviceUniqueIdentifier;
                string BRAND = SystemInfo.deviceName;
                string MODEL = SystemInfo.deviceModel;
                string md = func.md5(imei + BRAND + MODEL);
                frm.AddField("data", DataToSend);
                frm.AddField("playerId", func.playerId);
                frm.AddField("apikey", func.apiKey);
                frm.AddField("imei", imei);
                frm.AddField("BRAND", BRAND);
                frm.AddField("MODEL", MODEL);
                frm.AddField("md", md);
                // "0" tells RegisterUser.php that this registration was confirmed by code, not by
                // password.
                frm.AddField("withPass", "0");
                frm.AddField("ttnc", System.DateTime.Now.Ticks.ToString());


                using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/RegisterUser.php?t=" + System.DateTime.Now.Ticks.ToString(), frm);
                www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
                www.SetRequestHeader("Pragma", "no-cache");
                www.useHttpContinue = false;
                yield return www.SendWebRequest();
                if (func.isDebug) { Debug.Log("RegisterUser.php: " + www.downloadHandler.text); }
                func.playerId = "none";
                if (www.downloadHandler.text.Trim() != "")
                {

                    string res = CryptoHelperClSln.CryptoHelper.Decrypt(www.downloadHandler.text);
                    if (func.isDebug) { Debug.Log("RegisterUser.php: res" + res); }
                    // Trimmed after the last "}" in the same way as the password route.
                    res = res.Substring(0, res.LastIndexOf("}") + 1);
                    if (res.Contains("pid"))
                    {

                        var N = ObvoLixJSON.Parse(res);


                        func.playerId = N["pid"].Value;
                        func.playerName = N["plname"].Value;
                        func.playerEmail = N["plemail"].Value;
                        func.playerPhoneNo = N["plphone"].Value;
                        func.CodeTaied = N["cTaied"].Value;
                        func.playerUserName = N["username"].Value;
                        func.codeMoaref = N["code"].Value;
                        // Uses the same status mapping as the other routes.
                        int ct = int.TryParse(func.CodeTaied, out int code) ? code : -3;
                        if (ct == -2)
                        {
                            CheckCodeTaiedResult = "-2";
                        }
                        else if (ct == -3)
                        {
                            CheckCodeTaiedResult = "-3";
                        }
                        else if (ct == -4)
                        {
                            CheckCodeTaiedResult = "-3";
                        }
                        else
                        {
                            CheckCodeTaiedResult = "1";
                            // Persists the same files as the password route, except md15.arp.
                            func.writeFile(func.FolderPathDt, "pid15.arp", func.playerId);
                            func.writeFile(func.FolderPathDt, "nm15.arp", func.playerName);
                            func.writeFile(func.FolderPathDt, "em15.arp", func.playerEmail);
                            func.writeFile(func.FolderPathDt, "ph15.arp", func.playerPhoneNo);
                            func.writeFile(func.FolderPathDt, "ac15.arp", func.CodeTaied);
                            func.writeFile(func.FolderPathDt, "un15.arp", func.playerUserName);
                            func.writeFile(func.FolderPathDt, "codem15.arp", func.codeMoaref);

                        }
                    }
                    else
                    {
                        CheckCodeTaiedResult = "-4";
                    }

                }
                else
                {
                    CheckCodeTaiedResult = "-4";
                }
                // Set after all writes, so the poller never reads a partial state.
                IsCheckCodeTaied = true;
            }
            else
            {
                // A code that does not match the stored one ends the check without a request.
                CheckCodeTaiedResult = "-4";
                IsCheckCodeTaied = true;
            }

        }
        else
        {
            CheckCodeTaiedResult = "-4";
            IsCheckCodeTaied = true;
        }
        yield return new WaitForFixedUpdate();
    }
    //******************************فاز سوم********************************
    //************************************Sms********************************
    public string RegisterCheckCodeTaiedResult()
    {
        func = GetComponent<ObvolixFunc>();
        // While CanUse is false, the answer is "-1" and no flag is cleared.
        if (!func.CanUse) { return "-1"; }
        string BackRes = "-1";
        // "none" means no check was started. "2" means the coroutine has not finished.
        if (IsCheckCodeTaiedBeg)
        {
            if (IsCheckCodeTaied)
            {
                // A finished value outside the listed codes leaves the answer at "-1".
                if (CheckCodeTaiedResult == "-2")
                {
                    BackRes = "-2";
                }
                else if (CheckCodeTaiedResult == "-3")
                {
                    BackRes = "-3";
                }
                else if (CheckCodeTaiedResult == "-4")
                {
                    BackRes = "-4";
                }
                else if (CheckCodeTaiedResult == "1")
                {
                    BackRes = "1";
                }
                // Only the started flag is cleared, so the next call returns "none" until another
                // check begins.
                IsCheckCodeTaiedBeg = false;
            }
            else
            {
                BackRes = "2";
            }
        }
        else
        {
            return "none";
        }
        return BackRes;
    }
    /// <summary>
    /// Each call moves the stored "sqqi" index forward and returns the matching prompt. If the
    /// stored value is empty or "none", it is set to 0. Otherwise it goes up by one and wraps after
    /// 4, so a stored "4" becomes 0. Calling this twice before RegisterPlayer sends the second
    /// question's index.
    /// </summary>
    public string getSecurityQuestion()
    {
        func = GetComponent<ObvolixFunc>();
        
        string question = "";
        int questionIndex = 0;
        string sqqi_ = func.GetData("sqqi");
        if (sqqi_.Trim() == "none" || sqqi_.Trim()=="")
        {
            func.SetData("sqqi", "0", ElteTia.SyncType.Local);
            sqqi_ = "0";
        }
        else
        {
            // The stored index is parsed as an integer before it is incremented.
            questionIndex = int.Parse(sqqi_);
            questionIndex++;
            if(questionIndex > 4)
            {
                questionIndex = 0;
            }
            func.SetData("sqqi",questionIndex.ToString(), ElteTia.SyncType.Local);
        }
        // Indexes 0 to 4 each select one of five fixed prompts.
        switch (questionIndex)
        {
            case 0:
                question = "نام گل مورد علاقه شما چیست";
    break;
            case 1:
                question = "نام مدرسه ابتدایی شما چیست";
            break;
            case 2:
                question = "بهترین دوست زمانی کودکی شما کیست";
            break;
            case 3:
                question = "قهرمان ورزشی شما کیست";
            break;
            case 4:
                question = "نام مستعار دوران کودکی شما چه بود";
            break;
        }
        return question;
    }
    public string RegisterResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse) { return "-1"; }
        string BackRes = "-1";
        // "none" means nothing was started, and "2" means a run is still in progress.
        if (IsRegisterBeg)
        {
            if (IsRegister)
            {
                // Maps "1" to "1", both "5" and "6" to "5", "-2" to "-2", and "0", "-3" and "-4"
                // to "-3". Any other value leaves "-1".
                if (RsgisterResult == "1")
                {
                    BackRes = "1";
                }
                else if (RsgisterResult == "5")
                {
                    BackRes = "5";
                }
                else if (RsgisterResult == "6")
                {
                    BackRes = "5";
                }
                else if (RsgisterResult == "-2")
                {
                    BackRes = "-2";
                }
                else if (RsgisterResult == "0")
                {
                    BackRes = "-3";
                }
                else if (RsgisterResult == "-3")
                {
                    BackRes = "-3";
                }
                else if (RsgisterResult == "-4")
                {
                    BackRes = "-3";
                }
                // Both flags are cleared after the outcome is read, so the next call returns
                // "none". RsgisterResult keeps its last value.
                IsRegisterBeg = false;
                IsRegister = false;
            }
            else
            {
                

                BackRes = "2";
            }
        }
        else
        {
            return "none";
        }
        return BackRes;
    }
    /// <summary>
    /// Starts the device registration. It sets no flags, so no result is reported to pollers.
    /// </summary>
    public void RegUserAtStart()
    {
        StartCoroutine(_RegUserAtStart());
    }

    IEnumerator _RegUserAtStart()
    {
        func = GetComponent<ObvolixFunc>();
        
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        // This hash is sent as "h" in the query string.
        string md = func.md5(imei + BRAND + MODEL);
        string CodeTaied = "";
        // If ServerName is set and differs from the last saved server, it is saved. If ServerName
        // is empty, the saved server is used instead. If both are empty, the URL has no host.
        string LastServer = func.readFile(func.FolderPathDt, "lstserv15.arp");
        if(func.ServerName.CompareTo("")!=0)
        {
            if(func.ServerName.CompareTo(LastServer)!=0)
            {
                func.writeFile(func.FolderPathDt, "lstserv15.arp", func.ServerName);
            }
        }
        else if(LastServer.CompareTo("")!=0)
        {
            func.ServerName = LastServer;
        }
        using UnityWebRequest www = UnityWebRequest.Get("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion+"/AddUser.php?imei=" + UnityWebRequest.EscapeURL(imei) + "&BRAND=" + UnityWebRequest.EscapeURL(BRAND) + "&MODEL=" + UnityWebRequest.EscapeURL(MODEL) + "&phoneno=none&email=none&Name=none&h=" + md+"&ttnc="+System.DateTime.Now.Ticks.ToString());
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug) { Debug.Log("AddUser.php: res" + www.downloadHandler.text); }
        func.playerId = "none";
        if (www.error == null)
        {
            if (www.downloadHandler.text.Contains("pid"))
            {
                var json = ObvoLixJSON.Parse(www.downloadHandler.text);
                func.playerId = json["pid"].Value;
                func.playerName = json["plname"].Value;
                func.playerEmail = json["plemail"].Value;
                func.playerPhoneNo = json["plphone"].Value;

                // Here the confirmation code is a fixed literal, not a value from the server.
                CodeTaied = "123456789";
                /////////فایل پلیر آی دی را با رمز کد تایید ذخیره کن
                if (!func.playerId.Contains("none"))
                {
                    func.writeFile(func.FolderPathDt, "pid15.arp", func.playerId);
                    func.writeFile(func.FolderPathDt, "nm15.arp", func.playerName);
                    func.writeFile(func.FolderPathDt, "em15.arp", func.playerEmail);
                    func.writeFile(func.FolderPathDt, "ph15.arp", func.playerPhoneNo);
                    // This writes to ac15.arp, not act15.arp, so it does not change the code
                    // RegisterCheckCodeTaied compares against.
                    func.writeFile(func.FolderPathDt, "ac15.arp", CodeTaied);
                    func.writeFile(func.FolderPathDt, "md15.arp", func.playerId + func.playerName + func.playerPhoneNo + func.playerEmail);
                }

            }
        }

    }


}
