/*
 * Logs the player out through the server and installs the identity the server returns in place of
 * the stored one. LogOut finishes at once with "-3" when func.IsLogined reports no login;
 * otherwise it starts _LogOut. _LogOut posts the stored player id, api key and device fields, then
 * resets local data and rewrites the player files from the reply. LogOutResult is polled for "2"
 * while running and returns the final code once.
 */
using System.Collections; using UnityEngine.Networking; using System; using UnityEngine; using ObvoLix; using CryptoHelperClSln;

public class LogOutCl : MonoBehaviour
{
	public bool IsLogOut=false;
	public bool IsLogOutBeg=false;
	/// <summary>
	/// Final codes: "1" success, "-2" any failed or unusable reply, "-3" not logged in; "2" while
	/// running.
	/// </summary>
	public string LogOutResultv="-1"; 
	ObvolixFunc func;
	public void LogOut(){ 
		func=GetComponent<ObvolixFunc>();
		if(!IsLogOutBeg){
			// With no login, both flags are set directly, so the next LogOutResult reports "-3"
			// without any request.
			if(!func.IsLogined()){
			LogOutResultv="-3";
			IsLogOutBeg=true;
		IsLogOut=true;
		}
		else 
		{
		StartCoroutine(_LogOut());
		}
		}
	}

IEnumerator _LogOut(){		
	func=GetComponent<ObvolixFunc>();
	IsLogOutBeg=true;
	IsLogOut=false;
	LogOutResultv="2";
	WWWForm frm =new WWWForm();

	func.playerId=func.readFile(func.FolderPathDt,"pid15.arp");
	func.apiKey=func.readFile(func.FolderPathDt,Application.companyName+Application.productName+".arp");


		string imei =SystemInfo.deviceUniqueIdentifier;
		string BRAND = SystemInfo.deviceName;
		string MODEL =SystemInfo.deviceModel;
		// Here the check value is the md5 of the device id, name and model joined in that order,
		// not of the player id.
		string md=func.md5(imei+BRAND+MODEL);


	frm.AddField("playerId", func.playerId);
	frm.AddField("apikey", func.apiKey);
	frm.AddField("imei", imei);
	frm.AddField("BRAND", BRAND);
	frm.AddField("MODEL", MODEL);
	frm.AddField("md", md);
	frm.AddField("ttnc", DateTime.Now.Ticks.ToString());
	using UnityWebRequest www =UnityWebRequest.Post("http://" + func.ServerName + "/GamesData/ObvoLix/"+func.WebVersion+"/LogOut.php?t=" + DateTime.Now.Ticks.ToString(), frm);
	www.SetRequestHeader("Cache-Control", "max-age=0, no-cache, no-store");
	www.SetRequestHeader("Pragma", "no-cache");
	www.useHttpContinue=false;
	yield return www.SendWebRequest();
if(func.isDebug){
	Debug.Log("LogOut.php: "+www.downloadHandler.text);
					}
	// A transport error or an empty body ends as "-2".
	if(www.error == null){
		if(www.downloadHandler.text.Trim()!="")
		{
		string res=CryptoHelper.Decrypt(www.downloadHandler.text);
			if(func.isDebug){
	Debug.Log("LogOut.php:res "+res);
							
							}
		// Cuts the decrypted text after its last closing brace; with no brace it becomes empty and
		// fails the pid check below.
		res=res.Substring(0,res.LastIndexOf("}")+1);
		if(res.Contains("pid"))
		{
		ObvoLixJSONNode json = ObvoLixJSON.Parse(res);
		func.playerId = json["pid"].Value;
		func.playerName = json["plname"].Value;
		func.playerEmail =json["plemail"].Value;	
		func.playerPhoneNo = json["plphone"].Value;
		// CodeTaied is set to a fixed value and saved to ac15.arp with the other fields.
		func.CodeTaied="123456789";
		// A returned id containing "none" fails the logout and leaves every stored file as it was.
		if(!func.playerId.Contains("none"))
		{
		// Cached and local data are reset and the folders created before any file is written; the
		// three SetData keys are set with local sync only.
		func.ClearCatch();
		func.SetData("ccpn","0",ElteTia.SyncType.Local);
		func.SetData("ccp","0",ElteTia.SyncType.Local);
		func.SetData("sqqi","-1",ElteTia.SyncType.Local);
		func.CreateFolders();
		func.writeFile(func.FolderPathDt,"pid15.arp",func.playerId);
		func.writeFile(func.FolderPathDt,"nm15.arp",func.playerName);
		func.writeFile(func.FolderPathDt,"em15.arp",func.playerEmail);
		func.writeFile(func.FolderPathDt,"ph15.arp",func.playerPhoneNo);
		func.writeFile(func.FolderPathDt,"ac15.arp",func.CodeTaied);
		// md15.arp holds id, name, phone and email concatenated in that order; for example "42",
		// "Sam", "555" and "e" give "42Sam555e".
		func.writeFile(func.FolderPathDt,"md15.arp",func.playerId+func.playerName+func.playerPhoneNo+func.playerEmail);
		// Both coroutines run on this component after the new identity is on disk.
		StartCoroutine(func.GetServer());
		StartCoroutine(func.GetCountry());
		func.writeIdFile();
		LogOutResultv="1";
		}
		else
		{
			LogOutResultv="-2";
		}
		}
		else
		{
			LogOutResultv="-2";
		}
		}
		else
			{
				LogOutResultv="-2";
			}
		}else{LogOutResultv="-2";}





// Set only after LogOutResultv is final.
IsLogOut=true;
		yield return new WaitForFixedUpdate();
	}
	
	/// <summary>
	/// Returns "-1" when func.CanUse is false, "none" with nothing pending and "2" while running.
	/// Otherwise it returns the final code once and clears IsLogOutBeg.
	/// </summary>
	public string LogOutResult(){ 
		func=GetComponent<ObvolixFunc>();
		if(!func.CanUse) return "-1";
		string ret="-1";
		if(IsLogOutBeg)
		{
			if(IsLogOut)
			{
			// Every finished state clears IsLogOutBeg; anything other than "-3" or "1" is reported
			// as "-2".
			if(LogOutResultv=="-3"){ret="-3";IsLogOutBeg=false;}
			else
			if(LogOutResultv=="1"){ret="1";IsLogOutBeg=false;}
			else {ret="-2";IsLogOutBeg=false;}
			}
			else
			{
				ret="2";
			}

		}
		else
		{
			return("none");
		}



		return ret;
	} 


}
