/*
 * Registers a phone number with the server in two steps, each a coroutine paired with a polling
 * method. SetPhoneNo posts the number; on success it saves the number to ppnt15.arp and the
 * returned cTaied code to act15.arp. SetPhoneNoCheckCodeTaied compares a code the player enters
 * with act15.arp and only on a match posts to SetPhoneNoUser, saving the returned plphone to
 * ph15.arp. The check reads what SetPhoneNo wrote, so SetPhoneNo must succeed first. Polling
 * returns "none" when nothing is pending, "2" while waiting, "-1" when ObvolixFunc.CanUse is
 * false, and otherwise the outcome code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using CryptoHelperClSln;
public class SetPhonenoCl : MonoBehaviour {
    public bool IsSetPhoneNo = false;
    public bool IsSetPhoneNoBeg = false;
    /// <summary>
    /// "2" while the request runs; after completion "1", "-2", "-3" or "-4".
    /// </summary>
    public string setPhoneNoResult = "-1";
    private ObvolixFunc func;
    /// <summary>
    /// The coroutine sets IsSetPhoneNoBeg before its first yield, and StartCoroutine runs the
    /// coroutine up to that point before returning, so a second call made right away is ignored.
    /// </summary>
    public void SetPhoneNo(string phoneno)
    {
        func = GetComponent<ObvolixFunc>();
        if (!IsSetPhoneNoBeg)
        {
            StartCoroutine(_SetPhoneNo(phoneno));
        }
    }
    IEnumerator _SetPhoneNo(string phoneno)
    {
        func = GetComponent<ObvolixFunc>();
        IsSetPhoneNoBeg = true;
        IsSetPhoneNo = false;
        setPhoneNoResult = "2";
        WWWForm frm = new WWWForm();
        // The player id and API key are read again from FolderPathDt on every call.
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string imei = SystemInfo.deviceUniqueIdentifier;
        string BRAND = SystemInfo.deviceName;
        string MODEL = SystemInfo.deviceModel;
        // This request sends its hash as "md", built with the prefix "dtgetdatal".
        string md = func.md5("dtgetdatal" + func.playerId + "**");
        frm.AddField("phoneno", phoneno);
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("imei", imei);
        frm.AddField("BRAND", BRAND);
        frm.AddField("MODEL", MODEL);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        // The using declaration disposes the request when the coroutine ends.
        using var www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/SetPhoneNo.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (func.isDebug)
        {
            Debug.Log("SetPhoneNo.php: " + www.downloadHandler.text);
        }
        // A transport error, an empty body or a reply without "pid" text all end as "-4".
        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                if (func.isDebug)
                {
                    Debug.Log("SetPhoneNo.php:res " + res);
                }
                // Cuts off everything after the last "}"; with no "}" the result is empty and
                // counts as a reply without "pid".
                res = res.Substring(0, res.LastIndexOf("}") + 1);
                if (res.Contains("pid"))
                {
                    var N = ObvoLix.ObvoLixJSON.Parse(res);
                    func.CodeTaied = N["cTaied"].Value;
                    // A non-numeric cTaied counts as -3. -2 gives "-2"; -3 or -4 gives "-3"; any
                    // other number, such as 1234, counts as success.
                    int ct = int.TryParse(func.CodeTaied, out int code) ? code : -3;
                    if (ct == -2)
                    {
                        setPhoneNoResult = "-2";
                    }
                    else if (ct == -3)
                    {
                        setPhoneNoResult = "-3";
                    }
                    else if (ct == -4)
                    {
                        setPhoneNoResult = "-3";
                    }
                    else
                    {
                        // Only the resend flag is set here; startTimeCodeTaied is not changed.
                        func.CanSendCodeTaied = true;
                        setPhoneNoResult = "1";
                        func.writeFile(func.FolderPathDt, "ppnt15.arp", phoneno);
                        func.writeFile(func.FolderPathDt, "act15.arp", func.CodeTaied);
                    }

                }
                else
                {
                    setPhoneNoResult = "-4";
                }
            }
            else
            {
                setPhoneNoResult = "-4";
            }
        }
        else
        {
            setPhoneNoResult = "-4";
        }
        IsSetPhoneNo = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Merges the outcomes: "1" and "-2" pass through, and everything else, including "-4", becomes
    /// "-3". Completion clears the pending flag.
    /// </summary>
    public string SetPhoneNoResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";
        string res = "-1";
        if (IsSetPhoneNoBeg)
        {
            if (IsSetPhoneNo)
            {
                if (setPhoneNoResult == "1")
                {
                    res = "1";
                }
                else if (setPhoneNoResult == "-2")
                {
                    res = "-2";
                }
                else
                {
                    res = "-3";
                }
                IsSetPhoneNoBeg = false;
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
    public bool IsCheckCodeTaiedSetPhoneNo = false;
    public bool IsCheckCodeTaiedBegSetPhoneNo = false;
    public string CheckCodeTaiedResultSetPhoneNo = "-1";
    /// <summary>
    /// Not guarded by a pending flag, so each call starts another coroutine against the same result
    /// fields.
    /// </summary>
    public void SetPhoneNoCheckCodeTaied(string _CodeTaied)
    {
        func = GetComponent<ObvolixFunc>();
        StartCoroutine(_SetPhoneNoCheckCodeTaied(_CodeTaied));
    }
    IEnumerator _SetPhoneNoCheckCodeTaied(string _CodeTaied)
    {
        func = GetComponent<ObvolixFunc>();
        IsCheckCodeTaiedBegSetPhoneNo = true;
        IsCheckCodeTaiedSetPhoneNo = false;
        func.CodeTaied = func.readFile(func.FolderPathDt, "act15.arp");
        int enteredCode = -1;
        // On failure TryParse sets enteredCode to 0, so non-numeric, zero or negative input ends
        // as "-4".
        int.TryParse(_CodeTaied, out enteredCode);
        
        if (enteredCode > 0)
        {
            // The comparison is numeric, so "01234" matches a stored "1234". If act15.arp does not
            // hold an integer, int.Parse throws, the coroutine stops without setting the done
            // flag, and polling keeps returning "2".
            if (int.Parse(_CodeTaied) == int.Parse(func.CodeTaied))
            {
                CheckCodeTaiedResultSetPhoneNo = "2";
                WWWForm frm = new WWWForm();
                func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
                func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
                string phoneno = func.readFile(func.FolderPathDt, "ppnt15.arp");
                string imei = SystemInfo.deviceUniqueIdentifier;
                string BRAND = SystemInfo.deviceName;
                string MODEL = SystemInfo.deviceModel;
                // Here the hash covers only the device identifier, name and model.
                string md = func.md5(imei + BRAND + MODEL);
                frm.AddField("phoneno", phoneno);
                frm.AddField("playerId", func.playerId);
                frm.AddField("apikey", func.apiKey);
                frm.AddField("imei", imei);
                frm.AddField("BRAND", BRAND);
                frm.AddField("MODEL", MODEL);
                frm.AddField("md", md);
                frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
                using var www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/SetPhoneNoUser.php?t=" + DateTime.Now.Ticks.ToString(), frm);
                www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
                www.SetRequestHeader("Pragma", "no-cache");
                www.useHttpContinue = false;
                yield return www.SendWebRequest();
                if (func.isDebug)
                {
                    Debug.Log("SetPhoneNoUser.php: " + www.downloadHandler.text);
                }
                // The player id is reset to "none" once the reply arrives, whatever the outcome;
                // it is read from pid15.arp again on the next request.
                func.playerId = "none";
                if (www.error == null)
                {
                    if (www.downloadHandler.text.Trim() != "")
                    {
                        string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                        if (func.isDebug)
                        {
                            Debug.Log("SetPhoneNoUser.php:res " + res);
                        }
                        res = res.Substring(0, res.LastIndexOf("}") + 1);
                        if (res.Contains("pid"))
                        {

                            var N = ObvoLix.ObvoLixJSON.Parse(res);
                            func.playerPhoneNo = N["plphone"].Value;
                            func.CodeTaied = N["cTaied"].Value;
                            // Same rule as SetPhoneNo: non-numeric counts as -3, -2 gives "-2", -3
                            // or -4 gives "-3", and any other number counts as success.
                            int ct = int.TryParse(func.CodeTaied, out int code) ? code : -3;
                            if (ct == -2)
                            {
                                CheckCodeTaiedResultSetPhoneNo = "-2";
                            }
                            else if (ct == -3)
                            {
                                CheckCodeTaiedResultSetPhoneNo = "-3";
                            }
                            else if (ct == -4)
                            {
                                CheckCodeTaiedResultSetPhoneNo = "-3";
                            }
                            else
                            {
                                CheckCodeTaiedResultSetPhoneNo = "1";
                                // Saves the phone number confirmed by the server, not the one
                                // sent.
                                func.writeFile(func.FolderPathDt, "ph15.arp", func.playerPhoneNo);
                            }

                        }
                        else
                        {
                            CheckCodeTaiedResultSetPhoneNo = "-4";
                        }
                    }
                    else
                    {
                        CheckCodeTaiedResultSetPhoneNo = "-4";
                    }
                }
                else
                {
                    CheckCodeTaiedResultSetPhoneNo = "-4";
                }
                IsCheckCodeTaiedSetPhoneNo = true;
            }
            else
            {
                CheckCodeTaiedResultSetPhoneNo = "-4";
                IsCheckCodeTaiedSetPhoneNo = true;
            }
        }
        else
        {
            CheckCodeTaiedResultSetPhoneNo = "-4";
            IsCheckCodeTaiedSetPhoneNo = true;
        }

        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Passes the stored outcome through, and completion clears the pending flag so the next poll
    /// returns "none".
    /// </summary>
    public string SetPhoneNoCheckCodeTaiedResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (!func.CanUse)
            return "-1";
        string res = "-1";
        if (IsCheckCodeTaiedBegSetPhoneNo)
        {
            if (IsCheckCodeTaiedSetPhoneNo)
            {
                if (CheckCodeTaiedResultSetPhoneNo == "-2")
                {
                    res = "-2";
                }
                else if (CheckCodeTaiedResultSetPhoneNo == "-3")
                {
                    res = "-3";
                }
                else if (CheckCodeTaiedResultSetPhoneNo == "-4")
                {
                    res = "-4";
                }
                else if (CheckCodeTaiedResultSetPhoneNo == "1")
                {
                    res = "1";
                }

                IsCheckCodeTaiedBegSetPhoneNo = false;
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
