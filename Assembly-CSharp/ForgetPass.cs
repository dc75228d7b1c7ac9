/*
 * Password-recovery screen that passes the input fields' text to obvolix to check a security
 * answer, set a new password or recover by phone. Each result comes back through an event and is
 * shown in txtResult.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ForgetPass : MonoBehaviour {
	public ElteTia obvolix;
    public InputField txtUserName;
    public Text txtSecurityQuestion;
    public InputField txtAnswer;
    public InputField txtPass;
    public InputField txtPhoneNo;
    public Text txtResult;
    
    /// <summary>
    /// Results arrive only through these events, so calls made before Start runs show nothing, and
    /// obvolix must be assigned or this throws.
    /// </summary>
    void Start () {
        obvolix.OnForgetPassAuthEvent += Obvolix_OnForgetPassAuthChange;
        obvolix.OnSetPassEvent += Obvolix_OnSetPassChange;
        obvolix.OnGetPassWithPhoneEvent += Obvolix_OnGetPassWithPhoneChange;
    }
    
    void Update () {
		
	}
    public void ForgetPassAuth()
    {
        obvolix.ForgetPassAuth(txtUserName.text,txtAnswer.text);
    }
    public void SetPass()
    {
        obvolix.SetPass(txtPass.text);
    }
    public void GetPassWithPhone()
    {
        obvolix.GetPassWithPhone(txtPhoneNo.text);
    }

    public void GetSecurityQuestion()
    {
        // Unlike the other actions, the question is returned directly rather than through an
        // event, and it goes through FarsiSaz.MakeMePersian before display.
        txtSecurityQuestion.text = FarsiSaz.MakeMePersian(obvolix.getSecurityQuestion());
    }

    private void Obvolix_OnSetPassChange(ElteTia.SetPassResult cmResult)
    {
        // All three handlers write to the same txtResult, so the latest result replaces the
        // earlier one, and the prefix tells which request it answers.
        txtResult.text = "SetPassResult:" + cmResult.ToString();
    }
    private void Obvolix_OnForgetPassAuthChange(ElteTia.ForgetPassResult cmResult)
    {
        txtResult.text ="ForgetPassAuthResult:" + cmResult.ToString();
    }
    private void Obvolix_OnGetPassWithPhoneChange(ElteTia.GetPassWithPhoneResult cmResult)
    {
        txtResult.text ="GetPassWithPhoneResult:" + cmResult.ToString();
    }
}
