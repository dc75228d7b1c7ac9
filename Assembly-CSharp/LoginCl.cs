/*
 * Runs three sign-in paths against the game server and reports each outcome as a string code that
 * the caller polls. LoginUser and LoginUserWithMail post an encrypted phone number or email to
 * CheckPhone.php or CheckMail.php. On success they keep the returned cTaied value in act15.arp,
 * and LoginCheckCodeTaied later compares a user-entered code with it. On a match it posts the
 * saved phone or email to LoginUser.php and stores the returned profile. LoginUserWithPass posts
 * username and password to LoginUser.php in one step. All paths share state on the ObvolixFunc of
 * the same GameObject, and the caller polls LoginResult or LoginCheckCodeTaiedResult until a final
 * code comes back.
 */
using System.Collections; using UnityEngine.Networking; using System; using UnityEngine; using ObvoLix; using CryptoHelperClSln;

public class LoginCl : MonoBehaviour
{

	/// <summary>
	/// IsLoginBeg marks a request that was started and not yet reported, and IsLogin becomes true
	/// once LoginRes holds its final code. LoginResult reads both and clears IsLoginBeg after it
	/// reports.
	/// </summary>
	private bool IsLogin=false;
	private bool IsLoginBeg=false;
	/// <summary>
	/// Holds "2" while a request is in flight and the final code afterwards. "5" is set only when
	/// IsLogined already reports a stored session, and no request is sent in that case.
	/// </summary>
	public string LoginRes="-1"; 

	/// <summary>
	/// Same started, finished and result trio as above, for the code check step;
	/// LoginCheckCodeTaiedResult reads it.
	/// </summary>
	public bool IsCheckCodeTaiedLogin=false;
	public bool IsCheckCodeTaiedBegLogin=false;
	public string CheckCodeTaiedResultLogin="-1";

	/// <summary>
	/// Fetched again at every entry point, so this component must sit on the GameObject that
	/// carries ObvolixFunc; ObvolixFunc's AddComponent wrappers place it there.
	/// </summary>
	ObvolixFunc func;
	/// <summary>
	/// Resets the flags and the shared withPass and withMail mode before anything else, because
	/// LoginCheckCodeTaied later chooses the phone or mail file by withMail.
	/// </summary>
	public void LoginUser(string phoneno){ 
		func=GetComponent<ObvolixFunc>();
		IsLogin=false;
		IsLoginBeg=true;
		func.withPass = false;
		func.withMail = false;
		if(func.IsLogined()){

			LoginRes="5";
			IsLogin=true;
			IsLoginBeg=true;

		}
		else 
		{
			StartCoroutine(_LoginUser(phoneno));
		}
	}

	/// <summary>
	/// Encrypts the phone number and posts it to CheckPhone.php with the stored player id, the api
	/// key and the device fields, then turns the decrypted reply into LoginRes.
	/// </summary>
	IEnumerator _LoginUser(string phoneno){
	func=GetComponent<ObvolixFunc>();
	IsLoginBeg=true;
		if(func.IsLogined()){
			LoginRes="5";
			IsLogin=true;
		}
		else
		{
		// Records Time.time at the moment of sending and allows a resend, in shared ObvolixFunc
		// fields, before the request goes out.
		func.startTimeCodeTaied = Time.time; 
		func.CanSendCodeTaied = true;
		// Pending value; LoginResult reports "2" for as long as IsLogin stays false.
		LoginRes="2";
		WWWForm frm =new WWWForm();

		// readFile gives "" for a missing file, so an unregistered device sends an empty playerId.
		// The api key file is the one writeIdFile writes.
		func.playerId=func.readFile(func.FolderPathDt,"pid15.arp");
		func.apiKey=func.readFile(func.FolderPathDt,Application.companyName+Application.productName+".arp");
		// Saved so that LoginCheckCodeTaied can send the same number again without the caller
		// passing it.
		func.writeFile(func.FolderPathDt,"ppnt15.arp",phoneno);


		string DataToSend=CryptoHelper.Encrypt(phoneno);

		string imei =SystemInfo.deviceUniqueIdentifier;
		string BRAND = SystemInfo.deviceName;
		string MODEL =SystemInfo.deviceModel;
		// md is ObvolixFunc.md5 of the three device strings joined in this order, so one device
		// always produces the same value.
		string md=func.md5(imei+BRAND+MODEL);

		frm.AddField("data", DataToSend);
		frm.AddField("playerId", func.playerId);
		frm.AddField("apikey", func.apiKey);
		frm.AddField("imei", imei);
		frm.AddField("BRAND", BRAND);
		frm.AddField("MODEL", MODEL);
		frm.AddField("md", md);

		frm.AddField("l", "1");
		// The tick count in ttnc and in the query string changes on every call. Together with the
		// no-cache headers, this keeps a cached reply from being reused.
		frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
		using UnityWebRequest www =UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/"+func.WebVersion+"/CheckPhone.php?t=" + DateTime.Now.Ticks.ToString(), frm);
		www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
		www.SetRequestHeader("Pragma", "no-cache");
		// Stops UnityWebRequest from sending an Expect: 100-continue header with the form.
		www.useHttpContinue=false;
		yield return www.SendWebRequest();
if(func.isDebug){ 
	Debug.Log("CheckPhone.php:"+www.downloadHandler.text);
						}
		
		// Whatever the reply, the in-memory player id is now "none"; this step never takes an id
		// from the response.
		func.playerId="none";
		// An empty or whitespace-only body goes straight to "-4".
		if(www.downloadHandler.text.Trim()!="")
		{
			string res=CryptoHelper.Decrypt(www.downloadHandler.text);
			if(func.isDebug){
	Debug.Log("CheckPhone.php: res "+res);
							}
			// Keeps the text up to and including the last '}', dropping anything the decryption
			// leaves after the JSON. With no '}', LastIndexOf gives -1 and res becomes "", which
			// then fails the pid test and gives "-4".
			res=res.Substring(0,res.LastIndexOf("}")+1);
		if(res.Contains("pid"))
		{
		ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
		func.CodeTaied= N["cTaied"].Value;
		// A cTaied that is not an integer counts as -2. Examples: "abc" gives -2 and LoginRes
		// "-2"; "-4" gives "-3"; "4821" gives "1", and that value is saved to act15.arp for the
		// check step.
		int ct=int.TryParse(func.CodeTaied,out int code)?code:-2;
		if(ct==-2)
        {
			LoginRes="-2";
        }
		else
		if(ct==-3)
		{
			LoginRes="-3";
		}
		else
		if(ct==-4)
		{
			LoginRes="-3";
		}
		else
		{
			LoginRes="1";
			func.writeFile(func.FolderPathDt,"act15.arp",func.CodeTaied);
		}
		}
		else
		{
			LoginRes="-4";
		}
		}
		else
			{
				LoginRes="-4";
			}
		// Set after every branch, including both "-4" cases, so a poller always sees the request
		// finish once a reply arrives.
		IsLogin=true;
		}



		// All result fields are final before this wait, so pollers do not depend on it.
		yield return new WaitForFixedUpdate();
	}

	
	




	/// <summary>
	/// Same as LoginUser but switches on mail mode and stores the mail language: "fa" when
	/// IsPersian is true, "en" otherwise. _LoginUserWithMail sends that value as lang.
	/// </summary>
	public void LoginUserWithMail(string email,bool IsPersian){ 
		func=GetComponent<ObvolixFunc>();
		IsLogin=false;
		IsLoginBeg=true;
		func.withPass = false;
		func.withMail = true;
		string lang="fa";
		if(!IsPersian){
			lang="en";
		}
		func.mailLang=lang;
		if(func.IsLogined()){
			LoginRes="5";
			IsLogin=true;
			IsLoginBeg=true;
		}
		else 
		{
			StartCoroutine(_LoginUserWithMail(email));
		}
	}

/// <summary>
/// Mirrors the phone coroutine but targets CheckMail.php. It adds the lang field and saves the
/// address to ppnte15.arp instead of ppnt15.arp.
/// </summary>
IEnumerator _LoginUserWithMail(string email){
	func=GetComponent<ObvolixFunc>();
	IsLoginBeg=true;
if(func.IsLogined()){
	LoginRes="5";
	IsLogin=true;
		}

	else
		{

func.startTimeCodeTaied = Time.time; 

		func.CanSendCodeTaied = true;

		LoginRes="2";
		WWWForm frm =new WWWForm();

		
		func.playerId=func.readFile(func.FolderPathDt,"pid15.arp");
		func.apiKey=func.readFile(func.FolderPathDt,Application.companyName+Application.productName+".arp");
		func.writeFile(func.FolderPathDt,"ppnte15.arp",email);


		string DataToSend=CryptoHelper.Encrypt(email);

		string imei =SystemInfo.deviceUniqueIdentifier;
		string BRAND = SystemInfo.deviceName;
		string MODEL =SystemInfo.deviceModel;
		string md=func.md5(imei+BRAND+MODEL);

		frm.AddField("data", DataToSend);
		frm.AddField("playerId", func.playerId);
		frm.AddField("apikey", func.apiKey);
		frm.AddField("imei", imei);
		frm.AddField("BRAND", BRAND);
		frm.AddField("MODEL", MODEL);
		frm.AddField("md", md);
		frm.AddField("lang", func.mailLang);
		frm.AddField("l", "1");
		frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
		using UnityWebRequest www =  UnityWebRequest.Post("http://"+ func.ServerName + "/GamesData/ObvoLix/"+func.WebVersion+"/CheckMail.php?t=" + DateTime.Now.Ticks.ToString(), frm);
		www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
		www.SetRequestHeader("Pragma", "no-cache");
		www.useHttpContinue=false;
		yield return www.SendWebRequest();

if(func.isDebug){
	 Debug.Log("CheckMail.php:"+www.downloadHandler.text);
					}
	
		func.playerId="none";
		if(www.downloadHandler.text.Trim()!="")
		{
			string res=CryptoHelper.Decrypt(www.downloadHandler.text);
			if(func.isDebug){
	 Debug.Log("CheckMail.php: res "+res);
							}
			res=res.Substring(0,res.LastIndexOf("}")+1);

		if(res.Contains("pid"))
		{
		ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
		func.CodeTaied= N["cTaied"].Value;
		// Same cTaied mapping as the phone flow: -2 gives "-2", -3 and -4 give "-3", any other
		// integer gives "1" and is saved to act15.arp.
		int ct=int.TryParse(func.CodeTaied,out int code)?code:-2;
				if(ct==-2)
        {
			LoginRes="-2";
        }
		else
		if(ct==-3)
		{
			LoginRes="-3";
		}
		else
		if(ct==-4)
		{
			LoginRes="-3";
		}
		else
		{
			LoginRes="1";
			
			func.writeFile(func.FolderPathDt,"act15.arp",func.CodeTaied);
		}

		}
		else
		{
			LoginRes="-4";
		}
			}
		else
			{
				LoginRes="-4";
			}
		IsLogin=true;
		}


		yield return new WaitForFixedUpdate();
	}


	/// <summary>
	/// Must follow a successful LoginUser or LoginUserWithMail. The check reads act15.arp and the
	/// phone or mail file those steps wrote, as well as the withMail flag they set.
	/// </summary>
	public void LoginCheckCodeTaied(string _CodeTaied){ 
		func=GetComponent<ObvolixFunc>();
		StartCoroutine(_LoginCheckCodeTaied(_CodeTaied));
	}

IEnumerator _LoginCheckCodeTaied(string _CodeTaied){
	func=GetComponent<ObvolixFunc>();
	IsCheckCodeTaiedBegLogin=true;
	IsCheckCodeTaiedLogin=false;
	// The expected code is read from act15.arp rather than from the in-memory CodeTaied, so it
	// persists on disk between the two steps.
	func.CodeTaied=func.readFile(func.FolderPathDt,"act15.arp");

		int enteredCode=-1;
		// TryParse leaves enteredCode at 0 when the text is not a number. Non-numeric, zero and
		// negative entries therefore all end as "-4" without a request.
		Int32.TryParse(_CodeTaied, out enteredCode);
		if(enteredCode>0)
		{

		// Compared as integers, so an entered "0123" matches a stored "123".
		if(int.Parse(_CodeTaied)==int.Parse(func.CodeTaied))
		{
				CheckCodeTaiedResultLogin="2";				
				WWWForm frm =new WWWForm();

				func.playerId=func.readFile(func.FolderPathDt,"pid15.arp");
				func.apiKey=func.readFile(func.FolderPathDt,Application.companyName+Application.productName+".arp");

				string data="";
				// withMail decides whether the saved address or the saved number is sent; the
				// server receives the choice as withMail "1" or "0".
				if(func.withMail)
				{
				data=func.readFile(func.FolderPathDt,"ppnte15.arp");
				frm.AddField("withMail", "1");
				}
				else
				{
				data=func.readFile(func.FolderPathDt,"ppnt15.arp");
				frm.AddField("withMail", "0");
				}			
		string DataToSend=CryptoHelper.Encrypt(data);

		string imei =SystemInfo.deviceUniqueIdentifier;
		string BRAND = SystemInfo.deviceName;
		string MODEL =SystemInfo.deviceModel;
		string md=func.md5(imei+BRAND+MODEL);

		frm.AddField("data", DataToSend);
		frm.AddField("playerId", func.playerId);
		frm.AddField("apikey", func.apiKey);
		frm.AddField("imei", imei);
		frm.AddField("BRAND", BRAND);
		frm.AddField("MODEL", MODEL);
		frm.AddField("md", md);
		frm.AddField("withPass", "0");
		frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
		using UnityWebRequest www =UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/"+func.WebVersion+"/LoginUser.php?t=" + DateTime.Now.Ticks.ToString(), frm);
		www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
		www.SetRequestHeader("Pragma", "no-cache");
		www.useHttpContinue=false;
		yield return www.SendWebRequest();
if(func.isDebug){
	Debug.Log("LoginUser.php:"+www.downloadHandler.text);
					}
		func.playerId="none";
		if(www.downloadHandler.text.Trim()!="")
		{
		string res=CryptoHelper.Decrypt(www.downloadHandler.text);

				if(func.isDebug){
	Debug.Log("LoginUser.php:res "+res);}
		res=res.Substring(0,res.LastIndexOf("}")+1);
		if(res.Contains("pid"))
		{
		// On a reply containing pid, the whole profile is copied into ObvolixFunc fields. It is
		// saved to files only in the success branch below.
		ObvoLixJSONNode N = ObvoLixJSON.Parse(res);
		func.playerId = N["pid"].Value;
		func.playerName = N["plname"].Value;
		func.playerEmail =N["plemail"].Value;	
		func.playerPhoneNo = N["plphone"].Value;
		func.CodeTaied= N["cTaied"].Value;
		func.playerUserName= N["username"].Value;

		// Same mapping as the first step: any integer other than -2, -3 and -4 counts as success.
		int ct=int.TryParse(func.CodeTaied,out int code)?code:-2;


		if(ct==-2)
        {
			CheckCodeTaiedResultLogin="-2";
        }
		else
		if(ct==-3)
		{
			CheckCodeTaiedResultLogin="-3";
		}
		else
		if(ct==-4)
		{
			CheckCodeTaiedResultLogin="-3";
		}
		else
		{
			CheckCodeTaiedResultLogin="1";
			
			// un15.arp is the file IsLogined checks first, and pid15.arp is the id every later
			// request sends.
			func.writeFile(func.FolderPathDt,"pid15.arp",func.playerId);
			func.writeFile(func.FolderPathDt,"nm15.arp",func.playerName);
			func.writeFile(func.FolderPathDt,"em15.arp",func.playerEmail);
			func.writeFile(func.FolderPathDt,"ph15.arp",func.playerPhoneNo);
			func.writeFile(func.FolderPathDt,"ac15.arp",func.CodeTaied);
			func.writeFile(func.FolderPathDt,"un15.arp",func.playerUserName);
			func.codeMoaref= N["code"].Value;
			func.writeFile(func.FolderPathDt,"codem15.arp",func.codeMoaref);

		}

		}
		else
		{
			CheckCodeTaiedResultLogin="-4";

		}
				}
		else
			{
				CheckCodeTaiedResultLogin="-4";

			}

		// Reached after both "-4" branches and the parsed ones. The two else blocks below cover a
		// code that does not match and a code that is not a positive integer.
		IsCheckCodeTaiedLogin=true;

		}else{CheckCodeTaiedResultLogin="-4";IsCheckCodeTaiedLogin=true;}
		}else{CheckCodeTaiedResultLogin="-4";IsCheckCodeTaiedLogin=true;}

		yield return new WaitForFixedUpdate();
	}

	/// <summary>
	/// Returns "-1" before Initialize and "none" when no check is pending. While the check runs it
	/// returns "2". It then returns the final code exactly once, after which
	/// IsCheckCodeTaiedBegLogin is cleared and polls give "none" again. A stored result outside the
	/// known codes comes back as "-1".
	/// </summary>
	public string LoginCheckCodeTaiedResult(){ 
		func=GetComponent<ObvolixFunc>();
		if(!func.CanUse) return "-1";
		string ret="-1";
		if(IsCheckCodeTaiedBegLogin)
		{
			if(IsCheckCodeTaiedLogin)
			{
			if(CheckCodeTaiedResultLogin=="-2"){ret="-2";}
			else
			if(CheckCodeTaiedResultLogin=="-3"){ret="-3";}
			else
			if(CheckCodeTaiedResultLogin=="-4"){ret="-4";}
			else
			if(CheckCodeTaiedResultLogin=="1"){ret="1";}
			IsCheckCodeTaiedBegLogin=false;
			}
			else
			{
				ret="2";
			}
		}
		else
		{
			return "none";
		}





		return ret;
	}




	
	






	/// <summary>
	/// With withPass true, _LoginUser appends ":" and the password to the username before
	/// encrypting. For example, "user1" and "pw" send the encrypted form of "user1:pw".
	/// </summary>
	public void LoginUserWithPass(string username,string pass){ 
		func=GetComponent<ObvolixFunc>();
		IsLogin=false;
		IsLoginBeg=true;
		func.withPass = true;
		func.withMail = false;
		if(func.IsLogined()){

			IsLogin=true;
			LoginRes="5";
			IsLoginBeg=true;
		}
		else 
		{
			StartCoroutine(_LoginUser(username,pass));
		}
	}

	/// <summary>
	/// Overload for the password path. It builds the same device fields as the other flows but
	/// sends withPass "1".
	/// </summary>
	IEnumerator _LoginUser(string username,string pass){
		func=GetComponent<ObvolixFunc>();
		func.playerId=func.readFile(func.FolderPathDt,"pid15.arp");
		
		func.apiKey=func.readFile(func.FolderPathDt,Application.companyName+Application.productName+".arp");
	string phone=func.readFile(func.FolderPathDt,"pht15.arp");
	string data=username;
	if(func.withPass)
	{
		data+=":"+pass;
	}
	string DataToSend=CryptoHelper.Encrypt(data);
	string imei =SystemInfo.deviceUniqueIdentifier;
	string BRAND = SystemInfo.deviceName;
	string MODEL =SystemInfo.deviceModel;
	string md=func.md5(imei+BRAND+MODEL);

	WWWForm frm =new WWWForm();
	frm.AddField("data", DataToSend);
	frm.AddField("playerId", func.playerId);
	frm.AddField("withPass", "1");
	frm.AddField("apikey", func.apiKey);
	frm.AddField("imei", imei);
	frm.AddField("BRAND", BRAND);
	frm.AddField("MODEL", MODEL);
	frm.AddField("md", md);
	frm.AddField("ttnc", DateTime.Now.Ticks.ToString());


		// Reconciles the host with lstserv15.arp. A non-empty ServerName is saved if it differs
		// from the file, and an empty one is filled from the file.
		string LastServer=func.readFile(func.FolderPathDt,"lstserv15.arp");
		if(func.ServerName.CompareTo("")!=0)
		{
		if(func.ServerName.CompareTo(LastServer)!=0)
		{
		func.writeFile(func.FolderPathDt,"lstserv15.arp",func.ServerName);
		}
		}
		else
		{
		if(LastServer.CompareTo("")!=0)
		{
		func.ServerName=LastServer;
		}
		}

	using UnityWebRequest www =UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/"+func.WebVersion+"/LoginUser.php?t=" + DateTime.Now.Ticks.ToString(), frm);
	www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
	www.SetRequestHeader("Pragma", "no-cache");
	www.useHttpContinue=false;
	yield return www.SendWebRequest();

if(func.isDebug){
	Debug.Log("LoginUser.php:"+www.downloadHandler.text);
					}
	if(www.error == null){
		// A literal "none" body, compared before decryption, gives "-3".
		if(www.downloadHandler.text.CompareTo("none")==0)
		{
			LoginRes="-3";
			IsLogin=true;
		}
		else
		{
			if(www.downloadHandler.text.Trim()!="")
			{
			string Data=CryptoHelper.Decrypt(www.downloadHandler.text.Trim());

			Data=Data.Substring(0,Data.LastIndexOf("}")+1);
			func.playerId="none";
			// Here the reply must carry plname rather than pid.
			if( Data.Contains("plname"))
			{
			ObvoLixJSONNode N = ObvoLixJSON.Parse(Data);
			func.playerId = N["pid"].Value;
			func.playerName = N["plname"].Value;
			func.playerEmail =N["plemail"].Value;	
			func.playerPhoneNo = N["plphone"].Value;
			func.playerUserName= N["plusername"].Value;
			func.CodeTaied= N["cTaied"].Value;
			// This path maps codes differently from the phone and mail flows: -2 gives "-3", while
			// -3 and -4 give "-2". A cTaied that does not parse defaults to -3 and so gives "-2".
			int ct=int.TryParse(func.CodeTaied,out int code)?code:-3;
		if(ct==-2)
        {
			LoginRes="-3";
        }
		else
		if(ct==-3)
		{
			LoginRes="-2";
		}
		else
		if(ct==-4)
		{
			LoginRes="-2";
		}
		else
		{
			LoginRes="1";
			func.writeFile(func.FolderPathDt,"pid15.arp",func.playerId);
			func.writeFile(func.FolderPathDt,"nm15.arp",func.playerName);
			func.writeFile(func.FolderPathDt,"em15.arp",func.playerEmail);
			func.writeFile(func.FolderPathDt,"ph15.arp",func.playerPhoneNo);
			func.writeFile(func.FolderPathDt,"un15.arp",func.playerUserName);
			func.writeFile(func.FolderPathDt,"ac15.arp",func.CodeTaied);
			func.codeMoaref= N["code"].Value;
			func.writeFile(func.FolderPathDt,"codem15.arp",func.codeMoaref);
			// md15.arp keeps id, name, phone and email joined in that order; writeIdFile reads it
			// back.
			func.writeFile(func.FolderPathDt,"md15.arp",func.playerId+func.playerName+func.playerPhoneNo+func.playerEmail);
		}

		}
		else
		{
			LoginRes="-3";
		}
		IsLogin=true;
			}
		else
			{
				LoginRes="-3";
				IsLogin=true;
			}
		}
	}else{LoginRes="-3";IsLogin=true;}


	}

    /// <summary>
    /// Same polling contract as LoginCheckCodeTaiedResult, over IsLoginBeg, IsLogin and LoginRes.
    /// "5" is passed through for a user who was already logged in.
    /// </summary>
    public string LoginResult(){ 
		func=GetComponent<ObvolixFunc>();
		if(!func.CanUse) return "-1";
		string ret="-1";
		if(IsLoginBeg)
		{
			if(IsLogin)
			{
			if(LoginRes=="1"){ret="1";}
			else
			if(LoginRes=="5"){ret="5";}
			else
			
			if(LoginRes=="-2"){ret="-2";}
			else
			if(LoginRes=="-3"){ret="-3";}
			else
			if(LoginRes=="-4"){ret="-4";}
			IsLoginBeg=false;
			
			}
			else
			{
				ret="2";
			}

		}
		else
		{
			return "none";
		}





		return ret;
	} 
	

}
