using UnityEngine;
using UnityEngine.UI;

public class login : MonoBehaviour {
	public ElteTia obvolix;
    public InputField txtPhoneNo;
    public InputField txtUserName;
    public InputField txtPass;
    public InputField txtCodeTaied;
    
    public Text txtResult;
	void Start () {
		obvolix.OnLoginEvent += Obvolix_OnLoginChange;
        obvolix.OnResendCodeTaiedEvent += Obvolix_OnResendCodeTaiedChange;
        obvolix.OnCodeTaiedEvent += Obvolix_OnCodeTaiedChange;

    }
	
	void Update () {
		
	}
	public void LoginPlayerWithSms()
	{
        // این تابع جهت ثبت نام و همچنین ورود کاربر جدید استفاده می شود
        // در صورتی که از قبل در سرور ثبت نام شده باشد فقط پیامک جدید حاوی کد تایید به شماره تماس او می رود
        obvolix.LoginUser (txtPhoneNo.text);
	}
    public void LoginPlayerPass()
    {
        // این تابع جهت ورود کاربری که قبلا با رمزعبور ثبت نام کرده است استفاده می شود
        obvolix.LoginUserWithPass(txtUserName.text,txtPass.text);
    }
    public void ResendCodeTaied()
    {
        // این تابع جهت ارسال مجدد کد تایید استفاده می شود
        obvolix.ResendCodeTaied ();
    }
    public void CheckCodeTaied()
    {
        // این تابع جهت بررسی کد تایید دریافت شده و ورود به بازی استفاده می شود
        obvolix.CheckCodeTaiedLogin(txtCodeTaied.text.Trim());
    }
    public void CheckIsLogined()
    {
        // Returns at once, unlike the other calls, whose results arrive through events.
        txtResult.text = obvolix.CheckLogin().ToString();
    }

    private void Obvolix_OnLoginChange(ElteTia.LoginResult loginResult)
    {
		txtResult.text = "loginResult:" + loginResult.ToString ();
    }
    private void Obvolix_OnResendCodeTaiedChange(ElteTia.CodeTaiedResult CodeTaiedResult)
    {
        // delayNeeded already holds the whole seconds still to wait (see
        // CodeTaiedCl.GetTimeForResendCodeTaied), 0 once a resend is allowed.
        int mustWaitTime = (int)obvolix.delayNeeded;
        txtResult.text = "CodeTaiedResult:" + CodeTaiedResult.ToString() + " --- mustWaitTime:" + mustWaitTime;
    }
    private void Obvolix_OnCodeTaiedChange(ElteTia.CodeTaiedResult CodeTaiedResult)
    {
        txtResult.text = "CodeTaiedResult:" + CodeTaiedResult.ToString();
    }
}
