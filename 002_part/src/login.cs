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
        // Remaining wait is 60 seconds minus delayNeeded, truncated to whole seconds: delayNeeded
        // 45.7 gives 14.
        int mustWaitTime = (int)(60f - obvolix.delayNeeded);
        // After 60 seconds the difference goes negative (delayNeeded 75 gives -15), so it is shown
        // as 0.
        if (mustWaitTime < 0)
        {
            mustWaitTime = 0;
        }
        txtResult.text = "CodeTaiedResult:" + CodeTaiedResult.ToString() + " --- mustWaitTime:" + mustWaitTime;
    }
    private void Obvolix_OnCodeTaiedChange(ElteTia.CodeTaiedResult CodeTaiedResult)
    {
        txtResult.text = "CodeTaiedResult:" + CodeTaiedResult.ToString();
    }
}
