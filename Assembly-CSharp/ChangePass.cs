/*
 * Lets a player change their password through an ElteTia instance: Start subscribes a handler,
 * EditPassword sends the field texts, and the handler shows the result.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChangePass : MonoBehaviour
{
    public ElteTia obvolix;
    public Text txtResult;
    public InputField newPass;
    public InputField oldPass;
    void Start()
    {
        obvolix.OnChangePassEvent += Obvolix_OnChangePass;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EditPassword()
    {
        // The new password text fills both the second and third arguments.
        obvolix.ChangePassword(oldPass.text,newPass.text,newPass.text);
    }
    private void Obvolix_OnChangePass(ElteTia.ChangePassResult changePassResult)
    {
        txtResult.text= "changePassResult: " + changePassResult.ToString();
    }
}
