/*
 * Asks the server for the current app version and download link and reports the outcome through
 * polling. CheckAppUpdate starts _ForceUpdate only when no check is pending. The coroutine posts
 * the api key read from "dt", decrypts and parses the reply into ForceUpdateVersion and
 * ForceUpdateLink, sets ForceUpdateRes and then marks completion. ForceUpdateResult reports the
 * code and clears the pending flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System;
using CryptoHelperClSln;
using ObvoLix;

public class ForceUpdateCl : MonoBehaviour
{
    ObvolixFunc func;

    private bool IsForceUpdate = false;
    private bool IsForceUpdateBeg = false;

    public string ForceUpdateRes = "-1";
    public string ForceUpdateVersion = "";
    public string ForceUpdateLink = "";

    public void CheckAppUpdate()
    {
        func = GetComponent<ObvolixFunc>();

        // IsForceUpdateBeg stays true until a poll reads a finished result, so calls before then
        // are ignored and no second request starts.
        if (IsForceUpdateBeg == false)
        {
            IsForceUpdate = false;
            IsForceUpdateBeg = true;
            StartCoroutine(_ForceUpdate());
        }
    }

    IEnumerator _ForceUpdate()
    {
        func = GetComponent<ObvolixFunc>();

        IsForceUpdateBeg = true;
        // "2" marks the request as in flight until one of the branches below replaces it.
        ForceUpdateRes = "2";
        WWWForm frm = new WWWForm();
        func.apiKey = func.readFile("dt", Application.companyName + Application.productName + ".arp");
        string md = func.md5("dtforceupdate**");
        frm.AddField("apikey", func.apiKey);
        frm.AddField("md", md);
        frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
        using UnityWebRequest www = UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/"+ func.WebVersion + "/forceUpdate.php?t=" + DateTime.Now.Ticks.ToString(), frm);
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();

        if (func.isDebug)
        {
            Debug.Log("forceUpdate.php:" + www.downloadHandler.text);
        }

        if (www.downloadHandler.text.Trim() != "")
        {
            string res = CryptoHelper.Decrypt(www.downloadHandler.text);
            if (func.isDebug)
            {
                Debug.Log("forceUpdate.php: res " + res);
            }
            // Keeps the text up to the last closing brace; with no brace the result is empty,
            // fails the "version" check and gives "-2".
            res = res.Substring(0, res.LastIndexOf("}") + 1);
            if (res.Contains("version"))
            {
                ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                ForceUpdateVersion = N["version"].Value;
                ForceUpdateLink = N["link"].Value;
                // A version of "-1" is reported as "-2", and any other value as "1".
                if (ForceUpdateVersion.Trim().CompareTo("-1") == 0)
                {
                    ForceUpdateRes = "-2";
                }
                else {
                    ForceUpdateRes = "1";
                }
            }
            else
            {
                ForceUpdateRes = "-2";
            }
        }
        else
        {
            ForceUpdateRes = "-2";
        }

        // Set only after ForceUpdateRes holds its final value, so a poll never sees a
        // half-finished result.
        IsForceUpdate = true;
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// "-1" when func.CanUse is false, "none" when no check is pending, "2" while waiting,
    /// otherwise "1" or "-2", after which the pending flag is cleared.
    /// </summary>
    public string ForceUpdateResult()
    {
        func = GetComponent<ObvolixFunc>();
        if (func.CanUse == false)
        {
            return "-1";
        }
        else
        {
            string res = "-1";
            if (IsForceUpdateBeg == true)
            {
                if (IsForceUpdate == true)
                {
                    if (this.ForceUpdateRes == "1")
                    {
                        res = "1";
                    }
                    else if (this.ForceUpdateRes == "-2")
                    {
                        res = "-2";
                    }
                    IsForceUpdateBeg = false;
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
    /// These getters return what the last parsed reply held, or empty strings if no reply had a
    /// "version" field.
    /// </summary>
    public string GetServerLastVersion()
    {
        return ForceUpdateVersion;
    }

    public string GetDownloadLink()
    {
        return ForceUpdateLink;
    }
}
