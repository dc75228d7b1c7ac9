/*
 * Asks the server to resend a code for the stored player, accepting at most one request per 60
 * seconds counted from func.startTimeCodeTaied, and reports the outcome through polling.
 * ResendCodeTaied either rejects the call at once or starts _ResendCodeTaied. That coroutine reads
 * the player id, api key, phone and email from files in func.FolderPathDt, posts them, decrypts
 * the reply and stores the parsed value in func.CodeTaied and in a file. Two flags form a
 * handshake with ResendCodeTaiedResult: the "Beg" flag marks that a request was made, the other
 * marks that CodeTaieResult is final.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System;
using CryptoHelperClSln;
using ObvoLix;

public class CodeTaiedCl : MonoBehaviour
{
    ObvolixFunc func;
    /// <summary>
    /// Set once CodeTaieResult is final; while the begun flag is true and this one is false,
    /// polling reports "2".
    /// </summary>
    private bool IsGetCodeTaied = false;
    /// <summary>
    /// Cleared only by ResendCodeTaiedResult after it hands the outcome back, so the poll after
    /// that returns "none".
    /// </summary>
    private bool IsGetCodeTaiedBeg = false;
    public string CodeTaieResult = "-1";
    public float Delay;

    public void ResendCodeTaied()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanSendCodeTaied)
        {
            // Seconds since the last accepted request: a start at 100.0 and a call at 161.5 give
            // 61.5, which passes the check below.
            Delay = Time.time - func.startTimeCodeTaied;
            if (Delay > 60)
            {
                func.startTimeCodeTaied = Time.time;
                IsGetCodeTaiedBeg = true;
                IsGetCodeTaied = false;
                StartCoroutine(_ResendCodeTaied());
            }
            else
            {
                // A rejection marks the outcome ready at once, so the next poll returns "-4"
                // without any network call.
                CodeTaieResult = "-4";
                IsGetCodeTaiedBeg = true;
                IsGetCodeTaied = true;
            }
        }
        else {
            CodeTaieResult = "-3";
            IsGetCodeTaiedBeg = true;
            IsGetCodeTaied = true;
        }
    }

    /// <summary>
    /// Whole seconds left before a resend is accepted, truncated and floored at zero: 45.3 s
    /// elapsed gives (int)14.7 = 14, and 75 s elapsed gives -15, returned as 0.
    /// </summary>
    public int GetTimeForResendCodeTaied()
    {
        func = GetComponent<ObvolixFunc>();
        Delay = Time.time - func.startTimeCodeTaied;
        int CondeTaiedTime = (int)(60 - Delay);
        if (CondeTaiedTime < 0)
        {
            CondeTaiedTime = 0;
        }
        return CondeTaiedTime;
    }

    IEnumerator _ResendCodeTaied()
    {
        func = GetComponent<ObvolixFunc>();
        func.playerId = func.readFile(func.FolderPathDt, "pid15.arp");
        func.apiKey = func.readFile(func.FolderPathDt, Application.companyName + Application.productName + ".arp");
        string phone = func.readFile(func.FolderPathDt, "ppnt15.arp");
        string email = func.readFile(func.FolderPathDt, "ppnte15.arp");
        string md = CryptoHelperClSln.CryptoHelper.Encrypt("resendsms" + func.playerId.Trim());
        WWWForm frm = new WWWForm();
        frm.AddField("playerId", func.playerId);
        frm.AddField("apikey", func.apiKey);
        frm.AddField("phone", phone);
        frm.AddField("email", email);
        if (func.withMail || func.withMailReg)
        {
            frm.AddField("withMail", "1");
        }
        else
        {
            frm.AddField("withMail", "0");
        }
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());

        string LastServer = func.readFile(func.FolderPathDt, "lstserv15.arp");
        // A non-empty func.ServerName is saved to lstserv15.arp when it differs from the stored
        // one. An empty one falls back to the stored server, so the request goes to the last known
        // host.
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

        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/" + func.WebVersion + "/getCodeTaied.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        if (func.isDebug)
        {
            Debug.Log("getCodeTaied.php:" + www.downloadHandler.text);
        }

        if (www.error == null)
        {
            if (www.downloadHandler.text.Trim() != "")
            {
                string Data = CryptoHelper.Decrypt(www.downloadHandler.text.Trim());
                if (func.isDebug)
                {
                    Debug.Log("getCodeTaied.php: Data " + Data);
                }
                // A reply of "none" ends as "-3", as do a transport error and an empty body below.
                if (Data.CompareTo("none") == 0)
                {
                    CodeTaieResult = "-3";
                    IsGetCodeTaied = true;
                }
                else
                {
                    // Drops anything after the last closing brace; with no brace LastIndexOf gives
                    // -1, the text becomes empty and the Contains check sends it to "-3".
                    Data = Data.Substring(0, Data.LastIndexOf("}") + 1);
                    func.playerId = "none";
                    if (Data.Contains("cTaied"))
                    {
                        ObvoLixJSONNode N = ObvoLixJSON.Parse(Data);
                        func.CodeTaied = N["cTaied"].Value;
                        func.writeFile("dt", "act15.arp", func.CodeTaied);
                        // "123456" parses and gives "1", "-4" keeps "-4", and non-numeric text
                        // gives "-2"; the raw value has already been written either way.
                        var ct = int.TryParse(func.CodeTaied, out int code) ? code : -2;
                        if (ct == -2)
                        {
                            CodeTaieResult = "-2";
                        }
                        else if (ct == -4)
                        {
                            CodeTaieResult = "-4";
                        }
                        else {
                            CodeTaieResult = "1";
                        }
                        IsGetCodeTaied = true;
                    }
                    else
                    {
                        CodeTaieResult = "-3";
                        IsGetCodeTaied = true;
                    }
                }
            }
            else
            {
                CodeTaieResult = "-3";
                IsGetCodeTaied = true;
            }
        }
        else
        {
            CodeTaieResult = "-3";
            IsGetCodeTaied = true;
        }
    }

    /// <summary>
    /// "-1" when func.CanUse is false, "none" with no pending request, "2" while waiting, otherwise
    /// the stored code, returned only once.
    /// </summary>
    public string ResendCodeTaiedResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanUse == false)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsGetCodeTaiedBeg == true)
            {
                if (IsGetCodeTaied == true)
                {
                    if (this.CodeTaieResult == "-2")
                    {
                        res = "-2";
                    }
                    else if (this.CodeTaieResult == "-3")
                    {
                        res = "-3";
                    }
                    else if (this.CodeTaieResult == "-4")
                    {
                        res = "-4";
                    }
                    else if (this.CodeTaieResult == "1")
                    {
                        res = "1";
                    }
                    // Consumes the result, so polls return "none" until ResendCodeTaied is called
                    // again.
                    IsGetCodeTaiedBeg = false;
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
