/*
 * Central component of the client. Public fields hold player identity, the server host and mode
 * flags, which LoginCl and the other feature components read and write. Data is stored on disk as
 * encrypted files under LocalApplicationData/obvolix, and most public calls are forwarded to
 * feature components added on demand. Initialize must run first: it enables the result methods,
 * creates the folders, starts the server and country lookups, and loads the saved profile.
 * Asynchronous work follows one pattern: a start method sets a begun flag and launches a coroutine
 * that fills a pending value, and a matching result method is polled until it returns a final code
 * once.
 */
using UnityEngine;
using System.Collections;
using CryptoHelperClSln;
using System.IO;
using ObvoLix;
using UnityEngine.Networking;

public class ObvolixFunc : MonoBehaviour
{
    /// <summary>
    /// When true, coroutines log the raw and decrypted server replies.
    /// </summary>
    public bool isDebug = false;
    /// <summary>
    /// Host used in every versioned URL. GetServer's reply replaces it and it is kept in
    /// lstserv15.arp; when it is blank, each request fills it from that file first.
    /// </summary>
    public string ServerName = "www.gamedata.example";

    /// <summary>
    /// Profile cache, filled from the dt files by writeIdFile and the getters and overwritten by
    /// login replies. writeIdFile sets playerId, playerName, playerEmail and playerPhoneNo to "-1"
    /// when their file is empty.
    /// </summary>
    public string playerId = "";
    public string playerName = "";
    public string playerUserName = "";
    public string codeMoaref = "";
    public string playerEmail = "";
    public string playerPhoneNo = "";
    private string oriantation = "";
    /// <summary>
    /// Set by Initialize and written to the file named after the app's company and product names;
    /// LoginCl and _CheckMultiUser read it back from there.
    /// </summary>
    public string apiKey = "";
    private bool canSkipAdvs = false;

    /// <summary>
    /// Root folder name under LocalApplicationData. It is empty until CreateFolders sets it, and
    /// readFile and writeFile build every path from it.
    /// </summary>
    private string FolderPath = "";
    /// <summary>
    /// Subfolder names; CreateFolders and ClearCatch reset them to these values, overwriting
    /// anything set on the component.
    /// </summary>
    public string FolderPathCh = "ch";
    public string FolderPathDt = "dt";
    public string FolderPathMe = "";
    private string FolderPathLog = "";
    /// <summary>
    /// False until Initialize runs. While it is false, the result methods here and in LoginCl
    /// return "-1".
    /// </summary>
    public bool CanUse = false;
    //RegisterClass
    public bool CanSendCodeTaied = false;
    public float startTimeCodeTaied = -1;

    /// <summary>
    /// Code value from the last server reply; LoginCl writes it and saves it to act15.arp or
    /// ac15.arp.
    /// </summary>
    public string CodeTaied;
    /// <summary>
    /// References to the feature components, filled by the wrappers below when they first add a
    /// component.
    /// </summary>
    public ChangePasswordCl changePassword;
    public ChangeNickNameCl changeNickName;
    public RegisterCl register;
    public SyncCl sync;
    public LeaderBoardCl LeaderBoard;
    public CodeTaiedCl codeTaied;
    //LoginClass
    public LoginCl login;
    public LeagueCl league;
    public CodeMoarefCl codeMoarefcl;
    public ForgetPassCl forgetPass;
    public ChangeUsernameCl changeUsername;
    public SetPhonenoCl setPhoneNo;
    public LogOutCl logOut;
    public ForceUpdateCl forceUpdate;
    public RegisterCodeCl RegisterCode;
    /// <summary>
    /// Version segment placed in every server URL path, between ObvoLix/ and the script name.
    /// </summary>
    public string WebVersion = "v1.6.1";


    /// <summary>
    /// Sent as lang with mail requests; LoginCl sets it to "fa" or "en".
    /// </summary>
    public string mailLang = "fa";
    public bool withPassReg = false;
    public bool withMailReg = false;
    /// <summary>
    /// Current login mode, set by each LoginCl entry point; LoginCheckCodeTaied reads withMail to
    /// choose the saved phone or the saved mail.
    /// </summary>
    public bool withPass = false;
    public bool withMail = false;
    public void DebugMode(bool isOn)
    {
        isDebug = isOn;
    }

    //IsGetDate
    public string curDate = "-1";
    /// <summary>
    /// IsGetDateBeg means a date request was started and not yet reported, and IsGetDate means
    /// curDate holds the reply. The time fields below work the same way.
    /// </summary>
    public bool IsGetDateBeg = false;
    public bool IsGetDate = false;
    //IsGetTime
    public string curTime = "-1";
    public bool IsGetTimeBeg = false;
    public bool IsGetTime = false;

    /// <summary>
    /// Last state from _CheckMultiUser: "2" while a request runs, "1" or "3" from the reply, and
    /// "4" when the reply or the request fails; "-1" before the first run.
    /// </summary>
    public string ConcurentUser = "-1";


    /// <summary>
    /// Order matters: CreateFolders runs before any file access. Each coroutine runs at once up to
    /// its first yield, so GetCountry has already read cst.arp. GetServer's host only arrives
    /// later, so writeIdFile works with the host known at this moment.
    /// </summary>
    public void Initialize(string ApiKey, string ori, bool CanSkipAds)
    {
        CanUse = true;

        apiKey = ApiKey;
        oriantation = ori;
        canSkipAdvs = CanSkipAds;

        CreateFolders();
        StartCoroutine(GetServer());
        StartCoroutine(GetCountry());
        writeIdFile();
    }

    //ObvolixFunctions
    ///Change Password
    public void ChangePassword(string oldPass, string newPass)
    {
        // Every wrapper below follows this pattern. If no such component exists on this
        // GameObject, it adds one and keeps the reference, then forwards the call. Each feature
        // component is thus created on first use, and its start and result methods share one
        // instance.
        if (GetComponent<ChangePasswordCl>() == null)
        {
            gameObject.AddComponent<ChangePasswordCl>();
            changePassword = GetComponent<ChangePasswordCl>();
        }
        changePassword.ChangePassword(oldPass, newPass);
    }
    public string ChangePasswordResult()
    {
        if (GetComponent<ChangePasswordCl>() == null)
        {
            gameObject.AddComponent<ChangePasswordCl>();
            changePassword = GetComponent<ChangePasswordCl>();
        }
        return changePassword.ChangePasswordResult();
    }
    ///Change NickName
    public void ChangeNickName(string newNickName)
    {
        if (GetComponent<ChangeNickNameCl>() == null)
        {
            gameObject.AddComponent<ChangeNickNameCl>();
            changeNickName = GetComponent<ChangeNickNameCl>();
        }
        changeNickName.ChangeNickName(newNickName);
    }
    public string ChangeNickNameResult()
    {
        if (GetComponent<ChangeNickNameCl>() == null)
        {
            gameObject.AddComponent<ChangeNickNameCl>();
            changeNickName = GetComponent<ChangeNickNameCl>();
        }
        return changeNickName.ChangeNickNameResult();
    }
    ///Registery
    public void RegisterPlayer(string userName, string pass, string answer)
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        register.RegisterPlayer(userName, pass, answer);
    }
    public void RegisterPlayer(string PhoneNo)
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        register.RegisterPlayer(PhoneNo);
    }
    public void RegisterPlayerWithMail(string email, bool IsPersian)
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        register.RegisterPlayerWithMail(email, IsPersian);
    }
    public void RegisterCheckCodeTaied(string CodeTaied)
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        register.RegisterCheckCodeTaied(CodeTaied);
    }
    public string RegisterCheckCodeTaiedResult()
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        return register.RegisterCheckCodeTaiedResult();
    }
    public string getSecurityQuestion()
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        return register.getSecurityQuestion();
    }

    public string RegisterResult()
    {
        if (GetComponent<RegisterCl>() == null)
        {
            gameObject.AddComponent<RegisterCl>();
            register = GetComponent<RegisterCl>();
        }
        return register.RegisterResult();
    }
    ///LoginCheck
    public bool IsLogined()
    {
        // Reads the literal "dt" folder, the same name CreateFolders gives FolderPathDt.
        string userName = readFile("dt", "un15.arp");
        Debug.Log ("userName: " + userName);
        // A stored username that is not empty and not "none" counts as logged in. A name
        // containing "player_" also needs a phone or an email on file.
        if (userName.Trim () != "none" && userName.Trim() != "") {
			if (userName.Trim ().Contains ("player_")) {
				playerPhoneNo = readFile (FolderPathDt, "ph15.arp");
				playerEmail = readFile (FolderPathDt, "em15.arp");
				Debug.Log ("playerPhoneNo: " + playerPhoneNo);
				Debug.Log ("playerEmail: " + playerEmail);
                bool noMail = true;
                bool noPhone = true;
                if (playerPhoneNo == "" || playerPhoneNo.Contains("none") || playerPhoneNo.Contains("-1"))
                { //no phone
                    noPhone = false;
                }
                if (playerEmail == "" || playerEmail.Contains("none") || !playerEmail.Contains("@"))
                { //no mail
                    noMail = false;
                }
                if (!noMail && !noPhone)
                {
                    return false;
                }
	    }
			// Any other stored username counts as logged in with no further check.
			return true;
		} else {
			// With no stored username, the same phone and email test runs.
			playerPhoneNo = readFile (FolderPathDt, "ph15.arp");
			playerEmail = readFile (FolderPathDt, "em15.arp");
			Debug.Log ("playerPhoneNo: " + playerPhoneNo);
			Debug.Log ("playerEmail: " + playerEmail);
            bool noMail = true;
            bool noPhone = true;
            if (playerPhoneNo == "" || playerPhoneNo.Contains("none") || playerPhoneNo.Contains("-1"))
            { //no phone
                noPhone = false;
            }
            if (playerEmail == "" || playerEmail.Contains("none") || !playerEmail.Contains("@"))
            { //no mail
                noMail = false;
            }
            if (!noMail && !noPhone)
            {
                return false;
            }
            // With a phone or email on file, this starts a username fetch from the server, yet
            // this call still returns false, so callers must ask again later.
            GetUserName();
			return false;
		}
    }

    /// <summary>
    /// Loads the saved profile into the fields and, when no player id is on file and a host is
    /// known, starts RegisterCl.RegUserAtStart.
    /// </summary>
    public void writeIdFile()
    {
        // Called here as well, so the method works when run on its own and not only from
        // Initialize.
        CreateFolders();
        bool genNew = false;
        string curServer = readFile(FolderPathDt, "lstserv15.arp");
        // If ServerName is set and differs from lstserv15.arp, the file is updated; if ServerName
        // is empty, it takes the saved host. The same block runs before most requests in this
        // class and in LoginCl.
        if (ServerName.CompareTo("") != 0)
        {
            if (ServerName.CompareTo(curServer) != 0)
            {
                writeFile(FolderPathDt, "lstserv15.arp", ServerName);
            }
        }
        else
        {
            if (curServer.CompareTo("") != 0)
            {
                ServerName = curServer;
            }
        }
        // Stores the api key under a name built from the app's company and product names; later
        // requests read it back from this file rather than from the field.
        writeFile(FolderPathDt, Application.companyName + Application.productName + ".arp", apiKey);
        playerId = readFile(FolderPathDt, "pid15.arp");
        // An empty id and "-1" both mean no id yet, and genNew then triggers the start-up
        // registration below.
        if (playerId.CompareTo("") == 0 || playerId.CompareTo("-1") == 0)
        {
            playerId = "-1";
            genNew = true;
        }
        playerName = readFile(FolderPathDt, "nm15.arp");
        if (playerName.CompareTo("") == 0 || playerName.CompareTo("-1") == 0)
        {
            playerName = "-1";
        }
        playerEmail = readFile(FolderPathDt, "em15.arp");
        if (playerEmail.CompareTo("") == 0 || playerEmail.CompareTo("-1") == 0)
        {
            playerEmail = "-1";
        }
        playerPhoneNo = readFile(FolderPathDt, "ph15.arp");
        if (playerPhoneNo.CompareTo("") == 0 || playerPhoneNo.CompareTo("-1") == 0)
        {
            playerPhoneNo = "-1";
        }
        string pUserName = readFile(FolderPathDt, "ac15.arp");
        if (pUserName.CompareTo("") == 0 || pUserName.CompareTo("-1") == 0)
        {
            pUserName = "-1";
        }
        string pMd5 = readFile(FolderPathDt, "md15.arp");
        if (pMd5.CompareTo("") == 0 || pMd5.CompareTo("-1") == 0)
        {
            pMd5 = "-1";
        }

        // Second reconciliation, with the same rules as the first.
        curServer = readFile(FolderPathDt, "lstserv15.arp");
        if (ServerName.CompareTo("") != 0)
        {
            if (ServerName.CompareTo(curServer) != 0)
            {
                writeFile(FolderPathDt, "lstserv15.arp", ServerName);
            }
        }
        else
        {
            if (curServer.CompareTo("") != 0)
            {
                ServerName = curServer;
            }
        }

        // Registration needs a host, so it is skipped when neither ServerName nor lstserv15.arp
        // supplies one.
        if (genNew && ServerName!="")
        {
            if (GetComponent<RegisterCl>() == null)
            {
                gameObject.AddComponent<RegisterCl>();
                register = GetComponent<RegisterCl>();
            }
            register.RegUserAtStart();
        }
    }
    /// <summary>
    /// Asks a fixed directory host which game server to use. The reply is read as plain JSON,
    /// without decryption.
    /// </summary>
    public IEnumerator GetServer()
    {

        using UnityWebRequest www = UnityWebRequest.Post("http://www.gamedirectory.example/GamesData/ObvoLix/getServer.php?ttnc=" + System.DateTime.Now.Ticks.ToString(), "");
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (isDebug)
        {
            Debug.Log("getServer.php:" + www.downloadHandler.text);
        }
        // Only a reply containing "Server" is parsed; it then replaces ServerName and
        // lstserv15.arp. Any other reply keeps the current host.
        if (www.downloadHandler.text.Contains("Server"))
        {
            ObvoLixJSONNode N = ObvoLixJSON.Parse(www.downloadHandler.text);
            ServerName = N["Server"].Value;
            writeFile(FolderPathDt, "lstserv15.arp", ServerName);
        }
    }
    //Get Information of Player Country
    public IEnumerator GetCountry()
    {
        // Skips the lookup when cst.arp already holds a value that does not contain "none".
        string savedCountry = readFile("", "cst.arp");
        if (savedCountry.CompareTo("") == 0 || savedCountry.Contains("none"))
        {
            using UnityWebRequest www = UnityWebRequest.Get("http://ip-api.com/json");
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (isDebug)
            {
                Debug.Log("ip-api.com:" + www.downloadHandler.text);
            }

            string Country = "";
            string City = "";
            string CountryCode = "";
            if (www.downloadHandler.text.Contains("country"))
            {
                
                ObvoLixJSONNode N = ObvoLixJSON.Parse(www.downloadHandler.text);
                Country = N["country"].Value;
                City = N["city"].Value;
                CountryCode = N["countryCode"].Value;
                if (Country.CompareTo("") != 0)
                {
                    // Saved as country:code:city. Because the folder is FolderPath ("obvolix"),
                    // writeFile places the file straight in the root folder, which is where
                    // readFile("", ...) looks.
                    writeFile(FolderPath, "cst.arp", Country + ":" + CountryCode + ":" + City);
                }
            }
        }
        
    }
    /// <summary>
    /// Returns CryptoHelper.Encrypt of the input; the login flows and GetDeviceUniqueId use it to
    /// build their md values.
    /// </summary>
    public string md5(string input)
    {
        return CryptoHelper.Encrypt(input);
    }
    public string GetDeviceUniqueId()
    {
        // Joins five SystemInfo values in this order and passes the result through md5.
        string value = SystemInfo.deviceUniqueIdentifier + SystemInfo.deviceName + SystemInfo.deviceModel + SystemInfo.graphicsDeviceID + SystemInfo.deviceType;
        return md5(value);
    }
    /// <summary>
    /// Sets the folder name fields and creates obvolix with its ch, dt, companyName+productName and
    /// log subfolders under LocalApplicationData. Existing folders are left as they are, so calling
    /// this again changes nothing on disk.
    /// </summary>
    public void CreateFolders()
    {
        FolderPath = "obvolix";
        FolderPathCh = "ch";
        FolderPathDt = "dt";
        FolderPathLog = "log";
        FolderPathMe = Application.companyName + Application.productName;

        DirectoryInfo dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath);
        if (!dir.Exists)
        {
            dir.Create();
        }
        dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderPathCh);
        if (!dir.Exists)
        {
            dir.Create();
        }
        dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderPathDt);
        if (!dir.Exists)
        {
            dir.Create();
        }
        dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderPathMe);
        if (!dir.Exists)
        {
            dir.Create();
        }
        dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderPathLog);
        if (!dir.Exists)
        {
            dir.Create();
        }
    }
    /// <summary>
    /// Returns "" for a missing file and for a file whose decrypted content is "0"; otherwise it
    /// returns the decrypted text. Callers therefore test for "" rather than for a special marker.
    /// </summary>
    public string readFile(string FolderName, string FileName)
    {
        string rt = "";
        // Path is LocalApplicationData/FolderPath/FolderName/FileName; with an empty FolderName
        // the file sits directly in the root folder.
        if (!File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderName + "/" + FileName))
        {
            rt = "";
        }
        else
        { 
            string val = File.ReadAllText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderName + "/" + FileName);
            string dval = CryptoHelper.Decrypt(val);
            if (dval.CompareTo("0") != 0)
            {
                rt = dval;
            }
            else
            {
                rt = "";
            }
        }
        return rt;
    }
    /// <summary>
    /// Encrypts the content and overwrites the whole file. The target folder must already exist,
    /// which CreateFolders ensures for the standard subfolders.
    /// </summary>
    public void writeFile(string FolderName, string FileName, string Content)
    {
        string encryptedContent = CryptoHelper.Encrypt(Content);
        // A FolderName of "obvolix" means the root folder itself; GetCountry uses this for
        // cst.arp.
        if (FolderName == "obvolix")
        {
            File.WriteAllText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderName + "/" + FileName, encryptedContent);

        }
        else
        {
            File.WriteAllText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath + "/" + FolderName + "/" + FileName, encryptedContent);

        }
    }

    public void ClearCatch()
    {
        // Resets the folder fields so the path is right even if CreateFolders never ran. The whole
        // obvolix tree and all PlayerPrefs are then deleted, and CreateFolders must run again
        // before writeFile can write into those folders.
        FolderPath = "obvolix";
        FolderPathCh = "ch";
        FolderPathDt = "dt";
        FolderPathLog = "log";
        FolderPathMe = Application.companyName + Application.productName;
        Debug.Log(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
        DirectoryInfo dir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/" + FolderPath);
        if (dir.Exists)
        {
            dir.Delete(true);
        }
        PlayerPrefs.DeleteAll();
    }


    ///Custome Data
    public void SetData(string DataName, string Value, ElteTia.SyncType syncType)
    {
        // Both the name and the value are encrypted before they go into PlayerPrefs, so GetData
        // encrypts the name the same way to find the key.
        string pName = CryptoHelper.Encrypt(DataName);
        string pVal = CryptoHelper.Encrypt(Value);
        if (syncType == ElteTia.SyncType.Sync)
        {
            // For synced data, the list of names is kept in dtN1515.arp as ":nameh" entries, and
            // appending ":" before searching gives an exact-name test. For example, the list
            // ":scoreh" becomes ":scoreh:" and contains ":scoreh:", so "score" is not added again.
            // A search for "sco" looks for ":scoh:", finds nothing, and the name is added.
            string dtsFile = readFile(FolderPathMe, "dtN1515.arp");
            if (dtsFile == "none" || dtsFile.Trim() == "")
            {
                dtsFile = "";
            }
            if (!(dtsFile + ":").Contains(":" + DataName + "h:"))
            {
                dtsFile = dtsFile + ":" + DataName + "h";
                writeFile(FolderPathMe, "dtN1515.arp", dtsFile);
            }
        }
        // Save writes PlayerPrefs to disk at once instead of waiting for the application to quit.
        PlayerPrefs.SetString(pName, pVal);
        PlayerPrefs.Save();
    }
    public string GetData(string DataName)
    {
        // Returns "none" when the key is missing. A stored "none" is returned as it is; any other
        // value is decrypted.
        string rt = "none";
        string pName = CryptoHelper.Encrypt(DataName);
        if (!PlayerPrefs.HasKey(pName))
        {
            return "none";
        }
        rt = PlayerPrefs.GetString(pName);
        if (rt != "none")
        {
            rt = CryptoHelper.Decrypt(rt);
        }
        return rt;
    }

    private void SyncData()
    {
        if (GetComponent<SyncCl>() == null)
        {
            gameObject.AddComponent<SyncCl>();
            sync = GetComponent<SyncCl>();
        }
        sync.SyncData();
    }
    public string SyncResult()
    {
        // Sync results come from the same SyncCl that SyncNow and UpdateDataFromServer use.
        if (GetComponent<SyncCl>() == null)
        {
            gameObject.AddComponent<SyncCl>();
            sync = GetComponent<SyncCl>();
        }
        return sync.SyncResult();
    }
    public void SyncNow()
    {
        if (GetComponent<SyncCl>() == null)
        {
            gameObject.AddComponent<SyncCl>();
            sync = GetComponent<SyncCl>();
        }
        sync.SyncNow();
    }
    ///Leader Board
    public string LeaderResult()
    {
        // Leaderboard calls all share one LeaderBoardCl, so each result method reads the state
        // left by the matching Get call.
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }
        return LeaderBoard.LeaderResult();
    }
    
    public string GetLeaderResult()
    {
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }
        return LeaderBoard.GetLeaderResult();
    }
    public void GetLeaderBoard(string PeriodTime, int pageNo, string[] DataName)
    {
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }
        LeaderBoard.GetLeaderBoard(PeriodTime, pageNo, DataName);
    }

    public void GetMyLeaderBoard(string PeriodTime, string[] DataName)
    {
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }

        LeaderBoard.GetMyLeaderBoard(PeriodTime, DataName);
    }
    public string MyLeaderResult()
    {
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }
        return LeaderBoard.MyLeaderResult();
    }
    public string GetMyLeaderResult()
    {
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }
        return LeaderBoard.GetMyLeaderResult();
    }
    ///GetLeaderPageCount
    public int GetLeaderPageCount()
    {
        // Forwards LeaderBoardCl's page count unchanged.
        if (GetComponent<LeaderBoardCl>() == null)
        {
            gameObject.AddComponent<LeaderBoardCl>();
            LeaderBoard = GetComponent<LeaderBoardCl>();
        }
        return LeaderBoard.GetLeaderPageCount();
    }

    /// Update Data From server
    public void UpdateDataFromServer()
    {
        if (GetComponent<SyncCl>() == null)
        {
            gameObject.AddComponent<SyncCl>();
            sync = GetComponent<SyncCl>();
        }
        sync.UpdateDataFromServer();
    }
    public string GetLastDataResult()
    {
        if (GetComponent<SyncCl>() == null)
        {
            gameObject.AddComponent<SyncCl>();
            sync = GetComponent<SyncCl>();
        }
        return sync.GetLastDataResult();
    }

    /// Getters
    public string GetPLayerId()
    {
        // The getters reread their file on every call, so they reflect writes made by LoginCl or
        // other components since the last call.
        playerId = readFile(FolderPathDt, "pid15.arp");
        return playerId;
    }
    public string GetUserName()
    {
        // Returns the stored name at once. If it is empty or "none", a server fetch starts and the
        // value returned now stays empty, so the caller must ask again later.
        playerUserName = readFile(FolderPathDt, "un15.arp");
        if (playerUserName == "none" || playerUserName=="")
        {
            StartCoroutine(_GetUserName());
        }
        return (playerUserName);
    }
    IEnumerator _GetUserName()
    {
        // The id comes from pid15.arp rather than from the field.
        playerId = readFile(FolderPathDt, "pid15.arp");
        if (playerId != "none")
        {
            string Last_Server = readFile(FolderPathDt, "lstserv15.arp");
            if (ServerName.CompareTo("") != 0)
            {
                if (ServerName.CompareTo(Last_Server) != 0)
                {
                    writeFile(FolderPathDt, "lstserv15.arp", ServerName);
                }
            }
            else
            {
                if (Last_Server.CompareTo("") != 0)
                {
                    ServerName = Last_Server;
                }
            }
            string adr = "http://" + ServerName + "/GamesData/ObvoLix/" + WebVersion + "/getUserName.php?playerId=" + playerId + "&t=" + System.DateTime.Now.Ticks.ToString();
            // Only spaces are escaped before the GET, each one becoming %20.
            adr = adr.Replace(" ", "%20");
            using UnityWebRequest www = UnityWebRequest.Get(adr);
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (isDebug)
            {
                Debug.Log("getUserName.php:" + www.downloadHandler.text);
            }
            if (www.error == null)
            {
                string res = www.downloadHandler.text;
                // Empty and "-1" replies leave un15.arp untouched.
                if (res != "" && res != "-1")
                {
                    playerUserName = res;
                    writeFile(FolderPathDt, "un15.arp", playerUserName);
                }
            }
            else
            {
                // On a network error only the in-memory name changes and un15.arp stays empty, so
                // the next GetUserName call fetches again.
                playerUserName = "try Later";
            }
        }
    }

    public string GetNickName()
    {
        // Reads nm15.arp, the file login replies fill from plname.
        playerName = readFile(FolderPathDt, "nm15.arp");
        return playerName;
    }
    public string GetPhoneNo()
    {
        playerPhoneNo = readFile(FolderPathDt, "ph15.arp");
        return (playerPhoneNo);
    }

    public void ResendCodeTaied()
    {
        // Code resend calls go to CodeTaiedCl, which shares the send-time fields that LoginCl sets
        // here.
        if (GetComponent<CodeTaiedCl>() == null)
        {
            gameObject.AddComponent<CodeTaiedCl>();
            codeTaied = GetComponent<CodeTaiedCl>();
        }
        codeTaied.ResendCodeTaied();
    }
    public int GetTimeForResendCodeTaied()
    {
        if (GetComponent<CodeTaiedCl>() == null)
        {
            gameObject.AddComponent<CodeTaiedCl>();
            codeTaied = GetComponent<CodeTaiedCl>();
        }
        return codeTaied.GetTimeForResendCodeTaied();
    }
    
    public string ResendCodeTaiedResult()
    {
        if (GetComponent<CodeTaiedCl>() == null)
        {
            gameObject.AddComponent<CodeTaiedCl>();
            codeTaied = GetComponent<CodeTaiedCl>();
        }
        return codeTaied.ResendCodeTaiedResult();
    } 

    ///Login
    public void LoginUser(string phoneno)
    {
        // Login entry points; LoginCl does the work and defines the result codes these wrappers
        // return.
        if (GetComponent<LoginCl>() == null)
        {
            gameObject.AddComponent<LoginCl>();
            login = GetComponent<LoginCl>();
        }
        login.LoginUser(phoneno);
    }
    public void LoginUserWithMail(string email, bool IsPersian)
    {
        if (GetComponent<LoginCl>() == null)
        {
            gameObject.AddComponent<LoginCl>();
            login = GetComponent<LoginCl>();
        }
        login.LoginUserWithMail(email, IsPersian);
    }
    public void LoginCheckCodeTaied(string CodeTaied)
    {
        if (GetComponent<LoginCl>() == null)
        {
            gameObject.AddComponent<LoginCl>();
            login = GetComponent<LoginCl>();
        }
        login.LoginCheckCodeTaied(CodeTaied);
    }
    public string LoginCheckCodeTaiedResult()
    {
        if (GetComponent<LoginCl>() == null)
        {
            gameObject.AddComponent<LoginCl>();
            login = GetComponent<LoginCl>();
        }
        return login.LoginCheckCodeTaiedResult();
    }
    public void LoginUserWithPass(string username, string pass)
    {
        if (GetComponent<LoginCl>() == null)
        {
            gameObject.AddComponent<LoginCl>();
            login = GetComponent<LoginCl>();
        }
        login.LoginUserWithPass(username, pass);
    }
    public string LoginResult()
    {
        if (GetComponent<LoginCl>() == null)
        {
            gameObject.AddComponent<LoginCl>();
            login = GetComponent<LoginCl>();
        }
        return login.LoginResult();
    }

    //////GetDate//////////
    public void GetDate()
    {
        // Flags are reset before the coroutine starts, so a poll in between gives "2" rather than
        // a stale result.
        IsGetDate = false;
        IsGetDateBeg = true;
        StartCoroutine(_GetDate());
    }
    private IEnumerator _GetDate()
    {
        // Pending value until the reply is handled.
        curDate = "2";
        string Last_Server = readFile(FolderPathDt, "lstserv15.arp");
        if (ServerName.CompareTo("") != 0)
        {
            if (ServerName.CompareTo(Last_Server) != 0)
            {
                writeFile(FolderPathDt, "lstserv15.arp", ServerName);
            }
        }
        else
        {
            if (Last_Server.CompareTo("") != 0)
            {
                ServerName = Last_Server;
            }
        }
        using UnityWebRequest www = UnityWebRequest.Post("http://" + ServerName + "/GamesData/ObvoLix/" + WebVersion + "/GetDate.php?t=" + System.DateTime.Now.Ticks.ToString(), "");
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (isDebug)
        {
            Debug.Log("GetDate.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            // Accepts any reply that contains "ok:". Replace removes every occurrence, not only
            // the leading one, and what remains becomes curDate.
            if (www.downloadHandler.text.Contains("ok:"))
            {
                string res = www.downloadHandler.text.Replace("ok:", "");
                curDate = res;
                IsGetDate = true;
            }
            else
            {
                curDate = "-2";
                IsGetDate = true;
            }
        }
        else
        {
            curDate = "-2";
            IsGetDate = true;
        }
    }
    //////GetDateResult//////////
    public string GetDateResult()
    {
        // Returns "-1" before Initialize, "none" when nothing is pending and "2" while waiting;
        // otherwise it returns curDate once. A value longer than 10 characters is reported as
        // "-2": a reply of "ok:" followed by 12 characters gives a 12-character curDate, and so
        // "-2".
        if (!CanUse)
            return "-1";
        string rt = curDate;
        if (IsGetDateBeg)
        {
            if (IsGetDate)
            {
                if (rt == "-2")
                {
                    rt = "-2";
                    IsGetDate = false;
                }
                else if (rt.Length > 10)
                {
                    //error
                    rt = "-2";
                    IsGetDate = false;
                }
                else
                {
                    rt = curDate;
                }
                IsGetDateBeg = false;
            }
            else
            {
                rt = "2";
            }
        }
        else
        {
            return "none";
        }
        return rt;
    }
    //////GetTime//////////
    public void GetTime()
    {
        // Works like GetDate, using curTime, IsGetTimeBeg and IsGetTime and the GetTime.php
        // script.
        IsGetTime = false;
        IsGetTimeBeg = true;
        StartCoroutine(_GetTime());
    }
    private IEnumerator _GetTime()
    {
        curTime = "2";
        string Last_Server = readFile(FolderPathDt, "lstserv15.arp");
        if (ServerName.CompareTo("") != 0)
        {
            if (ServerName.CompareTo(Last_Server) != 0)
            {
                writeFile(FolderPathDt, "lstserv15.arp", ServerName);
            }
        }
        else
        {
            if (Last_Server.CompareTo("") != 0)
            {
                ServerName = Last_Server;
            }
        }
        using UnityWebRequest www = UnityWebRequest.Post("http://" + ServerName + "/GamesData/ObvoLix/" + WebVersion + "/GetTime.php?t=" + System.DateTime.Now.Ticks.ToString(), "");
        www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
        www.SetRequestHeader("Pragma", "no-cache");
        www.useHttpContinue = false;
        yield return www.SendWebRequest();
        if (isDebug)
        {
            Debug.Log("GetTime.php:" + www.downloadHandler.text);
        }
        if (www.error == null)
        {
            if (www.downloadHandler.text.Contains("ok:"))
            {
                string res = www.downloadHandler.text.Replace("ok:", "");
                curTime = res;
                IsGetTime = true;
            }
            else
            {
                curTime = "-2";
                IsGetTime = true;
            }
        }
        else
        {
            curTime = "-2";
            IsGetTime = true;
        }
    }
    //////GetTimeResult//////////
    public string GetTimeResult()
    {
        // Same contract as GetDateResult, including the 10-character limit.
        if (!CanUse)
            return "-1";
        string rt = curTime;
        if (IsGetTimeBeg)
        {
            if (IsGetTime)
            {
                if (rt == "-2")
                {
                    rt = "-2";
                    IsGetTime = false;
                }
                else if (rt.Length > 10)
                {
                    //error
                    rt = "-2";
                    IsGetTime = false;
                }
                else
                {
                    rt = curTime;
                }
                IsGetTimeBeg = false;
            }
            else
            {
                rt = "2";
            }
        }
        else
        {
            return "none";
        }
        return rt;
    }
    ///CheckMultiUser
    public void CheckMultiUser()
    {
        // Stopped and started by name. StopCoroutine with a string stops only coroutines started
        // through the same string overload, so a restart leaves a single loop running.
        StopCoroutine("_CheckMultiUser");
        StartCoroutine("_CheckMultiUser");
    }
    /// <summary>
    /// Runs until stopped, sending one request every 10 seconds. Each pass rereads the id and the
    /// api key from disk, so a login completed meanwhile is picked up on the next pass.
    /// </summary>
    private IEnumerator _CheckMultiUser()
    {
        while (true)
        {
            playerId = readFile(FolderPathDt, "pid15.arp");
            apiKey = readFile(FolderPathDt, Application.companyName + Application.productName + ".arp");
            WWWForm frm = new WWWForm();
            frm.AddField("playerId", playerId);
            frm.AddField("apikey", apiKey);
            // dui joins deviceUniqueIdentifier with graphicsDeviceID.
            frm.AddField("dui", SystemInfo.deviceUniqueIdentifier + SystemInfo.graphicsDeviceID);
            frm.AddField("ttnc", System.DateTime.Now.Ticks.ToString());
            ConcurentUser = "2";
            string Last_Server = readFile(FolderPathDt, "lstserv15.arp");
            if (ServerName.CompareTo("") != 0)
            {
                if (ServerName.CompareTo(Last_Server) != 0)
                {
                    writeFile(FolderPathDt, "lstserv15.arp", ServerName);
                }
            }
            else
            {
                if (Last_Server.CompareTo("") != 0)
                {
                    ServerName = Last_Server;
                }
            }
            using UnityWebRequest www = UnityWebRequest.Post("http://" + ServerName + "/GamesData/ObvoLix/" + WebVersion + "/SetTimeInGame.php?t=" + System.DateTime.Now.Ticks.ToString(), frm);
            www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
            www.SetRequestHeader("Pragma", "no-cache");
            www.useHttpContinue = false;
            yield return www.SendWebRequest();
            if (isDebug)
            {
                Debug.Log("SetTimeInGame.php:" + www.downloadHandler.text);
            }
            if (www.error == null)
            {
                if (www.downloadHandler.text.Trim() != "")
                {
                    string res = CryptoHelper.Decrypt(www.downloadHandler.text);
                    if (isDebug)
                    {
                        Debug.Log("SetTimeInGame.php: res" + res);
                    }
                    // Same trimming to the last '}' as in LoginCl; with no '}' the reply becomes
                    // "" and the state is "4".
                    res = res.Substring(0, res.LastIndexOf("}") + 1);
                    if (res.Contains("cTaied"))
                    {
                        ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
                        string cTaied = N["cTaied"].Value;
                        // Only "1" and "3" change the state; any other cTaied leaves ConcurentUser
                        // at "2" until the next pass.
                        if (cTaied == "1")
                        {
                            ConcurentUser = "1";
                        }
                        else if (cTaied == "3")
                        {
                            ConcurentUser = "3";
                        }
                    }
                    else
                    {
                        ConcurentUser = "4";
                    }
                }
                else
                {
                    ConcurentUser = "4";
                }
            }
            else
            {
                ConcurentUser = "4";
            }
            // Waits 10 seconds of scaled game time before the next pass.
            yield return new WaitForSeconds(10f);
        }
    }

    public void GetLeaguesData(string Type)
    {
        // League calls all go to one LeagueCl, so the start and result methods share that
        // component's state.
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.GetLeaguesData(Type);
    }
    public string GetLeaguesDataResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetLeaguesDataResult();
    }
    public void GetJoinLeaguesData(string LeagueId)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.GetJoinLeaguesData(LeagueId);
    }
    public string GetJoinLeaguesDataResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetJoinLeaguesDataResult();
    }
    public string GetJoinLeaguesDataResultData()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetJoinLeaguesDataResultData();
    }
    public void GetLeagueSavedData(string LeagueId, string MyCount)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.GetLeagueSavedData(LeagueId, MyCount);
    }
    public string GetLeagueSavedDataResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetLeagueSavedDataResult();
    }
    private void SyncDataLeague(string leagueId)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.SyncDataLeague(leagueId);
    }
    public string SyncLeagueResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.SyncLeagueResult();
    }

    /// <summary>
    /// Forwards the league data write with IsSyncNow unchanged; LeagueCl decides what that flag
    /// does.
    /// </summary>
    public void SetDataLeague(string DataName, string Value, string LeagueId, bool IsSyncNow)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.SetDataLeague(DataName, Value, LeagueId, IsSyncNow);
    }
    public string GetDataLeague(string DataName, string LeagueId)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetDataLeague(DataName, LeagueId);
    }

    public string LeaderLeagueResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.LeaderLeagueResult();
    }
    public string GetLeaderLeagueResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetLeaderLeagueResult();
    }
    public void GetLeaderLeagueBoard(string leagueId, string myCount)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.GetLeaderLeagueBoard(leagueId, myCount);
    }

    public string RewardResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.RewardResult();
    }
    public string GetRewardResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.GetRewardResult();
    }
    public void GetReward(string leagueId)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.GetReward(leagueId);
    }
    public string SetRewardResult()
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        return league.SetRewardResult();
    }
    public void SetReward(string rewardId, string leagueId, string myCount)
    {
        if (GetComponent<LeagueCl>() == null)
        {
            gameObject.AddComponent<LeagueCl>();
            league = GetComponent<LeagueCl>();
        }
        league.SetReward(rewardId, leagueId, myCount);
    }
    public void SetCodeMoaref(string code)
    {
        // All CodeMoaref calls share one CodeMoarefCl. The int getters return whatever that
        // component holds at the moment of the call.
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        codeMoarefcl.SetCodeMoaref(code);
    }
    public string CodeMoarefResult()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.CodeMoarefResult();
    }
    public string GetCodeMoaref()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetCodeMoaref();
    }
    public void GetMoarefiCount()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        codeMoarefcl.GetMoarefiCount();
    }
    public int GetMoarefiCountVal()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountVal();
    }
    public int GetMoarefiCountAppShareVal()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountAppShareVal();
    }
    public int GetMoarefiCountVideoShareVal()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountVideoShareVal();
    }
    public string GetMoarefiCountResult()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountResult();
    }
    public void GetMoarefiCountAll()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        codeMoarefcl.GetMoarefiCountAll();
    }
    public int GetMoarefiCountValAll()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountValAll();
    }
    public int GetMoarefiCountValAllAppShare()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountValAllAppShare();
    }
    public int GetMoarefiCountValAllVideoShare()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountValAllVideoShare();
    }
    public string GetMoarefiCountResultAll()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiCountResultAll();
    }
    public void GetMoarefiSetReward()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        codeMoarefcl.GetMoarefiSetReward();
    }
    public string GetMoarefiSetRewardResult()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiSetRewardResult();
    }
    public int GetMoarefiSetRewardCount()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiSetRewardCount();
    }
    public int GetMoarefiSetRewardCountAppShare()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiSetRewardCountAppShare();
    }
    public int GetMoarefiSetRewardCountVideoShare()
    {
        if (GetComponent<CodeMoarefCl>() == null)
        {
            gameObject.AddComponent<CodeMoarefCl>();
            codeMoarefcl = GetComponent<CodeMoarefCl>();
        }
        return codeMoarefcl.GetMoarefiSetRewardCountVideoShare();
    }

    public void ForgetPassAuth(string username, string answer)
    {
        // ForgetPass calls share one ForgetPassCl, so each result method reads the state left by
        // its matching start call.
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        forgetPass.ForgetPassAuth(username, answer);
    }
    public string ForgetPassAuthResult()
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        return forgetPass.ForgetPassAuthResult();
    }

    public void SetPass(string pass)
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        forgetPass.SetPass(pass);
    }
    public string SetPassResult()
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        return forgetPass.SetPassResult();
    }

    public void GetPassWithPhone(string phoneno)
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        forgetPass.GetPassWithPhone(phoneno);
    }
    public string GetPassWithPhoneResult()
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        return forgetPass.GetPassWithPhoneResult();
    }
    public void GetPassWithMail(string email, bool IsPersian)
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        forgetPass.GetPassWithMail(email, IsPersian);
    }
    public string GetPassWithMailResult()
    {
        if (GetComponent<ForgetPassCl>() == null)
        {
            gameObject.AddComponent<ForgetPassCl>();
            forgetPass = GetComponent<ForgetPassCl>();
        }
        return forgetPass.GetPassWithMailResult();
    }


    public void ChangeUsername(string username)
    {
        // Forwards to ChangeUsernameCl; a new name only reaches un15.arp if that component writes
        // it.
        if (GetComponent<ChangeUsernameCl>() == null)
        {
            gameObject.AddComponent<ChangeUsernameCl>();
            changeUsername = GetComponent<ChangeUsernameCl>();
        }
        changeUsername.ChangeUsername(username);
    }
    public string ChangeUsernameResult()
    {
        if (GetComponent<ChangeUsernameCl>() == null)
        {
            gameObject.AddComponent<ChangeUsernameCl>();
            changeUsername = GetComponent<ChangeUsernameCl>();
        }
        return changeUsername.ChangeUsernameResult();
    }

    public void SetPhoneNo(string phoneno)
    {
        // Phone number setting and its code check share one SetPhonenoCl, so the check must follow
        // SetPhoneNo on the same component.
        if (GetComponent<SetPhonenoCl>() == null)
        {
            gameObject.AddComponent<SetPhonenoCl>();
            setPhoneNo = GetComponent<SetPhonenoCl>();
        }
        setPhoneNo.SetPhoneNo(phoneno);
    }
    public string SetPhoneNoResult()
    {
        if (GetComponent<SetPhonenoCl>() == null)
        {
            gameObject.AddComponent<SetPhonenoCl>();
            setPhoneNo = GetComponent<SetPhonenoCl>();
        }
        return setPhoneNo.SetPhoneNoResult();
    }
    public void SetPhoneNoCheckCodeTaied(string CodeTaied)
    {
        if (GetComponent<SetPhonenoCl>() == null)
        {
            gameObject.AddComponent<SetPhonenoCl>();
            setPhoneNo = GetComponent<SetPhonenoCl>();
        }
        setPhoneNo.SetPhoneNoCheckCodeTaied(CodeTaied);
    }
    public string SetPhoneNoCheckCodeTaiedResult()
    {
        if (GetComponent<SetPhonenoCl>() == null)
        {
            gameObject.AddComponent<SetPhonenoCl>();
            setPhoneNo = GetComponent<SetPhonenoCl>();
        }
        return setPhoneNo.SetPhoneNoCheckCodeTaiedResult();
    }
    

    public void LogOut()
    {
        // Forwards to LogOutCl, whose result LogOutResult reads back.
        if (GetComponent<LogOutCl>() == null)
        {
            gameObject.AddComponent<LogOutCl>();
            logOut = GetComponent<LogOutCl>();
        }
        logOut.LogOut();
    }
    public string LogOutResult()
    {
        if (GetComponent<LogOutCl>() == null)
        {
            gameObject.AddComponent<LogOutCl>();
            logOut = GetComponent<LogOutCl>();
        }
        return logOut.LogOutResult();
    }

    public void ForceUpdate()
    {
        if (GetComponent<ForceUpdateCl>() == null)
        {
            gameObject.AddComponent<ForceUpdateCl>();
            forceUpdate = GetComponent<ForceUpdateCl>();
        }
        // The start call maps to ForceUpdateCl.CheckAppUpdate, and the three getters below read
        // that component's state.
        forceUpdate.CheckAppUpdate();
    }
    public string ForceUpdateResult()
    {
        if (GetComponent<ForceUpdateCl>() == null)
        {
            gameObject.AddComponent<ForceUpdateCl>();
            forceUpdate = GetComponent<ForceUpdateCl>();
        }
        return forceUpdate.ForceUpdateResult();
    }
    public string GetServerLastVersion()
    {
        if (GetComponent<ForceUpdateCl>() == null)
        {
            gameObject.AddComponent<ForceUpdateCl>();
            forceUpdate = GetComponent<ForceUpdateCl>();
        }
        return forceUpdate.GetServerLastVersion();
    }
    public string GetDownloadLink()
    {
        if (GetComponent<ForceUpdateCl>() == null)
        {
            gameObject.AddComponent<ForceUpdateCl>();
            forceUpdate = GetComponent<ForceUpdateCl>();
        }
        return forceUpdate.GetDownloadLink();
    }

    public void RegisterCode_Register(string regCode, string PhoneNo)
    {
        // The RegisterCode_ wrappers map to differently named RegisterCodeCl methods:
        // RegisterCode, CheckCodeTaied, checkRegisterCode, ResendCodeTaied and getDelayNeeded,
        // each with a matching result method.
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        RegisterCode.RegisterCode(regCode, PhoneNo);
    }
    public string RegisterCode_RegisterResult()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        return RegisterCode.RegisterCodeResult();
    }
    public void RegisterCode_CheckCodeTaied(string CodeTaied)
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        RegisterCode.CheckCodeTaied(CodeTaied);
    }
    public string RegisterCode_CheckCodeTaiedResult()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        return RegisterCode.CheckCodeTaiedResult();
    }

    public void RegisterCode_CheckCode()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        RegisterCode.checkRegisterCode();
    }
    public string RegisterCode_CheckCodeResult()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        return RegisterCode.CheckRegisterCodeResult();
    }

    public void RegisterCode_ResendCodeTaied()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        RegisterCode.ResendCodeTaied();
    }
    public string RegisterCode_ResendCodeTaiedResult()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        return RegisterCode.ResendCodeTaiedResult();
    }
    public int RegisterCode_GetDelayNeededForResendCode()
    {
        if (GetComponent<RegisterCodeCl>() == null)
        {
            gameObject.AddComponent<RegisterCodeCl>();
            RegisterCode = GetComponent<RegisterCodeCl>();
        }
        // Returns RegisterCodeCl.getDelayNeeded unchanged.
        return RegisterCode.getDelayNeeded();
    }
}
