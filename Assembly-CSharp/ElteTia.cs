using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

public class ElteTia : MonoBehaviour
{
    [Header("ElteTia ver. 1.6.1")]
    [Space]

	public string myTag = "def";
    // tage Aparat personal

	public string ApiKey = "";
    // login site Obvolix with a Company and Copy your ApiKey

	// لیدربرد اطلاعاتی
	public enum TimePeriod
	{
		all,//  All time
		day, //  One day ago
		week, //  A week ago
		mounth, // A mounth ago
	}
	
	// همگام سازی اطلاعاتی
	public enum SyncType
	{
		Local,
		Sync,
	}

	// نتایج مراحل
	public enum AdvsResults
	{
		Skiped,
		ShowCompleteAndClicked,
		ShowComplete,
		Error,
		NotInitialized,
		process,
	}

	// نتیجه دریافت آمار بازیکنان دارای تگ مشترک
	public enum MultiUserResult
	{
		NotInitialized,
		ok,
		Fail,
		anotherOne,
		Loading,
	}

	// نتایج لیدربرد
	public enum LeaderResults
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
	}

	// نتایج همگام سازی
	public enum SyncResults
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		NotRegistered,
	}

	// نتایج ثبت نام بازیکن
	public enum RegisterResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		Exsist,
		UserNameProblem,
		PassProblem,
		EmailProblem,
		PhoneNoProblem,
		NickNameProblem,
		alreadyRegistered,
		SecurityQuestionProblem,
	}

	// نتایج لاگین بازیکن
	public enum LoginResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		notExsist,
		UsernameProblem,
		EmailProblem,
		PhoneNoProblem,
		PassProblem,
		alreadyRegistered,
	}

	// جستجوی کد تایید
	public enum CodeTaiedResult {
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		Incorrect,
		MustWait,
	}
	
	// بروز رسانی

	public enum ForceUpdateResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
	}
	
	// همگام سازی یافتن تاریخ آنلاین
	public enum GetDateResults {
		none,
		Error,
		success,
		NotInitialized,
		Loading,
	}

	// همگام سازی یافتن زمان آنلاین
	public enum GetTimeResults {
		none,
		Error,
		success,
		NotInitialized,
		Loading,
	}

	// تغییر پسورد
	public enum ChangePassResult {
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		NotEqual,
		passIncorrect,
		
	}

	// تغییر نام کاربری در لیدربرد
	public enum ChangeNickNameResult {
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		emptyNickName,
	}

	

	// گرفتن لیگ های بازی
	public enum GetLeagueResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		noLeagueFound,
		noAppFound,
		FailedToLoad,
	}
	

	// پیوستن به لیگ های بازی
	public enum GetJoinLeagueResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		noLeagueFound,
		AlreadyJoined,
		LeagueExpired,
	}

	// همگام سازی اطلاعات لیگ
	public enum SyncLeagueResults {
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		LeagueExpired,
	}

	// دریافت اطلاعات لیگ های ذخیره شده کاربر
	public enum GetSavedLeagueDataResult {
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		noLeagueFound,
		NoData
	}

	// گرفتن جوایز بازی
	public enum RewardResults
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
	}
	
	// خروج از حساب کاربری
	public enum LogOutResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		MustLogIn
	}


	// ثبت دریافت جایزه
	public enum SetRewardResults
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		GetBefore,
	}

	// ثبت کد معرف
	public enum CodeMoarefResult 
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		RegisteredBefore,
		MoarefNotExist
	}


	// گرفتن آمار معرف فروردی
	public enum MoarefiCountResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
	}
	

	// ثبت فراموشی رمز عبور
	public enum ForgetPassResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		UserNameProblem,
		PassProblem,
		PhoneNoProblem,
		SecurityQuestionProblem,
	}

	// جدید کردن رمز عبور
	public enum SetPassResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		PassProblem,
		notAuthorized,
	}

	
	// فراموشی رمز عبور با شماره تلفن
	public enum GetPassWithPhoneResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		PhoneNoProblem,
	}

	
	// فراموشی رمز عبور با ایمیل
	public enum GetPassWithMailResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		EmailProblem,
	}

	// ثبت شماره موبایل کاربر
	public enum SetPhoneNoResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		Exsist,
		PhoneNoProblem,
		mustLogin,
	}
	// تغییر نام کاربری
	public enum ChangeUsernameResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		Exist,
		UserNameProblem,
		Exsist,
		mustLogin,
	}

	// ثبت تگ جدید
	public enum RegisterCodeResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		UsedCode,
		WrongCode
	}

	// ارسال مجدد کد تایید
	public enum RegisterCode_ResendCodeResult
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		UsedCode,
		WrongCode,
		MustWait
	}

	// چک کردن فعال بودم تگ
	public enum checkRegisterCodeResults
	{
		NotInitialized,
		success,
		Fail,
		none,
		Loading,
		notRegistered,
		
	}

	

	ObvolixFunc obvolixFunc;// ElteTia function class
	private bool isPaused; // App Status
	private bool isInisialized; // Obvolix Inisialized or not

	public bool IsDebug = false;
	public bool PersianLoading = true;
	public bool playMyAdv = true;

	private string usern;

	
	[Serializable]
    public class RewardData
    {
    	public string id;
    	public string name;
    	public string des;
    	public string logoAdd;
    	public string startPos;
    	public string endPos;
    	public string time;
	}

	[Serializable]
    public class JoinData
    {
    	public string id;
    	public string joinDate;
    	public string joinTime;
	}
	// return value on Leagues 
	[Serializable]
    public class LeagueData
    {
    	public string id;
    	public string name;
    	public string des;
    	public string logoAdd;
    	public string startDate;
    	public string endDate;
    	public string startTime;
    	public string endTime;
    	public string playerJoinCount;
    	public string limitPlayerCount;
    	public string appId;
    	public string dateCreated;
    	public string isAutomated;
    	public string isDaily;
    	public string isWeekly;
    	public string isMounthly;
    	public string myCount;
    	public string lastCreteDate;
    	public string lastCreateTime;
    	public string startDay;
    	public string endDay;
    	public string startMounth;
    	public string endMounth;
    	public string isActive;
    	public string data;
    	public RewardData[] Rewards;
    	public JoinData[] join;
	}
    
	[Serializable]
    public class LeaguesJson
    {
    	public string result;
    	public LeagueData[] ended;
    	public LeagueData[] active;
    	public LeagueData[] commingSoon;
	}

	

	[Serializable]
    public class RewardJson
    {
        public EachReward[] result;
    }
    
    [Serializable]
    public class EachReward
    {
    	public string id;
    	public string name;
    	public string des;
    	public string logoAdd;
    	public string rewardName;
    	public string myCount;
    	public string kind;
    	public string flname;
    	public string leagueCount;
    }

    void Start()
    {
	    _maxPage = -1;
	    Initialize();

	}

	public string GetObvoLixVersion() {
		return "1.6.1";
	}
	protected void Initialize()
	{
		if (Application.platform == RuntimePlatform.Android)
		{

			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			
			string orientControl = "";
			if (Screen.orientation == ScreenOrientation.Portrait) {
				orientControl = "pr";
			} else {
				orientControl = "ln";
			}
			
			DebugMode(IsDebug);
			string result = obvolixStarter.CallStatic<string>("start",ApiKey, orientControl, CanSkipAds, context, myTag, PersianLoading, playMyAdv);

			if (result == "1") {
				isInisialized = true;
				obvolixStarter.CallStatic("GetClassName");
			}
			else if (result == "2") {

			}
			
		} else {
			if (obvolixFunc == null) {
				GameObject go = new GameObject();
				go.AddComponent<ObvolixFunc>();
				go.name = "obvolixFunc";
				ElteTia manager = FindObjectOfType(typeof(ElteTia)) as ElteTia;
				if (manager != null) {
					go.transform.parent = manager.transform;
				}
				obvolixFunc = go.GetComponent<ObvolixFunc>();
			}
			isInisialized = true;
			string os = "pc";
			#if UNITY_EDITOR

			os = "pc";

			#elif UNITY_ANDROID

				os = "and";
			#elif UNITY_IOS

				os = "ios";
			#endif
			obvolixFunc.Initialize(ApiKey, os, CanSkipAds);
			DebugMode(IsDebug);
		}

		if (isInisialized) {
			SetData("ccpn","0",SyncType.Local);
			SetData("ccp","0",SyncType.Local);
			SetData("sqqi","-1",SyncType.Local);
		}

	}

	// حالت دیباگ
	private void DebugMode(bool isOn) {
		
		if (Application.platform == RuntimePlatform.Android)
		{
			
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			
			obvolixStarter.CallStatic("DebugMode",isOn);
		} else {
			obvolixFunc.DebugMode(isOn);
		}
	} 

	

	// ادمک کرش
	public void Crash() {
		
		if (Application.platform == RuntimePlatform.Android)
		{
			
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			obvolixStarter.CallStatic("Crash");
		} else {
		}
	}

	public void OpenActivity() {
		AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		obvolixStarter.CallStatic("OpenActivity","com.arp.adokbfa");
	}
	

	void Update()
	{
		CheckSyncData();
		CheckLeaderCatch();
		CheckRegisterResult();
		CheckCodeTaiedResult();
		CheckLoginResult();
		CheckSyncGetData();
		CheckMyLeaderCatch();
		CheckGetDate();
		CheckGetTime();
		CheckMultiUserData();
		CheckChangePasswordResult();
		CheckChangeNickNameResult();
		CheckGetLeagues();
		CheckJoinLeagues();
		CheckGetLeagueDatas();
		CheckSyncDataLeague();
		CheckLeaderLeagueCatch();
		CheckRewardCatch();
		CheckSetRewardCatch();
		CheckCodeMoarefResult();
		CheckCodeTaiedResendResult();
		CheckCodeTaiedResultLogin();
		CheckGetMoarefiCount();
		CheckGetMoarefiCountAll();
		CheckGetMoarefiSetReward();
		CheckForgetPassResult();
		CheckSetPassResult();
		CheckGetPassWithPhoneResult();
		CheckGetPassWithMailResult();
		CheckChangeUsernameResult();
		CheckSetPhoneNoResult();
		SetPhoneNoCheckCodeTaiedResult();
		CheckLogOutResult();
		CheckForceUpdateResult();

		RegisterCode_RegisterResult();
		RegisterCode_CheckCodeTaiedResult();
		RegisterCode_ResendCodeTaiedResult();
		RegisterCode_CheckRegisterResult();
		
	}
	

    // تابعی برای آزادسازی دسترسی نوشتن و خواندن روی فایل های گوشی اندرویدی
    public bool CheckFilePermission() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
		AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	    bool result = obvolixStarter.CallStatic<bool>("CheckFileAccessPermission");
        return result;
    }

    // تابعی برای تمام صفحه کردم نرم افزار
    public void FullScreenApp() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
		AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	    obvolixStarter.CallStatic("ShowFullScreen");
    }

    // تابعی برای نمایش تاییدیه کاربر برای دسترسی نوشتن و خواندن روی فایل های گوشی
    public void ShowAccessFilePermittion() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
		AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	    obvolixStarter.CallStatic("ShowFileAccessPermission");
    }

    // تابعی برای گرفتن عکس با دوربین گوشی
    public void AvatarCaptureImage() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
	    if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		    obvolixStarter.CallStatic("CaptureImage");
	    }
    }

    // تابعی برای گرفتن عکس از گلری گوشی
    public Texture2D GetAvatarImage() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
	    if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		    string name = obvolixStarter.CallStatic<string>("GetAvatarImage");
		    if (name == "-1")
			    return null;
		    byte[] fileData = File.ReadAllBytes(name);
		    Texture2D sprite = new Texture2D(512, 512, TextureFormat.ARGB32, false);
		    sprite.LoadImage(fileData);
		    return sprite;
	    }
	    else return null;
    }

    // تابعی برای انتخاب عکس از گالری گوشی
    public void AvatarChooseImage() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
	    if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		    obvolixStarter.CallStatic("ChooseImage");
	    }
    }

    // لیدر برد بیشترین امتیاز تامام بازیکنان
    public event OnLeaderEventDelegate OnLeaderEvent;
    
    public delegate void OnLeaderEventDelegate(LeaderResults leaderResult);

    bool IsLeaderCatch = false;
    public string leaderResultString = "";

    private LeaderResults leaderResults = LeaderResults.none;

    int curPage = 0;
	private int _maxPage = -1;

	public int maxPageCount
	{
		get
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");//ایجاد دسترسی به کلاس پلاگین
				if (_maxPage == -1)
				{
					return _maxPage;
				}
				_maxPage = obvolixStarter.CallStatic<int>("GetLeaderPageCount");
			}
			else
			{
				if (_maxPage == -1)
				{
					return _maxPage;
				}
				_maxPage = obvolixFunc.GetLeaderPageCount();
			}
			return _maxPage;
		}

	}

    void CheckLeaderCatch() {
	    if (IsLeaderCatch) {
		    string catchResult = "";

		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");//ایجاد دسترسی به کلاس پلاگین
			    catchResult = obvolixStarter.CallStatic<string>("LeaderResult");

			    leaderResultString = obvolixStarter.CallStatic<string>("GetLeaderResult");
			    _maxPage = obvolixStarter.CallStatic<int>("GetLeaderPageCount");
		    }
		    else
		    {
			    catchResult = obvolixFunc.LeaderResult();

			    leaderResultString = obvolixFunc.GetLeaderResult();
			    _maxPage = obvolixFunc.GetLeaderPageCount();
		    }
		    switch (catchResult)
		    {
			    case "-1":
				    IsLeaderCatch = false;
                    leaderResults = ElteTia.LeaderResults.NotInitialized;
				    break;
			    case "0":
				    IsLeaderCatch = false;
                    leaderResults = ElteTia.LeaderResults.Fail;
				    break;
			    case "1":
				    IsLeaderCatch = false;
				    leaderResults = ElteTia.LeaderResults.success;
				    break;
			    case "2":
                    leaderResults = ElteTia.LeaderResults.Loading;
				    break;
		    }

		    
		    if (leaderResults != ElteTia.LeaderResults.none && OnLeaderEvent != null)
		    {
			    OnLeaderEvent(leaderResults);
		    }
	    }
	}


	public void GetLeaderBoard(TimePeriod timePeriod, params string[] DataName)
    {
		if (!IsLeaderCatch)
		{
			leaderResults = LeaderResults.none;
			string periodTime = "0";
			switch (timePeriod)
			{
				case TimePeriod.all:
					periodTime = "0";
					break;
				case TimePeriod.day:
					periodTime = "1";
					break;
				case TimePeriod.week:
					periodTime = "2";
					break;
				case TimePeriod.mounth:
					periodTime = "3";
					break;
			}
			
			if (!isInisialized)
			{
				Initialize();
			}

			if (isInisialized) {
				LastTmePeriod = timePeriod;
				LastSortingData = DataName;
				curPage = 0;
				IsLeaderCatch = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetLeaderBoard", periodTime, 0, DataName);
	            }
	            else
	            {
		            obvolixFunc.GetLeaderBoard(periodTime, 0, DataName);
	            }
            } else {
            	leaderResults = LeaderResults.NotInitialized;
            }
		}
    }
	ElteTia.TimePeriod LastTmePeriod;
	string[] LastSortingData;

	public void GetLeaderBoardNextPage() {
		if (!IsLeaderCatch) {
        	if (curPage + 1 < _maxPage)
			{
				curPage += 1;
				leaderResults = LeaderResults.none;
				string periodTime = "0";
				switch (LastTmePeriod)
				{
					case TimePeriod.all:
						periodTime = "0";
						break;
					case TimePeriod.day:
						periodTime = "1";
						break;
					case TimePeriod.week:
						periodTime = "2";
						break;
					case TimePeriod.mounth:
						periodTime = "3";
						break;
				}
				
				if (!isInisialized)
				{
					Initialize();
				}

	            if (isInisialized) {
					IsLeaderCatch = true;
		            if (Application.platform == RuntimePlatform.Android)
		            {

			            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			            obvolixStarter.CallStatic("GetLeaderBoard", periodTime, curPage, LastSortingData);
		            }
		            else
		            {
			            obvolixFunc.GetLeaderBoard(periodTime, curPage, LastSortingData);
		            }
	            } else {
	            	leaderResults = LeaderResults.NotInitialized;
	            }
			}
        }
    }

    public void GetLeaderBoardPrePage() {
		if (!IsLeaderCatch) {
	        if (curPage - 1 >= 0)
			{
				
				curPage -= 1;
				leaderResults = LeaderResults.none;
				string periodTime = "0";
				switch (LastTmePeriod)
				{
					case TimePeriod.all:
						periodTime = "0";
						break;
					case TimePeriod.day:
						periodTime = "1";
						break;
					case TimePeriod.week:
						periodTime = "2";
						break;
					case TimePeriod.mounth:
						periodTime = "3";
						break;
				}

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					IsLeaderCatch = true;
		            if (Application.platform == RuntimePlatform.Android)
		            {

			            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			            obvolixStarter.CallStatic("GetLeaderBoard", periodTime, curPage, LastSortingData);
		            }
		            else
		            {
			            obvolixFunc.GetLeaderBoard(periodTime, curPage, LastSortingData);
		            }
	            } else {
	            	leaderResults = LeaderResults.NotInitialized;
	            }
			}

		}
    }

    public void GetLeaderBoardExactPage(int page) {
	    if (!IsLeaderCatch) {
		    if (page >= 0 && page < maxPageCount)
			{
		    	curPage = page;
				leaderResults = LeaderResults.none;
				string periodTime = "0";
				switch (LastTmePeriod)
				{
					case TimePeriod.all:
						periodTime = "0";
						break;
					case TimePeriod.day:
						periodTime = "1";
						break;
					case TimePeriod.week:
						periodTime = "2";
						break;
					case TimePeriod.mounth:
						periodTime = "3";
						break;
				}

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					IsLeaderCatch = true;
		            if (Application.platform == RuntimePlatform.Android)
		            {

			            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			            obvolixStarter.CallStatic("GetLeaderBoard", periodTime, curPage, LastSortingData);
		            }
		            else
		            {
			            obvolixFunc.GetLeaderBoard(periodTime, curPage, LastSortingData);
		            }
	            } else {
	            	leaderResults = LeaderResults.NotInitialized;
	            }
			}

		}
    }

    // لیدر برد بیشترین امتیاز بازیکن جاری
    public event OnMyLeaderEventDelegate OnMyLeaderEvent;
    
    public delegate void OnMyLeaderEventDelegate(LeaderResults leaderResult);

    bool IsMyLeaderCatch = false;
    public string MyleaderResultString = "";

    private LeaderResults MyleaderResults = LeaderResults.none;

    public void GetMyLeaderBoard(TimePeriod timePeriod, params string[] DataName)
    {
		if (!IsMyLeaderCatch) {
			MyleaderResults = LeaderResults.none;

			string periodTime = "0";
			switch (timePeriod)
			{
				case TimePeriod.all:
					periodTime = "0";
					break;
				case TimePeriod.day:
					periodTime = "1";
					break;
				case TimePeriod.week:
					periodTime = "2";
					break;
				case TimePeriod.mounth:
					periodTime = "3";
					break;
			}
			
			if (!isInisialized)
			{
				Initialize();
			}

			if (isInisialized) {
				IsMyLeaderCatch = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetMyLeaderBoard", periodTime, DataName);

	            }
	            else
	            {
		            obvolixFunc.GetMyLeaderBoard(periodTime, DataName);
	            }
            } else {
            	MyleaderResults = LeaderResults.NotInitialized;
            }
		}
    }

    void CheckMyLeaderCatch() {
	    if (IsMyLeaderCatch) {
		    string catchResult = "";

		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");//ایجاد دسترسی به کلاس پلاگین
			    catchResult = obvolixStarter.CallStatic<string>("MyLeaderResult");

			    MyleaderResultString = obvolixStarter.CallStatic<string>("GetMyLeaderResult");
		    }
		    else
		    {
			    catchResult = obvolixFunc.MyLeaderResult();

			    MyleaderResultString = obvolixFunc.GetMyLeaderResult();
		    }
		    switch (catchResult)
		    {
			    case "-1":
				    IsMyLeaderCatch = false;
                    MyleaderResults = LeaderResults.NotInitialized;
				    break;
			    case "0":
				    IsMyLeaderCatch = false;
                    MyleaderResults = LeaderResults.Fail;
				    break;
			    case "1":
				    IsMyLeaderCatch = false;
				    MyleaderResults = LeaderResults.success;
				    break;
			    case "2":
                    MyleaderResults = LeaderResults.Loading;
				    break;
		    }

		    
		    if (MyleaderResults != ElteTia.LeaderResults.none && OnMyLeaderEvent != null)
		    {
			    OnMyLeaderEvent(MyleaderResults);
		    }
	    }
	}

	public event OnSyncEventDelegate OnSyncEvent;
    
    public delegate void OnSyncEventDelegate(SyncResults result);

    bool IsSyncData = false;
    private SyncResults syncResult = SyncResults.none;
    
    // تابعی برای همگام سازی اطلاعات رکورد بازیکن
    private void CheckSyncData()
    {
	    if (IsSyncData)
	    {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("SyncResult");
		    }
		    else
		    {
			    result = obvolixFunc.SyncResult();
		    }

		    switch (result) {
            	case "-1":
				    IsSyncData = false;
                    syncResult = ElteTia.SyncResults.NotInitialized;
                    break;
                case "0":
				    IsSyncData = false;
                    syncResult = ElteTia.SyncResults.Fail;
                    break;
                case "1":
				    IsSyncData = false;
                    syncResult = ElteTia.SyncResults.success;
                    break;
                case "2":
                    syncResult = ElteTia.SyncResults.Loading;
                    break;
                case "3":
				    IsSyncData = false;
                    syncResult = ElteTia.SyncResults.NotRegistered;
                    break;
            }
            
            if (syncResult != ElteTia.SyncResults.none && OnSyncEvent != null)
                OnSyncEvent(syncResult);
	    }
	}

	// تابعی برای ست کردن یک ویژگی از اطلاعات کاربر در گوشی
	public void SetData(string DataName,string DataValue, SyncType syncType)
	{
		if (!isInisialized)
		{
			Initialize();
		}
		if (isInisialized) {
            if (Application.platform == RuntimePlatform.Android)
            {

	            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	            
	            bool isSync = false;
	            if (syncType == SyncType.Sync) {
	            	isSync = true;
	            }
	            obvolixStarter.CallStatic("SetDataUnity", DataName, DataValue, isSync);
            }
            else
            {
	            obvolixFunc.SetData(DataName, DataValue, syncType);
            }
        } else {
        	syncResult = SyncResults.NotInitialized;
        }
	}

	// تابعی برای زفتن یک ویژگی از اطلاعات کاربر در گوشی
	public string GetData(string DataName) {
		if (!isInisialized)
		{
			Initialize();
		}
		if (isInisialized) {
	        string str = "";
            if (Application.platform == RuntimePlatform.Android)
            {

	            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	            str = obvolixStarter.CallStatic<string>("GetData", DataName);

            }
            else
            {
	            str = obvolixFunc.GetData(DataName);
            }
	        return str;
        } else {
        	return "null";
        }
	}

	// تابعی برای شروع همگام سازی اطلاعات رکورد های کاربر
	public void SyncNow()
	{
		if (!IsSyncData)
		{
			if (!isInisialized)
			{
				Initialize();
			}
			if (isInisialized) {
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("SyncNow");

	            }
	            else
	            {
		            obvolixFunc.SyncNow();
	            }
	            syncResult = ElteTia.SyncResults.none;
	            IsSyncData = true;
	        } else {
	        	syncResult = SyncResults.NotInitialized;
	        }
		}
	}

	// ثبت نام بازیکن با سیستم ارسال رمز به شماره تلفن 

	public event OnRegisterEventDelegate OnRegisterEvent;
    
    public delegate void OnRegisterEventDelegate(RegisterResult resgisterResult);

    bool IsRegister = false;
	bool InputProblemRegister = false;
    private RegisterResult registerResult = RegisterResult.none;

	public void RegisterPlayer(string PhoneNo)
    {
		InputProblemRegister = false;
		if (!IsRegister) {
			registerResult = RegisterResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
			if (isInisialized) {
				if (PhoneNo.Trim() == "") {
					InputProblemRegister = true;
					registerResult = RegisterResult.PhoneNoProblem;
					IsRegister = true;
				} else if (PhoneNo.Trim().Length != 11) {
					InputProblemRegister = true;
					registerResult = RegisterResult.PhoneNoProblem;
					IsRegister = true;
				} else if (PhoneNo.Trim()[0] != '0') {
					InputProblemRegister = true;
					registerResult = RegisterResult.PhoneNoProblem;
					IsRegister = true;
				} else {
					if (Application.platform == RuntimePlatform.Android)
					{

						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						obvolixStarter.CallStatic("RegisterUser", PhoneNo);

					}
					else
					{
						obvolixFunc.RegisterPlayer(PhoneNo);
					}

				    IsRegister = true;
				}
            } else {
            	registerResult = ElteTia.RegisterResult.NotInitialized;
            }
		}
    }

	// ثبت نام بازیکن با سیستم ارسال رمز به ایمیل

	

	public void RegisterPlayerWithMail(string email, bool IsPersian)
	{
		InputProblemRegister = false;
		if (!IsRegister) {
			registerResult = RegisterResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
			if (isInisialized) {
				if (email.Trim() == "") {
					InputProblemRegister = true;
					registerResult = RegisterResult.EmailProblem;
					IsRegister = true;
				} else if (email.Trim().Contains("@") == false) {
					InputProblemRegister = true;
					registerResult = RegisterResult.EmailProblem;
					IsRegister = true;
				} else {
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						
						obvolixStarter.CallStatic("RegisterPlayerWithMail", email, IsPersian);

					}
					else
					{
						obvolixFunc.RegisterPlayerWithMail(email, IsPersian);
					}
					IsRegister = true;
				}
			} else {
				registerResult = ElteTia.RegisterResult.NotInitialized;
			}
		}
	}


    // ثبت نام بازیکن با نام کاربری و رمز عبور

	public void RegisterPlayer(string userName, string pass, string passConfirm, string answer)
	{
		InputProblemRegister = false;
		if (!IsRegister) {
			
			registerResult = RegisterResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
			
			string catchSqqi = GetData("sqqi");
			if (isInisialized) {
				if (userName.Trim() == "") {
					InputProblemRegister = true;
					registerResult = RegisterResult.UserNameProblem;
					IsRegister = true;
				}
				else if (userName.Trim()[0] == '0') {
					InputProblemRegister = true;
					registerResult = RegisterResult.UserNameProblem;
					IsRegister = true;
				}
				else if (userName.Trim().Contains("+98")) {
					InputProblemRegister = true;
					registerResult = RegisterResult.UserNameProblem;
					IsRegister = true;
				} else if (pass.Trim() == "") {
					InputProblemRegister = true;
					registerResult = RegisterResult.PassProblem;
					IsRegister = true;
				} else if (pass.Trim() != passConfirm.Trim()) {
					InputProblemRegister = true;
					registerResult = RegisterResult.PassProblem;
					IsRegister = true;
				} else if (answer.Trim() == "") {
					InputProblemRegister = true;
					registerResult = RegisterResult.SecurityQuestionProblem;
					IsRegister = true;
				} else if (catchSqqi == "" || catchSqqi == "none" || catchSqqi == "-1") {
					InputProblemRegister = true;
					registerResult = RegisterResult.SecurityQuestionProblem;
					IsRegister = true;
				}else {
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						
						obvolixStarter.CallStatic("RegisterUserWithUserPass", userName, pass, answer);

					}
					else
					{
						obvolixFunc.RegisterPlayer(userName, pass, answer);
					}

				    IsRegister = true;
				}
			} else {
				registerResult = ElteTia.RegisterResult.NotInitialized;
			}
			
		}
    }

    private void CheckRegisterResult() {
	    if (IsRegister) {
		    if (InputProblemRegister) {
			    IsRegister = false;
			    InputProblemRegister = false;
			    if (OnRegisterEvent != null)
			    	OnRegisterEvent(registerResult);
		    }
		    else
		    {
			    string result = "";
			    if (Application.platform == RuntimePlatform.Android)
			    {
				    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				    result = obvolixStarter.CallStatic<string>("RegisterResult");
			    }
			    else
			    {
				    result = obvolixFunc.RegisterResult();
			    }

			    switch (result)
			    {
				    case "-1":
					    registerResult = RegisterResult.NotInitialized;
					    IsRegister = false;
					    break;
				    case "-3":
					    registerResult = RegisterResult.Fail;
					    IsRegister = false;
					    break;
				    case "1":
					    registerResult = RegisterResult.success;
					    IsRegister = false;
					    break;
				    case "2":
					    registerResult = RegisterResult.Loading;
					    IsRegister = true;
					    break;
				    case "-2":
					    registerResult = RegisterResult.Exsist;
					    IsRegister = false;
					    break;
				    case "5":
					    registerResult = RegisterResult.alreadyRegistered;
					    IsRegister = false;
					    break;
			    }

			    if (registerResult != RegisterResult.none && OnRegisterEvent != null)
			    {
				    OnRegisterEvent(registerResult);
			    }
		    }
        }
    }

	// گرفتن سوال امنیتی از بازیکن جایگزین

	public string getSecurityQuestion() {
		string question = "";
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			question = obvolixStarter.CallStatic<string>("getSecurityQuestion");
		}
		else
		{
			question = obvolixFunc.getSecurityQuestion();
		}
        return question;
	}

	// لاگین کردن بازیکن با سیستم ثبت نام شماره تلفن

	public event OnLoginEventDelegate OnLoginEvent;
    
    public delegate void OnLoginEventDelegate(LoginResult loginResult);

    bool IsLogin = false;
    bool InputProblemLogin = false;
    private LoginResult loginResult = LoginResult.none;

	public void LoginUser(string PhoneNo)
	{
		InputProblemLogin = false;
		if (PhoneNo.Trim() == "") {
			InputProblemLogin = true;
			loginResult = LoginResult.PhoneNoProblem;
			IsLogin = true;
        } else if (PhoneNo.Trim().Length != 11) {
        	InputProblemLogin = true;
			loginResult = LoginResult.PhoneNoProblem;
			IsLogin = true;
        } else if (PhoneNo.Trim()[0] != '0') {
        	InputProblemLogin = true;
			loginResult = LoginResult.PhoneNoProblem;
			IsLogin = true;
        } else {

			if (!IsLogin) {
				loginResult = LoginResult.none;

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					IsLogin = true;
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						obvolixStarter.CallStatic("LoginUser", PhoneNo);

					}
					else
					{
						obvolixFunc.LoginUser(PhoneNo);
					}
				} else {
					loginResult = ElteTia.LoginResult.NotInitialized;
				}
			}
		}
    }


    // لاگین کردن بازیکن با سیستم ثبت نام ایمیل

	public void LoginUserWithMail(string email, bool IsPersian)
	{
		InputProblemLogin = false;
		if (email.Trim() == "") {
			InputProblemLogin = true;
			loginResult = LoginResult.EmailProblem;
			IsLogin = true;
		} else if (email.Trim().Contains("@") == false) {
			InputProblemLogin = true;
			loginResult = LoginResult.EmailProblem;
			IsLogin = true;
		} else {
			if (!IsLogin) {
				loginResult = LoginResult.none;

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					IsLogin = true;
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						obvolixStarter.CallStatic("LoginUserWithMail", email, IsPersian);

					}
					else
					{
						obvolixFunc.LoginUserWithMail(email, IsPersian);
					}
				} else {
					loginResult = ElteTia.LoginResult.NotInitialized;
				}
			}
		}
    }

	// لاگین کردن بازیکن با سیستم ثبت
	// نام کاربری و رمز عبور

	public void LoginUserWithPass(string username, string pass)
	{
		InputProblemLogin = false;
		if (username.Trim() == "") {
			InputProblemLogin = true;
			loginResult = LoginResult.UsernameProblem;
			IsLogin = true;
		} else if (pass.Trim() == "") {
			InputProblemLogin = true;
			loginResult = LoginResult.PassProblem;
			IsLogin = true;
		} else {
			if (!IsLogin) {
				loginResult = LoginResult.none;

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					IsLogin = true;
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						obvolixStarter.CallStatic("LoginUserWithPass", username, pass);
					}
					else
					{
						obvolixFunc.LoginUserWithPass(username, pass);
					}
				} else {
					loginResult = ElteTia.LoginResult.NotInitialized;
				}
			}
		}
    }

    private void CheckLoginResult() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
	    if (InputProblemLogin) {
		    IsLogin = false;
		    InputProblemLogin = false;
		    if (OnLoginEvent != null)
		    	OnLoginEvent(loginResult);
	    }
	    else
	    {
		    if (IsLogin)
		    {
			    string result = "";
			    if (Application.platform == RuntimePlatform.Android)
			    {
				    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				    result = obvolixStarter.CallStatic<string>("LoginResult");
			    }
			    else
			    {
				    result = obvolixFunc.LoginResult();
			    }

			    switch (result)
			    {
				    case "-1":
					    IsLogin = false;
					    loginResult = LoginResult.NotInitialized;
					    break;
				    case "-2":
				    case "-4":
					    IsLogin = false;
					    loginResult = LoginResult.Fail;
					    break;
				    case "1":
					    IsLogin = false;
					    loginResult = LoginResult.success;
					    break;
				    case "2":
					    loginResult = LoginResult.Loading;

					    break;
				    case "-3":
					    IsLogin = false;
					    loginResult = LoginResult.notExsist;
					    break;
				    case "5":
					    IsLogin = false;
					    loginResult = LoginResult.alreadyRegistered;
					    break;
			    }
			    if (loginResult != LoginResult.none && OnLoginEvent != null)
			    {
				    OnLoginEvent(loginResult);
			    }
		    }
	    }
	}
	
	//تازیکس چک کردن لاگین بودن

	public bool CheckLogin() {
		bool IsLogin = false;
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			IsLogin = obvolixStarter.CallStatic<bool>("IsLogined");
		}
		else
		{
			IsLogin = obvolixFunc.IsLogined();
		}

        return IsLogin;
	}


	// تابعی برای چک کردن مجوز دسترسی به حافظه داخلی اندرویدی
	public bool CheckReadAccessPermition() {

		bool res = false;
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        res = obvolixStarter.CallStatic<bool>("isReadStoragePermissionGranted");

        }
        else
        {
	        res = true;
        }

        return res;
	}


	// تابعی برای درخواست آزادسازی مجوز دسترسی به حافظه داخلی اندرویدی
	public void RequestReadAccessPermition() {

        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        obvolixStarter.CallStatic("RequestReadStoragePermission");

        }
    }

	// تابعی برای چک کردن مجوز دسترسی به حافظه داخلی اندرویدی
	public bool CheckWriteAccessPermition() {

		bool res = false;
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        res = obvolixStarter.CallStatic<bool>("isWriteStoragePermissionGranted");

        }
        else
        {
	        res = true;
        }

        return res;
	}

	// تابعی برای درخواست آزادسازی مجوز دسترسی به حافظه داخلی اندرویدی
	public void RequestWriteAccessPermition() {

        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        obvolixStarter.CallStatic("RequestWriteStoragePermission");

        }
    }

	
	// تابعی برای چک کردن مجوز دسترسی به دوربین گوشی اندرویدی
	public bool CheckCameraAccessPermition() {

		bool res = false;
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        res = obvolixStarter.CallStatic<bool>("isCameraPermissionGranted");

        }
        else
        {
	        res = true;
        }

        return res;
	}

	// تابعی برای درخواست آزادسازی مجوز دسترسی به دوربین گوشی اندرویدی
	public void RequestCameraAccessPermition() {

        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        obvolixStarter.CallStatic("RequestCameraPermission");

        }
    }
	
	// تابعی برای چک کردن مجوز دسترسی به وضعیت گوشی اندرویدی
	public bool CheckPhoneStatePermition() {

		bool res = false;
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        res = obvolixStarter.CallStatic<bool>("isPhoneStatePermissionGranted");

        }
        else
        {
	        res = true;
        }

        return res;
	}

	// تابعی برای درخواست آزادسازی مجوز دسترسی به وضعیت گوشی اندرویدی
	public void RequestPhoneStatePermition() {

        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        obvolixStarter.CallStatic("RequestPhoneStatePermission");

        }
    }

	
	// تابعی برای چک کردن مجوز دسترسی به مکان
	public bool CheckLocationAccessPermition() {

		bool res = false;
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        res = obvolixStarter.CallStatic<bool>("isLocationPermissionGranted");

        }
        else
        {
	        res = true;
        }

        return res;
	}

	// تابعی برای درخواست آزادسازی مجوز دسترسی به مکان
	public void RequestLocationAccessPermition() {

        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        obvolixStarter.CallStatic("RequestLocationPermission");

        }
    }

    // تابعی برای چک کردن کد تایید ارسال شده به گوشی یا ایمیل بازیکن

    public event OnCodeTaieEventDelegate OnCodeTaiedEvent;

    public delegate void OnCodeTaieEventDelegate(CodeTaiedResult CodeTaiedResult);

    bool IsGetCodeTaied = false;
    bool IsGetCodeTaiedLogin = false;
    private CodeTaiedResult codeTaiedResult = CodeTaiedResult.none;

	public void CheckCodeTaied(string CodeTaied) {

            IsGetCodeTaied = true;
            codeTaiedResult = CodeTaiedResult.none;
            if (Application.platform == RuntimePlatform.Android)
            {
	            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	            obvolixStarter.CallStatic("RegisterCheckCodeTaied", CodeTaied);
            }
            else
            {
	            obvolixFunc.RegisterCheckCodeTaied(CodeTaied);
            }
    }

    private void CheckCodeTaiedResult() {
	    if (IsGetCodeTaied) {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("RegisterCheckCodeTaiedResult");
		    }
		    else
		    {
			    result = obvolixFunc.RegisterCheckCodeTaiedResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.NotInitialized;
				    break;
			    case "1":
				    IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.success;
				    break;
			    case "2":
				    codeTaiedResult = CodeTaiedResult.Loading;
				    break;
			    case "-2":
				    IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.Fail;
				    break;
			    case "-3":
				    IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.Fail;
				    break;
			    case "-4":
				    IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.Incorrect;
				    break;
		    }
		    if (codeTaiedResult != CodeTaiedResult.none && OnCodeTaiedEvent != null)
		    {
			    OnCodeTaiedEvent(codeTaiedResult);
		    }
	    }

	}

    // تابعی برای چک کردن کد تایید ارسال شده به گوشی یا ایمیل در صورت با برای لاگین

	public void CheckCodeTaiedLogin(string CodeTaied) {

            IsGetCodeTaiedLogin = true;
            codeTaiedResult = CodeTaiedResult.none;
            if (Application.platform == RuntimePlatform.Android)
            {
	            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	            obvolixStarter.CallStatic("LoginCheckCodeTaied", CodeTaied);
            }
            else
            {
	            obvolixFunc.LoginCheckCodeTaied(CodeTaied);
            }
    }
    
    private void CheckCodeTaiedResultLogin() {

	    if (IsGetCodeTaiedLogin) {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("LoginCheckCodeTaiedResult");
		    }
		    else
		    {
			    result = obvolixFunc.LoginCheckCodeTaiedResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetCodeTaiedLogin = false;
				    codeTaiedResult = CodeTaiedResult.NotInitialized;
				    break;
			    case "1":
				    IsGetCodeTaiedLogin = false;
				    codeTaiedResult = CodeTaiedResult.success;
				    break;
			    case "2":
				    codeTaiedResult = CodeTaiedResult.Loading;
				    break;
			    case "-2":
				    IsGetCodeTaiedLogin = false;
				    codeTaiedResult = CodeTaiedResult.Fail;
				    break;
			    case "-3":
				    IsGetCodeTaiedLogin = false;
				    codeTaiedResult = CodeTaiedResult.Fail;
				    break;
			    case "-4":
				    IsGetCodeTaiedLogin = false;
				    codeTaiedResult = CodeTaiedResult.Incorrect;
				    break;
		    }
		    if (codeTaiedResult != CodeTaiedResult.none && OnCodeTaiedEvent != null)
		    {
			    OnCodeTaiedEvent(codeTaiedResult);
		    }
	    }

	}

	

	
	public void ResendCodeTaied() {
		if (!IsGetResendCodeTaied) {
			codeTaiedResendResult = CodeTaiedResult.none;
			if (!isInisialized)
			{
				Initialize();
			}

	        if (isInisialized) {
				IsGetResendCodeTaied = true;

				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("ResendCodeTaied");
				}
				else
				{
					obvolixFunc.ResendCodeTaied();
				}
			} else {
	        	codeTaiedResendResult = CodeTaiedResult.NotInitialized;
	        }
		}

    }


    public event OnResendCodeTaieEventDelegate OnResendCodeTaiedEvent;

    public delegate void OnResendCodeTaieEventDelegate(CodeTaiedResult CodeTaiedResult);

    bool IsGetResendCodeTaied = false;
    private CodeTaiedResult codeTaiedResendResult = CodeTaiedResult.none;

    public float delayNeeded;

    public int GetTimeForResendCodeTaied()
    {

		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			delayNeeded = obvolixStarter.CallStatic<int>("getDelayNeeded");
			
		}
		else
		{
			delayNeeded = obvolixFunc.GetTimeForResendCodeTaied();
		}
		return (int)delayNeeded;
    }

    private void CheckCodeTaiedResendResult() {
	    if (IsGetResendCodeTaied) {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("ResendCodeTaiedResult");
			    delayNeeded = obvolixStarter.CallStatic<int>("getDelayNeeded");
		    }
		    else
		    {
			    result = obvolixFunc.ResendCodeTaiedResult();
			    delayNeeded = obvolixFunc.GetTimeForResendCodeTaied();
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetResendCodeTaied = false;
				    codeTaiedResendResult = CodeTaiedResult.NotInitialized;
				    break;
			    case "1":
				    IsGetResendCodeTaied = false;
				    codeTaiedResendResult = CodeTaiedResult.success;
				    break;
			    case "2":
				    codeTaiedResendResult = CodeTaiedResult.Loading;
				    break;
			    case "-2":
				    IsGetResendCodeTaied = false;
				    codeTaiedResendResult = CodeTaiedResult.Fail;
				    break;
			    case "-3":
				    IsGetResendCodeTaied = false;
				    codeTaiedResendResult = CodeTaiedResult.Fail;
				    break;
			    case "-4":
				    IsGetResendCodeTaied = false;
				    codeTaiedResendResult = CodeTaiedResult.MustWait;
				    break;
		    }
		    if (codeTaiedResendResult != CodeTaiedResult.none && OnResendCodeTaiedEvent != null)
		    {
			    OnResendCodeTaiedEvent(codeTaiedResendResult);
		    }
	    }

	}

	public string GetNickName() {
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        

	        return obvolixStarter.CallStatic<string>("GetNickName");
        }
        else
        {
	        return obvolixFunc.GetNickName(); 
        }
    }
	public string GetPhoneNo() {
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        

	        return obvolixStarter.CallStatic<string>("GetPhoneNo");
        }
        else
        {
	        return obvolixFunc.GetPhoneNo(); 
        }
    }
	public string GetUserName() {
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        

	        return obvolixStarter.CallStatic<string>("GetUserName");
        }
        else
        {
	        return obvolixFunc.GetUserName(); 
        }
    }

    public string GetCodeMoaref() {
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        

	        return obvolixStarter.CallStatic<string>("GetCodeMoaref");
        }
        else
        {
	        return obvolixFunc.GetCodeMoaref(); 
        }
    }

    public string GetUserId() {
        if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        

	        return obvolixStarter.CallStatic<string>("GetPLayerId");
        }
        else
        {
	        return obvolixFunc.GetPLayerId(); 
        }
    }

    public void ClearData() {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
        else
        {
	        obvolixFunc.ClearCatch();
	        Initialize();
        }
    }

    public event OnMultiUserEventDelegate OnMultiUserEvent;
    
    public delegate void OnMultiUserEventDelegate(MultiUserResult getMultiUserResult);
    
    bool IsCheckMultiUser = false;
    private MultiUserResult getMultiUser = MultiUserResult.NotInitialized;

    public void CheckMultiUser()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        obvolixStarter.CallStatic("CheckMultiUser");
        }
        else
        {
	        obvolixFunc.CheckMultiUser();
        }
    }

    private void CheckMultiUserData() {
	    if (!isInisialized)
	    {
		    Initialize();
	    }
	    if (isInisialized)
	    {
		    string result;
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("CheckMultiUserData");
		    }
		    else
		    {
			    result = obvolixFunc.ConcurentUser;
		    }

		    switch (result)
		    {
			    case "1":
				    getMultiUser = MultiUserResult.ok;
				    break;
			    case "2":
				    getMultiUser = MultiUserResult.Loading;

				    break;
			    case "3":
				    getMultiUser = MultiUserResult.anotherOne;
				    break;
			    case "4":
				    getMultiUser = MultiUserResult.Fail;

				    break;
		    }
	    }
	    else
	    {
		    getMultiUser = MultiUserResult.NotInitialized;
	    }

	    if (OnMultiUserEvent != null)
	    {
		    OnMultiUserEvent(getMultiUser);
	    }
	}

    public bool CanSkipAds = false;
    bool IsShowAdv = false;
    private AdvsResults adresult = AdvsResults.process;
    
    
    public event OnVideoAdvShowEndDelegate OnVideoAdvShowEnd;
    
    public delegate void OnVideoAdvShowEndDelegate(AdvsResults result);

    /// <summary>
     /// نمایش تبلیغ جدید
     /// </summary>
    public void ShowAdd()
    {
	    
	    adresult = AdvsResults.process;

		if (!isInisialized)
		{
			Initialize();
		}
        if (isInisialized) {
	        if (Application.platform == RuntimePlatform.Android)
	        {
		        IsShowAdv = true;
		        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		        obvolixStarter.CallStatic("ShowAdv");
	        }
	        else
	        {
		        IsShowAdv = false;
	        }
        } else {
        	adresult = AdvsResults.NotInitialized;
        }
    }
    
	void OnApplicationPause(bool pauseStatus)
	{
		isPaused = pauseStatus;

		if (!isPaused)
		{
			if (IsShowAdv)
			{
				IsShowAdv = false;
				string result = "";

				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("AdvsResult");
				}
				else
				{
					
				}

				switch (result)
				{
					case "-1":
						adresult = AdvsResults.Error;
						break;
					case "0":
						adresult = AdvsResults.Skiped;
						break;
					case "1":
						adresult = AdvsResults.ShowComplete;
						break;
					case "2":
						adresult = AdvsResults.ShowComplete;
						break;
					case "3":
						adresult = AdvsResults.Error;
						break;
					default:
						adresult = AdvsResults.Error;
						break;
				}
				if (adresult != ElteTia.AdvsResults.process && OnVideoAdvShowEnd != null)
				{
					OnVideoAdvShowEnd(adresult);
				}
			}
		}
	}

	// بروزرسانی یک ویژگی از اطلاعات رکورد بازیکن
	public event OnSyncGetEventDelegate OnSyncGetEvent;
    
    public delegate void OnSyncGetEventDelegate(SyncResults syncGetResult);

    bool IsSyncGetData = false;
    private SyncResults syncGetResult = SyncResults.none;

	public void UpdateDataFromServer()
    {
		if (!IsSyncGetData) {
			syncGetResult = SyncResults.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				IsSyncGetData = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("UpdateDataFromServer");

	            }
	            else
	            {
		            obvolixFunc.UpdateDataFromServer();
	            }
	        } else {
	        	syncGetResult = SyncResults.NotInitialized;
	        }
		}
    }
    
    private void CheckSyncGetData() {
	    if (IsSyncGetData)
	    {
		    string result2 = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result2 = obvolixStarter.CallStatic<string>("GetLastDataResult");
		    }
		    else
		    {
			    result2 = obvolixFunc.GetLastDataResult();
		    }

		    switch (result2) {
            	case "-1":
				    IsSyncGetData = false;
                    syncGetResult = ElteTia.SyncResults.NotInitialized;
                    break;
                case "-2":
				    IsSyncGetData = false;
                    syncGetResult = ElteTia.SyncResults.Fail;
                    break;
                case "1":
				    IsSyncGetData = false;
                    syncGetResult = ElteTia.SyncResults.success;
                    break;
                case "2":
                    syncGetResult = ElteTia.SyncResults.Loading;
                    break;
            }
            
            if (syncGetResult != ElteTia.SyncResults.none && OnSyncGetEvent != null)
                OnSyncGetEvent(syncGetResult);
	    }
	}
    
    // ارائه تاریخ به صورت آنلاین با سایت ادوک
	public event OnGetDateEventDelegate OnGetDateEvent;
    
    public delegate void OnGetDateEventDelegate(GetDateResults getDateResults);
	
	bool IsGetDate = false;
    
    private GetDateResults getDateResults = GetDateResults.none;

    public void GetDate()
    {
	    if (!IsGetDate) {
		    IsGetDate = true;
			
			getDateResults = GetDateResults.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
	            if (Application.platform == RuntimePlatform.Android)
	            {
		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetDate");

	            }
	            else
	            {
		            obvolixFunc.GetDate();
	            }
            } else {
            	IsGetDate = false;
            	getDateResults = GetDateResults.NotInitialized;
            }
	    }
    }
    

    public string curDate = "";

    private void CheckGetDate() {
			
		if (IsGetDate)
		{
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("GetDateResult");
				curDate = obvolixStarter.CallStatic<string>("GetCurDate");

			}
			else
			{
				result = obvolixFunc.GetDateResult();

				curDate = obvolixFunc.curDate;
			}

			switch (result) {
				case "-1":
					IsGetDate = false;
					getDateResults = GetDateResults.NotInitialized;
					break;
				case "-2":
					IsGetDate = false;
					getDateResults = ElteTia.GetDateResults.Error;
					break;
				case "2":
					getDateResults = ElteTia.GetDateResults.Loading;
					break;
				default:
					IsGetDate = false;
					getDateResults = ElteTia.GetDateResults.success;
					break;
			}
			if (getDateResults != ElteTia.GetDateResults.none && OnGetDateEvent != null)
				OnGetDateEvent(getDateResults);
		}
	}

	// ارائه زمان به صورت آنلاین با سایت ادوک
	public event OnGetTimeEventDelegate OnGetTimeEvent;
    
    public delegate void OnGetTimeEventDelegate(GetTimeResults getTimeResults);

    bool IsGetTime = false;
    private GetTimeResults getTimeResults = GetTimeResults.none;

    public void GetTime()
    {
	    if (!IsGetTime) {

		    IsGetTime = true;
			getTimeResults = GetTimeResults.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetTime");

	            }
	            else
	            {
		            obvolixFunc.GetTime();
	            }
            } else {
            	IsGetTime = false;
            	getTimeResults = GetTimeResults.NotInitialized;
            }
	    }
    }

    public string curTime = "";

    private void CheckGetTime() {
	    if (IsGetTime)
	    {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("GetTimeResult");
			    curTime = obvolixStarter.CallStatic<string>("GetCurTime");
		    }
		    else
		    {
			    result = obvolixFunc.GetTimeResult();
			    curTime = obvolixFunc.curTime;
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetTime = false;
				    getTimeResults = GetTimeResults.NotInitialized;
				    break;
			    case "-2":
				    IsGetTime = false;
				    getTimeResults = GetTimeResults.Error;
				    break;
			    case "2":
				    getTimeResults = GetTimeResults.Loading;
				    break;
			    default:
				    IsGetTime = false;
				    getTimeResults = GetTimeResults.success;
				    break;
		    }
		    if (getTimeResults != GetTimeResults.none && OnGetTimeEvent != null)
			    OnGetTimeEvent(getTimeResults);
	    }
	}

	// تغییر پسورد

	public event OnChangePassDelegate OnChangePassEvent;

    public delegate void OnChangePassDelegate(ChangePassResult ChangePassResult);

    bool IsChangePass = false;
    bool InputProblemChangePass = false;
    private ChangePassResult changePassResult = ChangePassResult.NotInitialized;

	// تابعی برای تغییر پسورد
	public void ChangePassword(string oldPass, string newPass, string newPassConfrimed)
	{
		if (!IsChangePass) {
			changePassResult = ChangePassResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
	        	if (oldPass.Trim() == "") {
	        		InputProblemChangePass = true;
	        		changePassResult = ChangePassResult.passIncorrect;
	        		IsChangePass = true;
	        	} else if (newPass.Trim() == "") {
	        		InputProblemChangePass = true;
	        		changePassResult = ChangePassResult.passIncorrect;
	        		IsChangePass = true;
	        	} else if (newPass.Trim() != newPassConfrimed.Trim()) {
	        		InputProblemChangePass = true;
	        		changePassResult = ChangePassResult.NotEqual;
	        		IsChangePass = true;
	        	} else {

		            if (Application.platform == RuntimePlatform.Android)
		            {

			            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			            obvolixStarter.CallStatic("ChangePassword", oldPass, newPass);

		            }
		            else
		            {
			            obvolixFunc.ChangePassword(oldPass, newPass);
		            }
		            IsChangePass = true;
		        }
	        } else {
	        	changePassResult = ChangePassResult.NotInitialized;
	        }
		}
	}
    private void CheckChangePasswordResult() {
	    if (IsChangePass) {
		    if (InputProblemChangePass) {
			    IsChangePass = false;
			    InputProblemChangePass = false;
			    if (OnChangePassEvent != null)
				    OnChangePassEvent(changePassResult);
			    return;
		    }
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("ChangePasswordResult");
		    }
		    else
		    {
			    result = obvolixFunc.ChangePasswordResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    changePassResult = ChangePassResult.NotInitialized;
				    IsChangePass = false;
				    break;
			    case "-2":
				    changePassResult = ChangePassResult.passIncorrect;
				    IsChangePass = false;
				    break;
			    case "-3":
			    case "-4":
				    changePassResult = ChangePassResult.Fail;
				    IsChangePass = false;
				    break;
			    case "1":
				    changePassResult = ChangePassResult.success;
				    IsChangePass = false;
				    break;
			    case "2":
				    changePassResult = ChangePassResult.Loading;
				    break;
		    }
		    if (changePassResult != ChangePassResult.none && OnChangePassEvent != null)
			    OnChangePassEvent(changePassResult);
	    }


	}

	// تغییر ناری کاربری در لیدربرد

	public event OnChangeNickNameDelegate OnChangeNickNameEvent;

    public delegate void OnChangeNickNameDelegate(ChangeNickNameResult ChangeNickNameResult);

    bool IsChangeNickName = false;
    bool InputProblemChangeNickName = false;
    private ChangeNickNameResult changeNickNameResult = ChangeNickNameResult.NotInitialized;

	// تابعی برای تغییر نام کاربری در لیدربرد
	public void ChangeNickName(string newNickName)
	{
		if (!IsChangeNickName) {
			changeNickNameResult = ChangeNickNameResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
	        	if (newNickName.Trim() == "") {
	        		InputProblemChangeNickName = true;
	        		changeNickNameResult = ChangeNickNameResult.emptyNickName;
	        		IsChangeNickName = true;
	        	} else {

		            if (Application.platform == RuntimePlatform.Android)
		            {

			            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			            obvolixStarter.CallStatic("ChangeNickName", newNickName);

		            }
		            else
		            {
			            obvolixFunc.ChangeNickName(newNickName);
		            }
		            IsChangeNickName = true;
		        }
	        } else {
	        	changeNickNameResult = ChangeNickNameResult.NotInitialized;
	        }
		}
	}
    private void CheckChangeNickNameResult() {
	    if (IsChangeNickName) {
		    if (InputProblemChangeNickName) {
			    IsChangeNickName = false;
			    InputProblemChangeNickName = false;
			    if (OnChangeNickNameEvent != null)
				    OnChangeNickNameEvent(changeNickNameResult);
			    return;
		    }
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("ChangeNickNameResult");
		    }
		    else
		    {
			    result = obvolixFunc.ChangeNickNameResult();
		    }

		    int intResult = -4;
		    int.TryParse(result, out intResult);
		    switch (intResult)
		    {
			    case -1:
				    changeNickNameResult = ChangeNickNameResult.NotInitialized;
				    IsChangeNickName = false;
				    break;
			    case -2:
			    case -3:
			    case -4:
				    changeNickNameResult = ChangeNickNameResult.Fail;
				    IsChangeNickName = false;
				    break;
			    case 1:
				    changeNickNameResult = ChangeNickNameResult.success;
				    IsChangeNickName = false;
				    break;
			    case 2:
				    changeNickNameResult = ChangeNickNameResult.Loading;
				    break;
		    }
		    if (changeNickNameResult != ChangeNickNameResult.none && OnChangeNickNameEvent != null)
			    OnChangeNickNameEvent(changeNickNameResult);
	    }


	}

	// گرفتن لیگ های بازی

	public event OnGetLeaguesDelegate OnGetLeaguesEvent;

    public delegate void OnGetLeaguesDelegate(GetLeagueResult getLeagueResultResult);

    bool IsGetLeagues = false;
    private GetLeagueResult getLeagueResultResult = GetLeagueResult.NotInitialized;

	// تابعی برای گرفتن لیگ های بازی
	public void GetLeagues(string Type)
	{
		if (!IsGetLeagues) {
			getLeagueResultResult = GetLeagueResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				IsGetLeagues = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetLeaguesData", Type);

	            }
	            else
	            {
		            obvolixFunc.GetLeaguesData(Type);
	            }
	        } else {
	        	getLeagueResultResult = GetLeagueResult.NotInitialized;
	        }
		}
	}
    public string LeaguesResultJsonString = "";

    public LeaguesJson MyLeagues;

    private void CheckGetLeagues() {
	    try
	    {
		    if (IsGetLeagues)
		    {
			    string result = "";
			    if (Application.platform == RuntimePlatform.Android)
			    {
				    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				    result = obvolixStarter.CallStatic<string>("GetLeaguesDataResult");
				    LeaguesResultJsonString = obvolixStarter.CallStatic<string>("GetLeaguesDataResultData");
			    }
			    else
			    {
				    LeaguesResultJsonString = result = obvolixFunc.GetLeaguesDataResult();
			    }
			    switch (result)
			    {
				    case "-1":
					    IsGetLeagues = false;
					    getLeagueResultResult = GetLeagueResult.NotInitialized;
					    break;
				    case "0":
				    case "none":
					    IsGetLeagues = false;
					    getLeagueResultResult = GetLeagueResult.Fail;
					    break;
				    case "-2":
					    IsGetLeagues = false;
					    getLeagueResultResult = GetLeagueResult.noLeagueFound;
					    break;
				    case "-3":
					    IsGetLeagues = false;
					    getLeagueResultResult = GetLeagueResult.noAppFound;
					    break;
				    case "-4":
					    IsGetLeagues = false;
					    getLeagueResultResult = GetLeagueResult.FailedToLoad;
					    break;
				    case "2":
					    getLeagueResultResult = GetLeagueResult.Loading;
					    break;
				    default:
					    IsGetLeagues = false;
					    getLeagueResultResult = GetLeagueResult.success;

					    MyLeagues = JsonUtility.FromJson<LeaguesJson>(LeaguesResultJsonString);


					    break;
			    }
			    if (getLeagueResultResult != GetLeagueResult.none && OnGetLeaguesEvent != null)
				    OnGetLeaguesEvent(getLeagueResultResult);
		    }
	    }
	    catch (Exception)
	    {
		    IsGetLeagues = false;
		    getLeagueResultResult = GetLeagueResult.Fail;
		    if (OnGetLeaguesEvent != null)
			    OnGetLeaguesEvent(getLeagueResultResult);
	    }
	}

	// پیوستن به لیگ های بازی

	public event OnGetJoinLeaguesDelegate OnGetJoinLeagues;

    public delegate void OnGetJoinLeaguesDelegate(GetJoinLeagueResult GetJoinLeagueResultResult);

    bool IsGetJoinLeagues = false;
    private GetJoinLeagueResult GetJoinLeagueResultResult = GetJoinLeagueResult.NotInitialized;

	// تابعی برای زفتن
	// پیوستن به لیگ
	public void JoinLeagues(string LeagueId)
	{
		if (!IsGetJoinLeagues) {
			GetJoinLeagueResultResult = GetJoinLeagueResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				IsGetJoinLeagues = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetJoinLeaguesData", LeagueId);

	            }
	            else
	            {
		            obvolixFunc.GetJoinLeaguesData(LeagueId);
	            }
	        } else {
	        	GetJoinLeagueResultResult = GetJoinLeagueResult.NotInitialized;
	        }
		}
	}
    public string JoinLeaguesResultJsonString = "";

    private void CheckJoinLeagues() {
	    if (IsGetJoinLeagues)
	    {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("GetJoinLeaguesDataResult");
			    JoinLeaguesResultJsonString = obvolixStarter.CallStatic<string>("GetJoinLeaguesDataResultData");
		    }
		    else
		    {
			    result = obvolixFunc.GetJoinLeaguesDataResult();
			    JoinLeaguesResultJsonString = obvolixFunc.GetJoinLeaguesDataResultData();
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetJoinLeagues = false;
				    GetJoinLeagueResultResult = GetJoinLeagueResult.NotInitialized;
				    break;
			    case "0":
			    case "none":
				    IsGetJoinLeagues = false;
				    GetJoinLeagueResultResult = GetJoinLeagueResult.Fail;
				    break;
			    case "-2":
				    IsGetJoinLeagues = false;
				    GetJoinLeagueResultResult = GetJoinLeagueResult.LeagueExpired;
				    break;
			    case "-3":
				    IsGetJoinLeagues = false;
				    GetJoinLeagueResultResult = GetJoinLeagueResult.AlreadyJoined;
				    break;
			    case "-4":
				    IsGetJoinLeagues = false;
				    GetJoinLeagueResultResult = GetJoinLeagueResult.noLeagueFound;
				    break;
			    case "2":
				    GetJoinLeagueResultResult = GetJoinLeagueResult.Loading;
				    break;
			    default:
				    IsGetJoinLeagues = false;
				    GetJoinLeagueResultResult = GetJoinLeagueResult.success;
				    break;
		    }
		    if (GetJoinLeagueResultResult != GetJoinLeagueResult.none && OnGetJoinLeagues != null)
			    OnGetJoinLeagues(GetJoinLeagueResultResult);
	    }
	}

	// گرفت اطلاعات لیگ خاص

	public event OnGetSavedLeagueDatasDelegate OnGetSavedLeagueDatas;

    public delegate void OnGetSavedLeagueDatasDelegate(GetSavedLeagueDataResult getSavedLeagueDataResult);

    bool IsGetSavedLeagueDatas = false;
    private GetSavedLeagueDataResult getSavedLeagueDataResult = GetSavedLeagueDataResult.NotInitialized;

	// تابعی برای گرفتن اطلاعات ذخیره شده لیگ
	public void GetLeagueDatas(string LeagueId, string MyCount)
	{
		if (!IsGetSavedLeagueDatas) {
			getSavedLeagueDataResult = GetSavedLeagueDataResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				IsGetSavedLeagueDatas = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetLeagueSavedData", LeagueId, MyCount);

	            }
	            else
	            {
		            obvolixFunc.GetLeagueSavedData(LeagueId, MyCount);
	            }
	        } else {
	        	getSavedLeagueDataResult = GetSavedLeagueDataResult.NotInitialized;
	        }
		}
	}
    public string LeagueDatasResultJsonString = "";

    private void CheckGetLeagueDatas() {
	    if (IsGetSavedLeagueDatas)
	    {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    LeagueDatasResultJsonString = result = obvolixStarter.CallStatic<string>("GetLeagueSavedDataResult");
		    }
		    else
		    {
			    LeagueDatasResultJsonString = result = obvolixFunc.GetLeagueSavedDataResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetSavedLeagueDatas = false;
				    getSavedLeagueDataResult = GetSavedLeagueDataResult.NotInitialized;
				    break;
			    case "0":
			    case "none":
				    IsGetSavedLeagueDatas = false;
				    getSavedLeagueDataResult = GetSavedLeagueDataResult.Fail;
				    break;
			    case "-2":
				    IsGetSavedLeagueDatas = false;
				    getSavedLeagueDataResult = GetSavedLeagueDataResult.NoData;
				    break;
			    case "-4":
				    IsGetSavedLeagueDatas = false;
				    getSavedLeagueDataResult = GetSavedLeagueDataResult.noLeagueFound;
				    break;
			    case "2":
				    getSavedLeagueDataResult = GetSavedLeagueDataResult.Loading;
				    break;
			    default:
			    	if (result.Contains("playerId") && result.Contains("score")) {
			    		IsGetSavedLeagueDatas = false;
					    string fieldsText = LeagueDatasResultJsonString.Replace("{","").Replace("}","").Replace("\"","");
					    string[] pairs = fieldsText.Split(',');
					    string leagueId = "";
					    for (int i=0; i<pairs.Length;i++) {
					    	string[] pair = pairs[i].Split(':');
					    	if (pair.Length > 1) {
					    		if (pair[0].Trim() == "id") {
					    			leagueId = pair[1].Trim();
					    		}
					    	}
					    }

					    if(leagueId != "") {
						    for (int i=0; i<pairs.Length;i++) {
						    	string[] pair = pairs[i].Split(':');

						    	if (pair.Length > 1) {
						    		SetDataLeague(pair[0].Trim(), pair[1].Trim(), leagueId, false);
						    	}
						    }
						    getSavedLeagueDataResult = GetSavedLeagueDataResult.success;
						} else {
			    			getSavedLeagueDataResult = GetSavedLeagueDataResult.NoData;
						}
			    	} else {
			    		IsGetSavedLeagueDatas = false;
			    		getSavedLeagueDataResult = GetSavedLeagueDataResult.Fail;
			    	}
				    break;
		    }
		    if (getSavedLeagueDataResult != GetSavedLeagueDataResult.none && OnGetSavedLeagueDatas != null)
			    OnGetSavedLeagueDatas(getSavedLeagueDataResult);
	    }
	}

	// بروز رسانی اطلاعات خاص از لیگ

	// تابعی برای ست کردن یک ویژگی از اطلاعات کاربر در گوشی
	public void SetDataLeague(string DataName,string DataValue, string LeagueId, bool IsSyncNow)
	{
		if (!isInisialized)
		{
			Initialize();
		}
		if (isInisialized) {
            if (Application.platform == RuntimePlatform.Android)
            {

	            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	            

	            obvolixStarter.CallStatic("SetDataLeague", DataName, DataValue, LeagueId, IsSyncNow);
	            if (IsSyncNow) {
	            	syncResultLeague = SyncLeagueResults.none;
	            	IsSyncDataLeague = true;
	            }
            }
            else
            {
	            obvolixFunc.SetDataLeague(DataName, DataValue, LeagueId, IsSyncNow);
	            if (IsSyncNow) {
	            	syncResultLeague = SyncLeagueResults.none;
	            	IsSyncDataLeague = true;
	            }
            }
        } else {
        	syncResultLeague = SyncLeagueResults.NotInitialized;
        }
	}

	private string GetDataLeague(string DataName, string LeagueId)
	{
		if (!isInisialized)
		{
			Initialize();
		}
		if (isInisialized) {
	        string str = "";
            if (Application.platform == RuntimePlatform.Android)
            {

	            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	            str = obvolixStarter.CallStatic<string>("GetDataLeague", DataName);

            }
            else
            {
	            str = obvolixFunc.GetDataLeague(DataName, LeagueId);
            }
	        return str;
        } else {
        	return "null";
        }
	}


	// همگام سازی اطلاعات لیگ

	public event OnSyncLeagueEventDelegate OnSyncLeagueEvent;

    public delegate void OnSyncLeagueEventDelegate(SyncLeagueResults result);

    bool IsSyncDataLeague = false;
    private SyncLeagueResults syncResultLeague = SyncLeagueResults.none;
	
    private void CheckSyncDataLeague() {
	    if (IsSyncDataLeague)
	    {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("SyncLeagueResult");
		    }
		    else
		    {
			    result = obvolixFunc.SyncLeagueResult();
		    }

		    switch (result) {
            	case "-1":
				    IsSyncDataLeague = false;
                    syncResultLeague = ElteTia.SyncLeagueResults.NotInitialized;
                    break;
                case "0":
				    IsSyncDataLeague = false;
                    syncResultLeague = ElteTia.SyncLeagueResults.Fail;
                    break;
                case "-2":
				    IsSyncDataLeague = false;
                    syncResultLeague = ElteTia.SyncLeagueResults.LeagueExpired;
                    break;
                case "1":
				    IsSyncDataLeague = false;
                    syncResultLeague = ElteTia.SyncLeagueResults.success;
                    break;
                case "2":
                    syncResultLeague = ElteTia.SyncLeagueResults.Loading;
                    break;
            }
            
            if (syncResultLeague != ElteTia.SyncLeagueResults.none && OnSyncLeagueEvent != null)
                OnSyncLeagueEvent(syncResultLeague);
	    }
    }


	public event OnLeaderLeagueEventDelegate OnLeaderLeagueEvent;

    public delegate void OnLeaderLeagueEventDelegate(LeaderResults leaderLeagueResults);
    
    bool IsLeaderLeagueCatch = false;
    public string LeaderLeagueJsonString = "";

    private LeaderResults leaderLeagueResults = LeaderResults.none;

    public void GetLeagueLeaderBoard(string leagueId, string myCount)
    {
		if (!IsLeaderLeagueCatch)
		{
			leaderLeagueResults = LeaderResults.none;
			
			if (!isInisialized)
			{
				Initialize();
			}
			
			if (isInisialized) {
				IsLeaderLeagueCatch = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetLeaderLeagueBoard", leagueId, myCount);
	            }
	            else
	            {
		            obvolixFunc.GetLeaderLeagueBoard(leagueId, myCount);
	            }
            } else {
            	leaderLeagueResults = LeaderResults.NotInitialized;
            }
		}
    }

    private void CheckLeaderLeagueCatch() {
	    if (IsLeaderLeagueCatch) {
		    string catchResult = "";

		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");//ایجاد دسترسی به کلاس پلاگین
			    catchResult = obvolixStarter.CallStatic<string>("LeaderLeagueResult");

			    LeaderLeagueJsonString = obvolixStarter.CallStatic<string>("GetLeaderLeagueResult");
		    }
		    else
		    {
			    catchResult = obvolixFunc.LeaderLeagueResult();

			    LeaderLeagueJsonString = obvolixFunc.GetLeaderLeagueResult();
		    }

		    switch (catchResult)
		    {
			    case "-1":
				    IsLeaderLeagueCatch = false;
				    leaderLeagueResults = ElteTia.LeaderResults.NotInitialized;
				    break;
			    case "0":
				    IsLeaderLeagueCatch = false;
				    leaderLeagueResults = ElteTia.LeaderResults.Fail;
				    break;
			    case "1":
				    IsLeaderLeagueCatch = false;
				    leaderLeagueResults = ElteTia.LeaderResults.success;
				    break;
			    case "2":
				    leaderLeagueResults = ElteTia.LeaderResults.Loading;
				    break;
		    }

		    
		    if (leaderLeagueResults != ElteTia.LeaderResults.none && OnLeaderLeagueEvent != null)
		    {
			    OnLeaderLeagueEvent(leaderLeagueResults);
		    }
	    }
	}

	public event OnRewardEventDelegate OnRewardEvent;

    public delegate void OnRewardEventDelegate(RewardResults rewardResults);

    bool IsRewardCatch = false;
    public string RewardResultJsonString = "";
    private RewardResults rewardResults = RewardResults.none;
    public RewardJson rewardsJson;
    
    public void GetMyRewards(string leagueId)
    {
		if (!IsRewardCatch)
		{
			rewardResults = RewardResults.none;
			
			if (!isInisialized)
			{
				Initialize();
			}
			if (isInisialized) {
				IsRewardCatch = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("GetReward", leagueId);
	            }
	            else
	            {
		            obvolixFunc.GetReward(leagueId);
	            }
            } else {
            	rewardResults = RewardResults.NotInitialized;
            }
		}
    }

    private void CheckRewardCatch() {
	    if (IsRewardCatch) {
		    string catchResult = "";

		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");//ایجاد دسترسی به کلاس پلاگین
			    catchResult = obvolixStarter.CallStatic<string>("RewardResult");

			    RewardResultJsonString = obvolixStarter.CallStatic<string>("GetRewardResult");
		    }
		    else
		    {
			    catchResult = obvolixFunc.RewardResult();

			    RewardResultJsonString = obvolixFunc.GetRewardResult();
		    }

		    switch (catchResult)
		    {
			    case "-1":
				    IsRewardCatch = false;
				    rewardResults = ElteTia.RewardResults.NotInitialized;
				    break;
			    case "0":
				    IsRewardCatch = false;
				    rewardResults = ElteTia.RewardResults.Fail;
				    break;
			    case "1":
				    IsRewardCatch = false;
				    rewardResults = ElteTia.RewardResults.success;
				    rewardsJson = JsonUtility.FromJson<RewardJson>(RewardResultJsonString);
				    break;
			    case "2":
				    rewardResults = ElteTia.RewardResults.Loading;
				    break;
		    }

		    
		    if (rewardResults != ElteTia.RewardResults.none && OnRewardEvent != null)
		    {
			    OnRewardEvent(rewardResults);
		    }
	    }
	}


	public event OnSetRewardEventDelegate OnSetRewardEvent;

    public delegate void OnSetRewardEventDelegate(SetRewardResults SetRewardResults);

    bool IsSetRewardCatch = false;
    private SetRewardResults setRewardResults = SetRewardResults.none;
    
    public void SetReward(string rewardId, string leagueId, string myCount)
    {
		if (!IsSetRewardCatch)
		{
			setRewardResults = SetRewardResults.none;
			
			if (!isInisialized)
			{
				Initialize();
			}
			
			if (isInisialized) {
				IsSetRewardCatch = true;
	            if (Application.platform == RuntimePlatform.Android)
	            {

		            AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
		            obvolixStarter.CallStatic("SetReward", rewardId, leagueId, myCount);
	            }
	            else
	            {
		            obvolixFunc.SetReward(rewardId, leagueId, myCount);
	            }
            } else {
            	setRewardResults = SetRewardResults.NotInitialized;
            }
		}
    }

    private void CheckSetRewardCatch() {
	    if (IsSetRewardCatch) {
		    string catchResult = "";

		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");//ایجاد دسترسی به کلاس پلاگین
			    catchResult = obvolixStarter.CallStatic<string>("SetRewardResult");

		    }
		    else
		    {
			    catchResult = obvolixFunc.SetRewardResult();

		    }

		    switch (catchResult)
		    {
			    case "-1":
				    IsSetRewardCatch = false;
				    setRewardResults = ElteTia.SetRewardResults.NotInitialized;
				    break;
			    case "0":
				    IsSetRewardCatch = false;
				    setRewardResults = ElteTia.SetRewardResults.Fail;
				    break;
			    case "-2":
				    IsSetRewardCatch = false;
				    setRewardResults = ElteTia.SetRewardResults.GetBefore;
				    break;
			    case "1":
				    IsSetRewardCatch = false;
				    setRewardResults = ElteTia.SetRewardResults.success;
				    break;
			    case "2":
				    setRewardResults = ElteTia.SetRewardResults.Loading;
				    break;
		    }

		    
		    if (setRewardResults != ElteTia.SetRewardResults.none && OnSetRewardEvent != null)
		    {
			    OnSetRewardEvent(setRewardResults);
		    }
	    }
	}

	public event OnCodeMoarefEventDelegate OnCodeMoarefEvent;

    public delegate void OnCodeMoarefEventDelegate(CodeMoarefResult cmResult);

    bool IsCodeMoaref = false;
    private CodeMoarefResult codeMoarefResult = CodeMoarefResult.none;
    
	public void SetCodeMoaref(string code)
	{
		if (!IsCodeMoaref) {
			codeMoarefResult = CodeMoarefResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("SetCodeMoaref", code);

		        }
		        else
		        {
			        obvolixFunc.SetCodeMoaref(code);
		        }
		        IsCodeMoaref = true;
	        } else {
	        	codeMoarefResult = CodeMoarefResult.NotInitialized;
	        }
		}
	}

	private void CheckCodeMoarefResult() {
		if (IsCodeMoaref) {
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("CodeMoarefResult");
			}
			else
			{
				result = obvolixFunc.CodeMoarefResult();
			}

			switch (result) {
				case "-1":
					codeMoarefResult = CodeMoarefResult.NotInitialized;
					IsCodeMoaref = false;
				break;
				case "-2":
					codeMoarefResult = CodeMoarefResult.RegisteredBefore;
					IsCodeMoaref = false;
				break;
				case "2":
					codeMoarefResult = CodeMoarefResult.Loading;
					IsCodeMoaref = true;
				break;
				case "-3":
					codeMoarefResult = CodeMoarefResult.Fail;
					IsCodeMoaref = false;
				break;
				case "-4":
					codeMoarefResult = CodeMoarefResult.MoarefNotExist;
					IsCodeMoaref = false;
				break;
				case "1":
					codeMoarefResult = CodeMoarefResult.success;
					IsCodeMoaref = false;
				break;
			}
			if (codeMoarefResult != CodeMoarefResult.none && OnCodeMoarefEvent != null)
				OnCodeMoarefEvent(codeMoarefResult);
		}
	}

	public event OnMoarefiCountEventDelegate OnMoarefiCountEvent;

    public delegate void OnMoarefiCountEventDelegate(MoarefiCountResult cmResult);

    bool IsMoarefCount = false;
    private MoarefiCountResult MoarefCountResult = MoarefiCountResult.none;
    
    public int MoarefiCount;
    public int MoarefiCountAppShare;
    public int MoarefiCountVideoShare;

	public void GetMoarefiCount() {
		if (!IsMoarefCount) {
			MoarefCountResult = MoarefiCountResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("GetMoarefiCount");

		        }
		        else
		        {
			        obvolixFunc.GetMoarefiCount();
		        }
		        IsMoarefCount = true;
	        } else {
	        	MoarefCountResult = MoarefiCountResult.NotInitialized;
	        }
		}
	}

	private void CheckGetMoarefiCount() {
		if (IsMoarefCount) {
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("GetMoarefiCountResult");
			}
			else
			{
				result = obvolixFunc.GetMoarefiCountResult();
			}

			switch (result) {
				case "-1":
					MoarefCountResult = MoarefiCountResult.NotInitialized;
					IsMoarefCount = false;
				break;
				case "2":
					MoarefCountResult = MoarefiCountResult.Loading;
					IsMoarefCount = true;
				break;
				case "-3":
					MoarefCountResult = MoarefiCountResult.Fail;
					IsMoarefCount = false;
				break;
				case "1":
					MoarefCountResult = MoarefiCountResult.success;
					IsMoarefCount = false;
				break;
			}
			if (MoarefCountResult != MoarefiCountResult.none && OnMoarefiCountEvent != null)
				OnMoarefiCountEvent(MoarefCountResult);
		}
	}

	public int GetMoarefiCountVal() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiCount =  obvolixStarter.CallStatic<int>("GetMoarefiCountVal");

	        return MoarefiCount;
        }
        else
        {
	        MoarefiCount =  obvolixFunc.GetMoarefiCountVal();
	        return MoarefiCount;
        }
	}

	public int GetMoarefiCountAppShareVal() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiCountAppShare =  obvolixStarter.CallStatic<int>("GetMoarefiCountAppShareVal");

	        return MoarefiCountAppShare;
        }
        else
        {
	        MoarefiCountAppShare =  obvolixFunc.GetMoarefiCountAppShareVal();
	        return MoarefiCountAppShare;
        }
	}

	public int GetMoarefiCountVideoShareVal() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiCountVideoShare =  obvolixStarter.CallStatic<int>("GetMoarefiCountVideoShareVal");

	        return MoarefiCountVideoShare;
        }
        else
        {
	        MoarefiCountVideoShare =  obvolixFunc.GetMoarefiCountVideoShareVal();
	        return MoarefiCountVideoShare;
        }
	}


	public event OnMoarefiCountAllEventDelegate OnMoarefiCountAllEvent;

    public delegate void OnMoarefiCountAllEventDelegate(MoarefiCountResult cmResult);

    bool IsMoarefCountAll = false;
    private MoarefiCountResult MoarefCountResultAll = MoarefiCountResult.none;
    
    public int MoarefiCountAll;
	public int MoarefiCountAllAppShare;
    public int MoarefiCountAllVideoShare;

	public void GetMoarefiCountAll() {
		if (!IsMoarefCountAll) {
			MoarefCountResultAll = MoarefiCountResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("GetMoarefiCountAll");

		        }
		        else
		        {
			        obvolixFunc.GetMoarefiCountAll();
		        }
		        IsMoarefCountAll = true;
	        } else {
	        	MoarefCountResultAll = MoarefiCountResult.NotInitialized;
	        }
		}
	}

	private void CheckGetMoarefiCountAll() {
		if (IsMoarefCountAll) {
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("GetMoarefiCountResultAll");
			}
			else
			{
				result = obvolixFunc.GetMoarefiCountResultAll();
			}

			switch (result) {
				case "-1":
					MoarefCountResultAll = MoarefiCountResult.NotInitialized;
					IsMoarefCountAll = false;
				break;
				case "2":
					MoarefCountResultAll = MoarefiCountResult.Loading;
					IsMoarefCountAll = true;
				break;
				case "-3":
					MoarefCountResultAll = MoarefiCountResult.Fail;
					IsMoarefCountAll = false;
				break;
				case "1":
					MoarefCountResultAll = MoarefiCountResult.success;
					IsMoarefCountAll = false;
				break;
			}
			if (MoarefCountResultAll != MoarefiCountResult.none && OnMoarefiCountAllEvent != null)
				OnMoarefiCountAllEvent(MoarefCountResultAll);
		}
	}

	public int GetMoarefiCountValAll() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiCountAll =  obvolixStarter.CallStatic<int>("GetMoarefiCountValAll");

	        return MoarefiCountAll;
        }
        else
        {
	        MoarefiCountAll =  obvolixFunc.GetMoarefiCountValAll();
	        return MoarefiCountAll;
        }
	}

	public int GetMoarefiCountValAllAppShare() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiCountAllAppShare =  obvolixStarter.CallStatic<int>("GetMoarefiCountValAllAppShare");

	        return MoarefiCountAllAppShare;
        }
        else
        {
	        MoarefiCountAllAppShare =  obvolixFunc.GetMoarefiCountValAllAppShare();
	        return MoarefiCountAllAppShare;
        }
	}

	public int GetMoarefiCountValAllVideoShare() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiCountAllVideoShare =  obvolixStarter.CallStatic<int>("GetMoarefiCountValAllVideoShare");

	        return MoarefiCountAllVideoShare;
        }
        else
        {
	        MoarefiCountAllVideoShare =  obvolixFunc.GetMoarefiCountValAllVideoShare();
	        return MoarefiCountAllVideoShare;
        }
	}

	public event OnMoarefiSetRewardEventDelegate OnMoarefiSetRewardEvent;

    public delegate void OnMoarefiSetRewardEventDelegate(MoarefiCountResult cmResult);

    bool IsMoarefSetReward = false;
    private MoarefiCountResult MoarefiSetRewardResult = MoarefiCountResult.none;
    
    public int MoarefiSetReward;
	public int MoarefiSetRewardAppShare;
    public int MoarefiSetRewardVideoShare;

	public void GetMoarefiSetReward() {
		if (!IsMoarefSetReward) {
			MoarefiSetRewardResult = MoarefiCountResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("GetMoarefiSetReward");

		        }
		        else
		        {
			        obvolixFunc.GetMoarefiSetReward();
		        }
		        IsMoarefSetReward = true;
	        } else {
	        	MoarefiSetRewardResult = MoarefiCountResult.NotInitialized;
	        }
		}
	}

	private void CheckGetMoarefiSetReward() {
		if (IsMoarefSetReward) {
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("GetMoarefiSetRewardResult");
			}
			else
			{
				result = obvolixFunc.GetMoarefiSetRewardResult();
			}

			switch (result) {
				case "-1":
					MoarefiSetRewardResult = MoarefiCountResult.NotInitialized;
					IsMoarefSetReward = false;
				break;
				case "2":
					MoarefiSetRewardResult = MoarefiCountResult.Loading;
					IsMoarefSetReward = true;
				break;
				case "-3":
					MoarefiSetRewardResult = MoarefiCountResult.Fail;
					IsMoarefSetReward = false;
				break;
				case "1":
					MoarefiSetRewardResult = MoarefiCountResult.success;
					IsMoarefSetReward = false;
				break;
			}
			if (MoarefiSetRewardResult != MoarefiCountResult.none && OnMoarefiSetRewardEvent != null)
				OnMoarefiSetRewardEvent(MoarefiSetRewardResult);
		}
	}

	public int GetMoarefiSetRewardCount() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiSetReward =  obvolixStarter.CallStatic<int>("GetMoarefiSetRewardCount");

	        return MoarefiSetReward;
        }
        else
        {
	        MoarefiSetReward =  obvolixFunc.GetMoarefiSetRewardCount();
	        return MoarefiSetReward;
        }
	}

	public int GetMoarefiSetRewardCountAppShare() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiSetRewardAppShare =  obvolixStarter.CallStatic<int>("GetMoarefiSetRewardCountAppShare");

	        return MoarefiSetRewardAppShare;
        }
        else
        {
	        MoarefiSetRewardAppShare =  obvolixFunc.GetMoarefiSetRewardCountAppShare();
	        return MoarefiSetRewardAppShare;
        }
	}

	public int GetMoarefiSetRewardCountVideoShare() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        MoarefiSetRewardVideoShare =  obvolixStarter.CallStatic<int>("GetMoarefiSetRewardCountVideoShare");

	        return MoarefiSetRewardVideoShare;
        }
        else
        {
	        MoarefiSetRewardVideoShare =  obvolixFunc.GetMoarefiSetRewardCountVideoShare();
	        return MoarefiSetRewardVideoShare;
        }
	}

	public event OnForgetPassAuthDelegate OnForgetPassAuthEvent;

    public delegate void OnForgetPassAuthDelegate(ForgetPassResult cmResult);

    bool isForgetPassAuth = false;
    public bool InputProblemForgetPass = false;
    private ForgetPassResult forgetPassResult = ForgetPassResult.none;
    
	public void ForgetPassAuth(string username, string answer)
	{
		InputProblemForgetPass = false;
		if (username.Trim() == "") {
			InputProblemForgetPass = true;
			forgetPassResult = ForgetPassResult.UserNameProblem;
			isForgetPassAuth = true;
		} else if (answer.Trim() == "") {
			InputProblemForgetPass = true;
			forgetPassResult = ForgetPassResult.SecurityQuestionProblem;
			isForgetPassAuth = true;
		} else if (!isForgetPassAuth) {
			forgetPassResult = ForgetPassResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("ForgetPassAuth", username, answer);

		        }
		        else
		        {
			        obvolixFunc.ForgetPassAuth(username, answer);
		        }
		        isForgetPassAuth = true;
	        } else {
	        	forgetPassResult = ForgetPassResult.NotInitialized;
	        }
		}
	}

    private void CheckForgetPassResult() {
    	if (InputProblemForgetPass) {
    		isForgetPassAuth = false;
		    InputProblemForgetPass = false;
		    if (OnForgetPassAuthEvent != null)
		    	OnForgetPassAuthEvent(forgetPassResult);
    	} else {
			if (isForgetPassAuth) {
				string result = "";
				
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("ForgetPassAuthResult");
				}
				else
				{
					result = obvolixFunc.ForgetPassAuthResult();
				}
				
				switch (result)
				{
					case "-1":
						forgetPassResult = ForgetPassResult.NotInitialized;
						isForgetPassAuth = false;
						break;
					case "2":
						forgetPassResult = ForgetPassResult.Loading;
						isForgetPassAuth = true;
						break;
					case "-3":
						forgetPassResult = ForgetPassResult.Fail;
						isForgetPassAuth = false;
						break;
					case "1":
						forgetPassResult = ForgetPassResult.success;
						SetData("ccp", "1", SyncType.Local);
						isForgetPassAuth = false;
						break;
				}
				if (forgetPassResult != ForgetPassResult.none && OnForgetPassAuthEvent != null)
					OnForgetPassAuthEvent(forgetPassResult);
        	}
        }
	}

	// Change Password

	public event OnSetPassDelegate OnSetPassEvent;

    public delegate void OnSetPassDelegate(SetPassResult cmResult);

    bool isSetPass = false;
    private bool InputProblemSetPass = false;
    private SetPassResult setPassResult = SetPassResult.none;
    
	public void SetPass(string pass)
	{
		string catchCCP = GetData("ccp");

		InputProblemSetPass = false;
		if (pass.Trim() == "") {
			InputProblemSetPass = true;
			setPassResult = SetPassResult.PassProblem;
			isSetPass = true;
		}
		if (catchCCP != "1") {
			InputProblemSetPass = true;
			setPassResult = SetPassResult.notAuthorized;
			isSetPass = true;
		} else if (!isSetPass) {
			setPassResult = SetPassResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("SetPass", pass);

		        }
		        else
		        {
			        obvolixFunc.SetPass(pass);
		        }
		        isSetPass = true;
	        } else {
	        	setPassResult = SetPassResult.NotInitialized;
	        }
		}
	}

    private void CheckSetPassResult() {
    	if (InputProblemSetPass) {
    		isSetPass = false;
		    InputProblemSetPass = false;
		    if (OnSetPassEvent != null)
		    	OnSetPassEvent(setPassResult);
    	} else {
			if (isSetPass) {
				string result = "";
				
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("SetPassResult");
				}
				else
				{
					result = obvolixFunc.SetPassResult();
				}
				
				switch (result)
				{
					case "-1":
						setPassResult = SetPassResult.NotInitialized;
						isSetPass = false;
						break;
					case "2":
						setPassResult = SetPassResult.Loading;
						isSetPass = true;
						break;
					case "-3":
						setPassResult = SetPassResult.Fail;
						isSetPass = false;
						break;
					case "1":
						setPassResult = SetPassResult.success;
						SetData("ccp", "0", SyncType.Local);
						isSetPass = false;
						break;
				}
				if (setPassResult != SetPassResult.none && OnSetPassEvent != null)
					OnSetPassEvent(setPassResult);
        	}
		}
		
	}







	// FORGET PASS WITH PHONE


	public event OnGetPassWithPhoneDelegate OnGetPassWithPhoneEvent;

    public delegate void OnGetPassWithPhoneDelegate(GetPassWithPhoneResult cmResult);

    bool isGetPassWithPhone = false;
    private bool InputProblemGetPassWithPhone = false;
    private GetPassWithPhoneResult getPassWithPhoneResult = GetPassWithPhoneResult.none;
    
    
	public void GetPassWithPhone(string PhoneNo)
	{
		InputProblemGetPassWithPhone = false;
		if (PhoneNo.Trim() == "") {
			InputProblemGetPassWithPhone = true;
			getPassWithPhoneResult = GetPassWithPhoneResult.PhoneNoProblem;
			isGetPassWithPhone = true;
        } else if (PhoneNo.Trim().Length != 11) {
        	InputProblemGetPassWithPhone = true;
			getPassWithPhoneResult = GetPassWithPhoneResult.PhoneNoProblem;
			isGetPassWithPhone = true;
        } else if (PhoneNo.Trim()[0] != '0') {
        	InputProblemGetPassWithPhone = true;
			getPassWithPhoneResult = GetPassWithPhoneResult.PhoneNoProblem;
			isGetPassWithPhone = true;
        } else if (!isGetPassWithPhone) {
			getPassWithPhoneResult = GetPassWithPhoneResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("GetPassWithPhone", PhoneNo);

		        }
		        else
		        {
			        obvolixFunc.GetPassWithPhone(PhoneNo);
		        }
		        isGetPassWithPhone = true;
	        } else {
	        	getPassWithPhoneResult = GetPassWithPhoneResult.NotInitialized;
	        }
		}
    }
	
    private void CheckGetPassWithPhoneResult() {
    	if (InputProblemGetPassWithPhone) {
    		isGetPassWithPhone = false;
    		InputProblemGetPassWithPhone = false;
		    if (OnGetPassWithPhoneEvent != null)
		    	OnGetPassWithPhoneEvent(getPassWithPhoneResult);
    	} else {
			if (isGetPassWithPhone) {
				string result = "";

				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("GetPassWithPhoneResult");
				}
				else
				{
					result = obvolixFunc.GetPassWithPhoneResult();
				}
				
				switch (result)
				{
					case "-1":
						getPassWithPhoneResult = GetPassWithPhoneResult.NotInitialized;
						isGetPassWithPhone = false;
						break;
					case "2":
						getPassWithPhoneResult = GetPassWithPhoneResult.Loading;
						isGetPassWithPhone = true;
						break;
					case "-3":
						getPassWithPhoneResult = GetPassWithPhoneResult.Fail;
						isGetPassWithPhone = false;
						break;
					case "1":
						getPassWithPhoneResult = GetPassWithPhoneResult.success;
						isGetPassWithPhone = false;
						break;
				}
				if (getPassWithPhoneResult != GetPassWithPhoneResult.none && OnGetPassWithPhoneEvent != null)
					OnGetPassWithPhoneEvent(getPassWithPhoneResult);
        	}
		}
	}









	// FORGET PASS WITH MAIL


	public event OnGetPassWithMailDelegate OnGetPassWithMailEvent;

    public delegate void OnGetPassWithMailDelegate(GetPassWithMailResult cmResult);

    bool isGetPassWithMail = false;
    private bool InputProblemGetPassWithMail = false;
    private GetPassWithMailResult getPassWithMailResult = GetPassWithMailResult.none;
    
    
	public void GetPassWithMail(string email, bool IsPersian)
	{
		InputProblemGetPassWithMail = false;
		if (email.Trim() == "") {
			InputProblemGetPassWithMail = true;
			getPassWithMailResult = GetPassWithMailResult.EmailProblem;
			isGetPassWithMail = true;
        } else if (email.Trim().Contains("@") == false) {
        	InputProblemGetPassWithMail = true;
			getPassWithMailResult = GetPassWithMailResult.EmailProblem;
			isGetPassWithMail = true;
        } else if (!isGetPassWithMail) {
			getPassWithMailResult = GetPassWithMailResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
		        if (Application.platform == RuntimePlatform.Android)
		        {
			        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			        obvolixStarter.CallStatic("GetPassWithMail", email, IsPersian);

		        }
		        else
		        {
			        obvolixFunc.GetPassWithMail(email, IsPersian);
		        }
		        isGetPassWithMail = true;
	        } else {
	        	getPassWithMailResult = GetPassWithMailResult.NotInitialized;
	        }
		}
    }
	
    private void CheckGetPassWithMailResult() {
    	if (InputProblemGetPassWithMail) {
    		isGetPassWithMail = false;
    		InputProblemGetPassWithMail = false;
		    if (OnGetPassWithMailEvent != null)
		    	OnGetPassWithMailEvent(getPassWithMailResult);
    	} else {
			if (isGetPassWithMail) {
				string result = "";
				
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("GetPassWithMailResult");
				}
				else
				{
					result = obvolixFunc.GetPassWithMailResult();
				}
				
				switch (result)
				{
					case "-1":
						getPassWithMailResult = GetPassWithMailResult.NotInitialized;
						isGetPassWithMail = false;
						break;
					case "2":
						getPassWithMailResult = GetPassWithMailResult.Loading;
						isGetPassWithMail = true;
						break;
					case "-3":
						getPassWithMailResult = GetPassWithMailResult.Fail;
						isGetPassWithMail = false;
						break;
					case "1":
						getPassWithMailResult = GetPassWithMailResult.success;
						isGetPassWithMail = false;
						break;
				}
				if (getPassWithMailResult != GetPassWithMailResult.none && OnGetPassWithMailEvent != null)
					OnGetPassWithMailEvent(getPassWithMailResult);
        	}
		}
	}














	// CHANGE Username

	public event OnChangeUsernameDelegate OnChangeUsernameEvent;

    public delegate void OnChangeUsernameDelegate(ChangeUsernameResult cmResult);

    bool isChangeUsername = false;
    private bool InputProblemChangeUsername = false;
    private ChangeUsernameResult changeUsernameResult = ChangeUsernameResult.none;
    
	public void ChangeUsername(string username)
	{

		if (CheckLogin()) {
			InputProblemChangeUsername = false;
			if (username.Trim() == "") {
				InputProblemChangeUsername = true;
				changeUsernameResult = ChangeUsernameResult.UserNameProblem;
				isChangeUsername = true;
			} else if (!isChangeUsername) {
				changeUsernameResult = ChangeUsernameResult.none;

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						obvolixStarter.CallStatic("ChangeUsername", username);
					}
					else
					{
						obvolixFunc.ChangeUsername(username);
					}
					isChangeUsername = true;
				} else {
					changeUsernameResult = ChangeUsernameResult.NotInitialized;
				}
			}
        } else {
        	InputProblemChangeUsername = true;
        	changeUsernameResult = ChangeUsernameResult.mustLogin;
        	isChangeUsername = true;
        }
    }

    private void CheckChangeUsernameResult() {
    	if (InputProblemChangeUsername) {
    		isChangeUsername = false;
		    InputProblemChangeUsername = false;
		    if (OnChangeUsernameEvent != null)
		    	OnChangeUsernameEvent(changeUsernameResult);
    	} else {
			if (isChangeUsername) {
				string result = "";
				
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("ChangeUsernameResult");
				}
				else
				{
					result = obvolixFunc.ChangeUsernameResult();
				}
				
				switch (result)
				{
					case "-1":
						changeUsernameResult = ChangeUsernameResult.NotInitialized;
						isChangeUsername = false;
						break;
					case "2":
						changeUsernameResult = ChangeUsernameResult.Loading;
						isChangeUsername = true;
						break;
					case "-3":
						changeUsernameResult = ChangeUsernameResult.Fail;
						isChangeUsername = false;
						break;
					case "-2":
						changeUsernameResult = ChangeUsernameResult.Exsist;
						isChangeUsername = false;
						break;
					case "1":
						changeUsernameResult = ChangeUsernameResult.success;
						isChangeUsername = false;
						break;
				}
				if (changeUsernameResult != ChangeUsernameResult.none && OnChangeUsernameEvent != null)
					OnChangeUsernameEvent(changeUsernameResult);
        	}
		}
	}













	// ثبت شماره موبایل کاربر

	public event OnSetPhoneNoDelegate OnSetPhoneNoEvent;

    public delegate void OnSetPhoneNoDelegate(SetPhoneNoResult cmResult);

    bool isSetPhoneNo = false;
    private bool InputProblemSetPhoneNo = false;
    private SetPhoneNoResult setPhoneNoResult = SetPhoneNoResult.none;
    
	public void SetPhoneNo(string phoneno)
	{
		if (CheckLogin()) {
			InputProblemSetPhoneNo = false;
			if (phoneno.Trim() == "") {
				InputProblemSetPhoneNo = true;
				setPhoneNoResult = SetPhoneNoResult.PhoneNoProblem;
				isSetPhoneNo = true;
	        } else if (phoneno.Trim().Length != 11) {
	        	InputProblemSetPhoneNo = true;
				setPhoneNoResult = SetPhoneNoResult.PhoneNoProblem;
				isSetPhoneNo = true;
	        } else if (phoneno.Trim()[0] != '0') {
	        	InputProblemSetPhoneNo = true;
				setPhoneNoResult = SetPhoneNoResult.PhoneNoProblem;
				isSetPhoneNo = true;
	        } else if (!isSetPhoneNo) {
				setPhoneNoResult = SetPhoneNoResult.none;

				if (!isInisialized)
				{
					Initialize();
				}
				if (isInisialized) {
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
						obvolixStarter.CallStatic("SetPhoneNo", phoneno);
					}
					else
					{
						obvolixFunc.SetPhoneNo(phoneno);
					}
					isSetPhoneNo = true;
				} else {
					setPhoneNoResult = SetPhoneNoResult.NotInitialized;
				}
			}
        } else {
        	InputProblemSetPhoneNo = true;
        	setPhoneNoResult = SetPhoneNoResult.mustLogin;
        	isSetPhoneNo = true;
        }
    }

    private void CheckSetPhoneNoResult() {
    	if (InputProblemSetPhoneNo) {
    		isSetPhoneNo = false;
		    InputProblemSetPhoneNo = false;
		    if (OnSetPhoneNoEvent != null)
		    	OnSetPhoneNoEvent(setPhoneNoResult);
    	} else {
			if (isSetPhoneNo) {
				string result = "";
				
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					result = obvolixStarter.CallStatic<string>("SetPhoneNoResult");
				}
				else
				{
					result = obvolixFunc.SetPhoneNoResult();
				}
				
				switch (result)
				{
					case "-1":
						setPhoneNoResult = SetPhoneNoResult.NotInitialized;
						isSetPhoneNo = false;
						break;
					case "2":
						setPhoneNoResult = SetPhoneNoResult.Loading;
						isSetPhoneNo = true;
						break;
					case "-3":
						setPhoneNoResult = SetPhoneNoResult.Fail;
						isSetPhoneNo = false;
						break;
					case "-2":
						setPhoneNoResult = SetPhoneNoResult.Exsist;
						isSetPhoneNo = false;
						break;
					case "1":
						SetData("ccpn","1",SyncType.Local);
						setPhoneNoResult = SetPhoneNoResult.success;
						isSetPhoneNo = false;
						break;
				}
				if (setPhoneNoResult != SetPhoneNoResult.none && OnSetPhoneNoEvent != null)
					OnSetPhoneNoEvent(setPhoneNoResult);
        	}
		}
		
	}










	// CHECK Set Phone No code

	public void SetPhoneNoCheckCodeTaied(string CodeTaied) {
		IsGetCodeTaiedSetPhoneNo = true;
        if (Application.platform == RuntimePlatform.Android)
        {
	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
	        obvolixStarter.CallStatic("SetPhoneNoCheckCodeTaied", CodeTaied);
        }
        else
        {
	        obvolixFunc.SetPhoneNoCheckCodeTaied(CodeTaied);
        }
    }
    
    bool IsGetCodeTaiedSetPhoneNo = false;
    private CodeTaiedResult codeTaiedResultSetPhoneNo = CodeTaiedResult.none;
    
    
    public event OnCodeTaieSetPhoneNoEventDelegate OnCodeTaiedSetPhoneNoEvent;
    
    public delegate void OnCodeTaieSetPhoneNoEventDelegate(CodeTaiedResult CodeTaiedResult);
    private void SetPhoneNoCheckCodeTaiedResult() {
	    if (IsGetCodeTaiedSetPhoneNo) {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("SetPhoneNoCheckCodeTaiedResult");
		    }
		    else
		    {
			    result = obvolixFunc.SetPhoneNoCheckCodeTaiedResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    IsGetCodeTaiedSetPhoneNo = false;
				    codeTaiedResultSetPhoneNo = CodeTaiedResult.NotInitialized;
				    break;
			    case "1":
				    IsGetCodeTaiedSetPhoneNo = false;
				    codeTaiedResultSetPhoneNo = CodeTaiedResult.success;
				    break;
			    case "2":
				    codeTaiedResultSetPhoneNo = CodeTaiedResult.Loading;
				    break;
			    case "-2":
				    IsGetCodeTaiedSetPhoneNo = false;
				    codeTaiedResultSetPhoneNo = CodeTaiedResult.Fail;
				    break;
			    case "-3":
				    IsGetCodeTaiedSetPhoneNo = false;
				    codeTaiedResultSetPhoneNo = CodeTaiedResult.Fail;
				    break;
			    case "-4":
				    IsGetCodeTaiedSetPhoneNo = false;
				    codeTaiedResultSetPhoneNo = CodeTaiedResult.Incorrect;
				    break;
		    }
		    if (codeTaiedResultSetPhoneNo != CodeTaiedResult.none && OnCodeTaiedSetPhoneNoEvent != null)
		    {
			    OnCodeTaiedSetPhoneNoEvent(codeTaiedResultSetPhoneNo);
		    }
	    }

	}

	// LOGOUT

	public event OnLogOutEventDelegate OnLogOutEvent;

    public delegate void OnLogOutEventDelegate(LogOutResult LogOutResult);

    bool IsLogOut = false;
    private LogOutResult logOutResult = LogOutResult.none;
    
	public void LogOut()
	{
		if (!IsLogOut) {
			logOutResult = LogOutResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				IsLogOut = true;
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("LogOut");
				}
				else
				{
					obvolixFunc.LogOut();
				}
			} else {
				logOutResult = LogOutResult.NotInitialized;
			}
		}
	}

	private void CheckLogOutResult() {
		if (!isInisialized)
		{
			Initialize();
		}
		if (IsLogOut) {
			string result = "";
			
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("LogOutResult");
			}
			else
			{
				result = obvolixFunc.LogOutResult();
			}
			
			switch (result)
			{
				case "-1":
					IsLogOut = false;
					logOutResult = LogOutResult.NotInitialized;
					break;
				case "2":
					logOutResult = LogOutResult.Loading;
					break;
				case "-2":
					IsLogOut = false;
					logOutResult = LogOutResult.Fail;
					break;
				case "-3":
					IsLogOut = false;
					logOutResult = LogOutResult.MustLogIn;
					break;
				case "1":
					IsLogOut = false;
					logOutResult = LogOutResult.success;
					break;
			}
			if (logOutResult != LogOutResult.none && OnLogOutEvent != null)
				OnLogOutEvent(logOutResult);
		}
	}

	// FORCE UPDATE

	public event OnForceUpdateDelegate OnForceUpdateEvent;

    public delegate void OnForceUpdateDelegate(ForceUpdateResult Result);

    bool IsForceUpdate = false;
    private ForceUpdateResult forceUpdateResult = ForceUpdateResult.none;
    
	public void ForceUpdate()
	{
		if (!IsForceUpdate) {
			forceUpdateResult = ForceUpdateResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				IsForceUpdate = true;
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("CheckForceUpdate");
				}
				else
				{
					obvolixFunc.ForceUpdate();
				}
			} else {
				forceUpdateResult = ForceUpdateResult.NotInitialized;
			}
		}
	}

	private void CheckForceUpdateResult() {
		if (!isInisialized)
		{
			Initialize();
		}
		if (IsForceUpdate) {
			string result = "";
			
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("ForceUpdateResult");
			}
			else
			{
				result = obvolixFunc.ForceUpdateResult();
			}
			
			switch (result)
			{
				case "-1":
					IsForceUpdate = false;
					forceUpdateResult = ForceUpdateResult.NotInitialized;
					break;
				case "2":
					forceUpdateResult = ForceUpdateResult.Loading;
					break;
				case "-2":
					IsForceUpdate = false;
					forceUpdateResult = ForceUpdateResult.Fail;
					break;
				case "1":
					IsForceUpdate = false;
					forceUpdateResult = ForceUpdateResult.success;
					break;
			}
			if (forceUpdateResult != ForceUpdateResult.none && OnForceUpdateEvent != null)
				OnForceUpdateEvent(forceUpdateResult);
		}
	}

	public string GetServerLastVersion() {
        string version = "";
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			version = obvolixStarter.CallStatic<string>("GetServerLastVersion");
		}
		else
		{
			version = obvolixFunc.GetServerLastVersion();
		}
        return version;
    }

    public string GetDownloadLink() {
        string link = "";
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			link = obvolixStarter.CallStatic<string>("GetDownloadLink");
		}
		else
		{
			link = obvolixFunc.GetDownloadLink();
		}
        return link;
    }

	// REGISTER CODE

	public event OnRegisterCodeChangeDelegate RegisterCode_RegisterCodeEvent;

    public delegate void OnRegisterCodeChangeDelegate(RegisterCodeResult cmResult);

    bool IsRegisterCode = false;
    private RegisterCodeResult registerCodeResult = RegisterCodeResult.none;
    
	public void RegisterCode_Register(string regCode, string PhoneNo)
	{
		if (!IsRegisterCode) {
			IsRegisterCode = true;
			registerCodeResult = RegisterCodeResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("RegisterCode_Register", regCode, PhoneNo);

				}
				else
				{
					obvolixFunc.RegisterCode_Register(regCode, PhoneNo);
				}
			} else {
				registerCodeResult = RegisterCodeResult.NotInitialized;
			}
		}
	}

    private void RegisterCode_RegisterResult() {
		if (IsRegisterCode) {
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("RegisterCode_RegisterResult");
			}
			else
			{
				result = obvolixFunc.RegisterCode_RegisterResult();
			}

			switch (result)
			{
				case "-1":
					registerCodeResult = RegisterCodeResult.NotInitialized;
					IsRegisterCode = false;
					break;
				case "-2":
					registerCodeResult = RegisterCodeResult.UsedCode;
					IsRegisterCode = true;
					break;
				case "-3":
					registerCodeResult = RegisterCodeResult.WrongCode;
					IsRegisterCode = false;
					break;
				case "-4":
					registerCodeResult = RegisterCodeResult.Fail;
					IsRegisterCode = false;
					break;
				case "2":
					registerCodeResult = RegisterCodeResult.Loading;
					IsRegisterCode = true;
					break;
				case "1":
					registerCodeResult = RegisterCodeResult.success;
					IsRegisterCode = false;
					break;
			}
			if (registerCodeResult != RegisterCodeResult.none && RegisterCode_RegisterCodeEvent != null)
			{
				RegisterCode_RegisterCodeEvent(registerCodeResult);
			}
		}

	}

	// Check REGISTER CODE TAIED
	public event OnRegisterCode_CodeTaiedEventDelegate RegisterCode_OnCodeTaiedEvent;

    public delegate void OnRegisterCode_CodeTaiedEventDelegate(CodeTaiedResult Result);

    bool RegisterCode_IsGetCodeTaied = false;

	public void RegisterCode_CheckCodeTaied(string CodeTaied) {
		if (!RegisterCode_IsGetCodeTaied) {
			RegisterCode_IsGetCodeTaied = true;
			codeTaiedResult = CodeTaiedResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("RegisterCode_CheckCodeTaied", CodeTaied);

				}
				else
				{
					obvolixFunc.RegisterCode_CheckCodeTaied(CodeTaied);
				}
			} else {
				codeTaiedResult = CodeTaiedResult.NotInitialized;
			}
		}
    }
    
    private void RegisterCode_CheckCodeTaiedResult() {
	    if (RegisterCode_IsGetCodeTaied) {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("RegisterCode_CheckCodeTaiedResult");
		    }
		    else
		    {
			    result = obvolixFunc.RegisterCode_CheckCodeTaiedResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    RegisterCode_IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.NotInitialized;
				    break;
			    case "1":
				    RegisterCode_IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.success;
				    break;
			    case "2":
				    codeTaiedResult = CodeTaiedResult.Loading;
				    break;
			    case "-2":
				    RegisterCode_IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.Fail;
				    break;
			    case "-3":
				    RegisterCode_IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.Fail;
				    break;
			    case "-4":
				    RegisterCode_IsGetCodeTaied = false;
				    codeTaiedResult = CodeTaiedResult.Incorrect;
				    break;
		    }
		    if (codeTaiedResult != CodeTaiedResult.none && RegisterCode_OnCodeTaiedEvent != null)
		    {
			    RegisterCode_OnCodeTaiedEvent(codeTaiedResult);
		    }
	    }

	}

	// Resend REGISTER CODE TAIED
	public event OnRegisterCode_ResendCodeEventDelegate RegisterCode_OnResendCodeTaiedEvent;

    public delegate void OnRegisterCode_ResendCodeEventDelegate(RegisterCode_ResendCodeResult Result);

    bool registerCode_resendCodeTaied = false;

	public int RegisterCode_GetDelayNeeded() {
		if (Application.platform == RuntimePlatform.Android)
        {

	        AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");

	        return obvolixStarter.CallStatic<int>("RegisterCode_GetDelayNeededForResendCode");
        }
        else
        {
	        return obvolixFunc.RegisterCode_GetDelayNeededForResendCode();
        }
	}

	public void RegisterCode_ResendCodeTaied() {
		if (!registerCode_resendCodeTaied) {
			registerCode_resendCodeTaied = true;
			resendCodeResult = RegisterCode_ResendCodeResult.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("RegisterCode_ResendCodeTaied");

				}
				else
				{
					obvolixFunc.RegisterCode_ResendCodeTaied();
				}
			} else {
				resendCodeResult = RegisterCode_ResendCodeResult.NotInitialized;
			}
		}
    }
    private RegisterCode_ResendCodeResult resendCodeResult = RegisterCode_ResendCodeResult.none;

    private void RegisterCode_ResendCodeTaiedResult() {
	    if (registerCode_resendCodeTaied) {
		    string result = "";
		    if (Application.platform == RuntimePlatform.Android)
		    {
			    AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			    result = obvolixStarter.CallStatic<string>("RegisterCode_ResendCodeTaiedResult");
		    }
		    else
		    {
			    result = obvolixFunc.RegisterCode_ResendCodeTaiedResult();
		    }

		    switch (result)
		    {
			    case "-1":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.NotInitialized;
				    break;
			    case "2":
				    resendCodeResult = RegisterCode_ResendCodeResult.Loading;
				    break;
			    case "-2":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.UsedCode;
				    break;
			    case "-3":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.WrongCode;
				    break;
			    case "-4":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.Fail;
				    break;
			    case "-5":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.MustWait;
				    break;
			    case "-6":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.MustWait;
				    break;
			    case "1":
				    registerCode_resendCodeTaied = false;
				    resendCodeResult = RegisterCode_ResendCodeResult.success;
				    break;
		    }
		    if (resendCodeResult != RegisterCode_ResendCodeResult.none && RegisterCode_OnResendCodeTaiedEvent != null)
		    {
			    RegisterCode_OnResendCodeTaiedEvent(resendCodeResult);
		    }
	    }

	}

	// REGISTER CHECK CODE

	public event OnCheckRegisterCodeEventDelegate RegisterCode_CheckRegisterCodeEvent;

    public delegate void OnCheckRegisterCodeEventDelegate(checkRegisterCodeResults Result);

    bool IsCheckRegisterCode = false;

	private checkRegisterCodeResults checkRegisterCodeResult = checkRegisterCodeResults.none;
	public void RegisterCode_CheckRegister()
	{
		if (!IsCheckRegisterCode) {
			IsCheckRegisterCode = true;
			checkRegisterCodeResult = checkRegisterCodeResults.none;

			if (!isInisialized)
			{
				Initialize();
			}
	        if (isInisialized) {
				if (Application.platform == RuntimePlatform.Android)
				{
					AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
					obvolixStarter.CallStatic("RegisterCode_CheckCode");

				}
				else
				{
					obvolixFunc.RegisterCode_CheckCode();
				}
			} else {
				checkRegisterCodeResult = checkRegisterCodeResults.NotInitialized;
			}
		}
	}

    private void RegisterCode_CheckRegisterResult() {
		if (IsCheckRegisterCode) {
			string result = "";
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
				result = obvolixStarter.CallStatic<string>("RegisterCode_CheckCodeResult");
			}
			else
			{
				result = obvolixFunc.RegisterCode_CheckCodeResult();
			}

			switch (result)
			{
				case "-1":
					checkRegisterCodeResult = checkRegisterCodeResults.NotInitialized;
					IsCheckRegisterCode = false;
					break;
				case "-2":
					checkRegisterCodeResult = checkRegisterCodeResults.notRegistered;
					IsCheckRegisterCode = false;
					break;
				case "-3":
					checkRegisterCodeResult = checkRegisterCodeResults.Fail;
					IsCheckRegisterCode = false;
					break;
				case "2":
					checkRegisterCodeResult = checkRegisterCodeResults.Loading;
					IsCheckRegisterCode = true;
					break;
				case "1":
					checkRegisterCodeResult = checkRegisterCodeResults.success;
					IsCheckRegisterCode = false;
					break;
			}
			if (checkRegisterCodeResult != checkRegisterCodeResults.none && RegisterCode_CheckRegisterCodeEvent != null)
			{
				RegisterCode_CheckRegisterCodeEvent(checkRegisterCodeResult);
			}
		}
	}

	// Other Functions

	// GET DEVICE UNIQUE ID


	public string GetDeviceUniqueId()
	{
		string uniqueId = "";
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			uniqueId = obvolixStarter.CallStatic<string>("GetDeviceUniqueId");
			}
		else
		{
			uniqueId = obvolixFunc.GetDeviceUniqueId();
		}
		return uniqueId;
	}


	public void ShareApp(string Subject, string ShareText)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass obvolixStarter = new AndroidJavaClass("arp.com.obvolix.starter");
			obvolixStarter.CallStatic("ShareApp", Subject, ShareText);
		}else
		{
			
		}
	}
}
