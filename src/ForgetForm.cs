/*
 * Drives a password-reset screen in three server steps. Sending a code checks the phone number,
 * starts a 60-second cooldown on the send button and requests a code; a successful reply's
 * resultDesc is kept as SessionCode. Pressing reset runs checkInput locally. If every field
 * passes, CheckVerCode sends SessionCode with the typed code, and only a "True" reply leads
 * sendChangeMes to post the phone and new password. A successful update shows a dialog whose
 * confirm closes this form and opens the login form, which Escape or the back button also do.
 */
using GameFramework;
using GameFramework.FileSystem;
using GameFramework.Localization;
using GameFramework.Resource;
using GameFramework.UI;
using GameFramework.Event;

using TeltaTix;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ForgetForm : UGuiForm
{

    /// <summary>
    /// IsStartTime and SpaceTime form the cooldown: SendCodeButtonClick sets the flag, OnUpdate
    /// counts SpaceTime down, and reaching zero clears the flag and restores 60 for the next
    /// request.
    /// </summary>
    bool IsStartTime = false;
    public Button SendCodeButton;
	public Text ShowTime;
    public InputField PhoneInput;
	public InputField PasswordInput;
    public InputField PasswordAgainInput;
    public InputField CodeInputField;
    /// <summary>
    /// Holds the resultDesc of the last successful code request and is sent as "sessionId" by
    /// CheckVerCode; OnOpen and OnResume do not clear it.
    /// </summary>
    string SessionCode = string.Empty;
    float SpaceTime = 60f;


    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // Only the label is hidden here; IsStartTime and SpaceTime keep whatever values they had.
        ShowTime.gameObject.SetActive(false);

		PhoneInput.text = string.Empty;
		PasswordInput.text = string.Empty;
		PasswordAgainInput.text = string.Empty;
        CodeInputField.text = string.Empty;
    }

    protected internal override void OnResume()
    {
        base.OnResume();
        // Clears the same fields as OnOpen but leaves the countdown label and cooldown state
        // untouched.
        PhoneInput.text = string.Empty;
        PasswordInput.text = string.Empty;
        PasswordAgainInput.text = string.Empty;
        CodeInputField.text = string.Empty;
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        // Input.GetKey is true on every frame the key is held, not only the frame it goes down.
        OnClickEscape();
       
        if(IsStartTime)
		{
			// Uses scaled frame time; at 60 fps each frame removes about 0.0167, and "f1" rounds
			// to one decimal, so 59.98 shows as "60.0s".
			SpaceTime -= Time.deltaTime;
            ShowTime.text = SpaceTime.ToString("f1") + "s";
			// Undoes each change SendCodeButtonClick made: re-enables the button, restores white,
			// shows its caption and resets the timer.
			if(SpaceTime <= 0) 
			{
                
				ShowTime.gameObject.SetActive(false);
                SendCodeButton.enabled = true;
                SendCodeButton.GetComponent<Image>().color = Color.white;
				IsStartTime = false;
				SpaceTime = 60f;
                SendCodeButton.transform.Find("Text").gameObject.SetActive(true);
			}
			else
			{
                ShowTime.gameObject.SetActive(true);
			}
		}

    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }

    //点击重置事件
    public void ResetButtonClick()
    {
        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;
        // checkInput reports only the first failing rule; -1 means every local check passed and
        // starts server verification of the code.
        switch (checkInput(PhoneInput.text, PasswordInput.text, PasswordAgainInput.text, CodeInputField.text))
        {
            case -1:
                Debug.Log("打开下个界面");
                CheckVerCode();
                break;
            case 1:  //手机号不合法
                dialogParams.Message = GameEntry.Localization.GetString("Register.PhoneError");
                GameEntry.UI.OpenDialog(dialogParams);
                break;
            case 2:  //密码为空
                dialogParams.Message = GameEntry.Localization.GetString("Register.PasswordNil");
                GameEntry.UI.OpenDialog(dialogParams);
                break;
            case 3: //密码长度不符合
                dialogParams.Message = GameEntry.Localization.GetString("Register.PasswordLength");
                // A bad length or character set clears both password fields so the pair is
                // retyped, while a mismatch (case 6) clears only the repeat field.
                PasswordInput.text = string.Empty;
                PasswordAgainInput.text = string.Empty;
                GameEntry.UI.OpenDialog(dialogParams);
                break;
            case 4: //密码格式不符合
                dialogParams.Message = GameEntry.Localization.GetString("Register.PasswordError");
                PasswordInput.text = string.Empty;
                PasswordAgainInput.text = string.Empty;
                GameEntry.UI.OpenDialog(dialogParams);
                break;
            case 5:  //再次输入为空
                dialogParams.Message = GameEntry.Localization.GetString("Register.PasswordAgainNil");
                GameEntry.UI.OpenDialog(dialogParams);
                break;
            case 6: //密码不一致
                dialogParams.Message = GameEntry.Localization.GetString("Register.PasswordEquals");
                GameEntry.UI.OpenDialog(dialogParams);
                PasswordAgainInput.text = string.Empty;
                break;
            case 7:  //验证码为空
                dialogParams.Message = GameEntry.Localization.GetString("Register.CodeNil");
                GameEntry.UI.OpenDialog(dialogParams);
                break;
            case 8:  //验证码格式不符合
                dialogParams.Message = GameEntry.Localization.GetString("Register.CodeError");
                GameEntry.UI.OpenDialog(dialogParams);
                break;
        }
    }

   private void sendChangeMes()
    {
        // Final step, reached only from getVerCodeSuccess after the server accepts the code; the
        // reply goes to getRegisMessageSuccess or getRegisMessageFaile.
        m2s_post_UpdatePwd m2s_Post_Model = new m2s_post_UpdatePwd();
        m2s_Post_Model.postValues = new List<postValue>();

        m2s_Post_Model.postValues.Add(new postValue("phone", PhoneInput.text));
        m2s_Post_Model.postValues.Add(new postValue("password", PasswordInput.text));



        M2SInfo info = new M2SInfo(m2s_Post_Model, getRegisMessageSuccess, getRegisMessageFaile, true);
        GameEntry.WebRequestToServerComponent.SendPostMsg(info);
    }

    void getRegisMessageSuccess(object obj)
    {
        // The cast requires the web component to deliver an m2c_Forget; resultCode is compared
        // against the exact, case-sensitive string "True".
        m2c_Forget model = (m2c_Forget)obj;

        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;

        if (model.resultCode == "True")
        {
            Debug.Log("change success");
            // Only a successful change wires the confirm button to ChangeUI; on refusal the
            // server's resultDesc is shown and the form stays open.
            dialogParams.OnClickConfirm = ChangeUI;
            dialogParams.Message = GameEntry.Localization.GetString("Change.Success");
        }
        else
        {
            Debug.Log("change faile");
            dialogParams.Message = model.resultDesc;
        }
        GameEntry.UI.OpenDialog(dialogParams);
    }

    void getRegisMessageFaile(object obj)
    {
        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;
        // Called when the request itself fails, so a generic send-failure message is shown rather
        // than any server text.
        dialogParams.Message = GameEntry.Localization.GetString("Message.SendFaile");
        GameEntry.UI.OpenDialog(dialogParams);
    }

    private void ChangeUI(object obj)
    {
        GameEntry.UI.CloseUIForm(this);
        GameEntry.UI.OpenUIForm(UIFormId.LoginForm);
    }

    //点击发送验证码事件
    public void SendCodeButtonClick()
	{
		// Only a valid phone starts the cooldown, and it starts before the request is sent, so it
		// runs even if the request fails.
		if(checkPhone(PhoneInput.text))
        {
			IsStartTime = true;
			SendCodeButton.enabled = false;
			ShowTime.gameObject.SetActive(true);
			SendCodeButton.GetComponent<Image>().color = Color.gray;
			SendCodeButton.transform.Find("Text").gameObject.SetActive(false);
            getSessin();
        }
        else
        {
            DialogParams dialogParams = new DialogParams();
            dialogParams.Mode = 1;
            dialogParams.Message = GameEntry.Localization.GetString("Register.PhoneError");
            GameEntry.UI.OpenDialog(dialogParams);
            PhoneInput.text = string.Empty;
        }
	}

    //获取验证码
    public void getSessin()
    {
        m2s_get_GetCode m2s_Get_Model = new m2s_get_GetCode();
        m2s_Get_Model.postValues = new List<postValue>();

        // The code request carries only the phone number and is sent as a GET.
        m2s_Get_Model.postValues.Add(new postValue("phone", PhoneInput.text));
  

        M2SInfo info = new M2SInfo(m2s_Get_Model, getMessageSuccess, getMessageFaile, true);
        GameEntry.WebRequestToServerComponent.SendGetMsg(info);
    }

    public void getMessageSuccess(object obj)
    {
        m2c_Ssion m2c_Ssion_Model = (m2c_Ssion)obj;
        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;
        if (m2c_Ssion_Model.resultCode == "True")
        {
            dialogParams.Message = GameEntry.Localization.GetString("Code.Success");
            // resultDesc carries the session id on success but is shown as the error text on
            // failure.
            SessionCode = m2c_Ssion_Model.resultDesc;
        }
        else
        {
            dialogParams.Message = m2c_Ssion_Model.resultDesc;
        }
        
        GameEntry.UI.OpenDialog(dialogParams);
    }

    public void getMessageFaile(object obj)
    {
        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;
        dialogParams.Message = GameEntry.Localization.GetString("Message.SendFaile");
        GameEntry.UI.OpenDialog(dialogParams);
    }

    //正则表达式
    bool checkPhone(string input)
    {
        // Requires exactly 11 ASCII digits: "12345678901" matches, while a 10-digit string or one
        // with a leading "+" fails.
        Regex regex = new Regex("^[0-9]{11}$"); ;

        return regex.IsMatch(input);
    }
    /// <summary>
    /// Checks run in a fixed order: phone, empty password, length 3 to 20 inclusive, letters and
    /// digits, empty repeat, mismatch, empty code, code shorter than 4. For a valid phone, "ab"
    /// gives 3 and "abc!" gives 4; a code of 4 or more characters passes whatever it contains.
    /// </summary>
    public int checkInput(string phoneInput, string input, string inputFieldAgain, string codeInput)
    {
        int Result = 0;

        if (!checkPhone(phoneInput))
        {
            Result = 1;
        }
        else if (input == string.Empty)
        {
            Result = 2;
        }
        else if (input.Length < 3 || input.Length > 20)
        {
            Result = 3;
        }
        else if (!IsLetterOrNumber(input))
        {
            Result = 4;
        }
        else if (inputFieldAgain == string.Empty)
        {
            Result = 5;
        }
        else if (!input.Equals(inputFieldAgain))
        {
            Result = 6;
        }
        else if (codeInput == string.Empty)
        {
            Result = 7;
        }
        else if (codeInput.Length <4 )
        {
            Result = 8;
        }
        else
        {
            Result = -1;
        }

        return Result;
    }

    public bool IsLetterOrNumber(string input)
    {
        // In .NET, \d matches any Unicode decimal digit, not only 0-9, so other scripts' digits
        // also pass.
        Regex regex = new Regex("^[a-zA-Z\\d]+$");
        return regex.IsMatch(input);
    }

    public void BackButtonClick()
    {
        // Both this and ChangeUI close this form and open the login form.
        GameEntry.UI.CloseUIForm(this);
        GameEntry.UI.OpenUIForm(UIFormId.LoginForm);
    }

    //验证验证码
    public void CheckVerCode()
    {
        // Pairs the stored SessionCode with the trimmed code text; spaces around the code are
        // removed here but counted by checkInput's length check.
        m2s_get_verifyCode m2s_Get_Model = new m2s_get_verifyCode();
        m2s_Get_Model.postValues = new List<postValue>();

        m2s_Get_Model.postValues.Add(new postValue("sessionId", SessionCode));
        m2s_Get_Model.postValues.Add(new postValue("code", CodeInputField.text.Trim()));

        M2SInfo info = new M2SInfo(m2s_Get_Model, getVerCodeSuccess, getVerCodeFaile, true);

        GameEntry.WebRequestToServerComponent.SendGetMsg(info);
    }

    public void getVerCodeSuccess(object obj)
    {
        m2c_Ssion m2c_Ssion_Model = (m2c_Ssion)obj;
        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;
        if (m2c_Ssion_Model.resultCode == "True")
        {
            sendChangeMes();
        }
        else
        {
            // A refused code and a failed request both show the same CodeError message, and no
            // step after this runs.
            dialogParams.Message = GameEntry.Localization.GetString("Register.CodeError");
            GameEntry.UI.OpenDialog(dialogParams);
        }

        
    }

    public void getVerCodeFaile(object obj)
    {
        DialogParams dialogParams = new DialogParams();
        dialogParams.Mode = 1;
        dialogParams.Message = GameEntry.Localization.GetString("Register.CodeError");
        GameEntry.UI.OpenDialog(dialogParams);
    }

    public void OnClickEscape()
    {
        // Checked from OnUpdate each frame, so holding Escape triggers BackButtonClick while this
        // form keeps updating.
        if (Input.GetKey(KeyCode.Escape))
        {
            BackButtonClick();
        }
    }


}
