/*
 * Registration form where the user enters a phone number, a password twice and a verification
 * code. The send-code button first checks the phone number. It then starts a 60-second countdown
 * that disables the button and sends a GET request; the session id returned on success is kept in
 * SessionCode. The register button runs checkInput, verifies the code against that session id, and
 * only then posts the registration. A successful registration stores the credentials in
 * PlayerPrefs and returns to the login form once the dialog is confirmed. The back button and the
 * Escape key also close this form and open the login form.
 */
using GameFramework.Event;
using TeltaTix;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 注册界面
/// </summary>
public class RegisterForm : UGuiForm
{
    /// <summary>
    /// Session id taken from resultDesc of a successful code request and sent with the typed code
    /// in CheckVerCode. It is empty until a code request succeeds.
    /// </summary>
    private string SessionCode = string.Empty;

    /// <summary>
    /// True while the resend countdown runs; OnUpdate only counts down while it is set.
    /// </summary>
    private bool IsStartTime = false;

    /// <summary>
    /// Seconds left in the resend countdown; it is put back to 60 when it reaches zero.
    /// </summary>
    private float SpaceTime = 60f;

    public Button SendCodeButton;

    public Text ShowTime;

    public InputField PhoneInput;

    public InputField PasswordInput;
    public InputField PasswordAgainInput;
    public InputField CodeInputField;
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // The countdown label stays hidden until a code request starts it, and all four inputs are
        // cleared each time the form opens; OnResume clears them again when the form regains
        // focus.
        ShowTime.gameObject.SetActive(false);
        PhoneInput.text = string.Empty;
        PasswordInput.text = string.Empty;
        PasswordAgainInput.text = string.Empty;
        CodeInputField.text = string.Empty;
    }
    protected internal override void OnResume()
    {
        base.OnResume();
        PhoneInput.text = string.Empty;
        PasswordInput.text = string.Empty;
        PasswordAgainInput.text = string.Empty;
        CodeInputField.text = string.Empty;
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        // Checked every frame, so holding Escape leaves for the login form.
        OnClickEscape();
        if (IsStartTime)
        {
            // The countdown uses Time.deltaTime and is shown with one decimal, for example 59.5 is
            // shown as "59.5s".
            SpaceTime -= Time.deltaTime;
            ShowTime.text = SpaceTime.ToString("f1") + "s";
            // At zero the button is restored: it is enabled again, its white tint is set back, its
            // "Text" child is shown and the label is hidden. SpaceTime is reset for the next
            // request.
            if (SpaceTime <= 0)
            {
                ShowTime.gameObject.SetActive(false);
                SendCodeButton.enabled = true;
                SendCodeButton.GetComponent<Image>().color = Color.white;
                SendCodeButton.transform.Find("Text").gameObject.SetActive(true);
                IsStartTime = false;
                SpaceTime = 60;
            }
            else ShowTime.gameObject.SetActive(true);
        }
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }
    //提交注册
    public void RegisterButtonClick()
    {
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        // checkInput returns -1 when every check passes, otherwise the code of the first failing
        // check (1 to 8). Each code picks a localized dialog message.
        int result = checkInput(PhoneInput.text,PasswordInput.text, PasswordAgainInput.text, CodeInputField.text);
        switch (result)
        {
            case -1:
                // Valid input does not register at once; the code is verified with the server
                // first, and getVerCodeSuccess calls sendRegisterMes.
                CheckVerCode();
                break;
            case 1:
                dp.Message = GameEntry.Localization.GetString("Register.PhoneError");
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
            case 2:
                dp.Message = GameEntry.Localization.GetString("Register.PasswordNil");
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
            case 3:
                dp.Message = GameEntry.Localization.GetString("Register.PasswordLength");
                // Length and character errors clear both password fields, while a mismatch (case
                // 6) clears only the confirm field.
                PasswordInput.text = string.Empty;
                PasswordAgainInput.text = string.Empty;
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
            case 4:
                dp.Message = GameEntry.Localization.GetString("Register.PasswordError");
                PasswordInput.text = string.Empty;
                PasswordAgainInput.text = string.Empty;
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
            case 5:
                dp.Message = GameEntry.Localization.GetString("Register.PasswordAgainNil");
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
            case 6:
                dp.Message = GameEntry.Localization.GetString("Register.PasswordEquals");
                UIExtension.OpenDialog(GameEntry.UI, dp);
                PasswordAgainInput.text = string.Empty;
                break;
            case 7:
                dp.Message = GameEntry.Localization.GetString("Register.CodeNil");
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
            case 8:
                dp.Message = GameEntry.Localization.GetString("Register.CodeError");
                UIExtension.OpenDialog(GameEntry.UI, dp);
                break;
        }
    }
    //发送注册信息
    void sendRegisterMes()
    {
        // The phone number is sent both as "phone" and as "username".
        m2s_post_Register reg = new m2s_post_Register();
        reg.postValues = new List<postValue>();
        reg.postValues.Add(new postValue("phone", PhoneInput.text));
        reg.postValues.Add(new postValue("username", PhoneInput.text));
        reg.postValues.Add(new postValue("password", PasswordInput.text));
        // M2SInfo pairs the request with its success and failure callbacks; registration goes out
        // as a POST, while the code requests use SendGetMsg.
        M2SInfo loginData = new M2SInfo(reg, getRegisMessageSuccess, getRegisMessageFaile);
        GameEntry.WebRequestToServerComponent.SendPostMsg(loginData);
    }
    //获取注册信息成功反馈
    void getRegisMessageSuccess(object obj)
    {
        m2c_Register info = (m2c_Register)obj;
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        // The server reports success as the string "True" in resultCode; any other value shows
        // resultDesc as the dialog message.
        if (info.resultCode== "True")
        {
            Debug.Log("register success");
            // ChangeUI runs when the success dialog is confirmed and switches to the login form.
            dp.OnClickConfirm = ChangeUI;
            dp.Message = GameEntry.Localization.GetString("Register.Success");
            // The phone number and password are saved under the PlayerPrefs keys "user" and "pwd".
            PlayerPrefs.SetString("user", PhoneInput.text);
            PlayerPrefs.SetString("pwd", PasswordInput.text);
        }
        else
        {
            Debug.Log("register faile");
            dp.Message = info.resultDesc;
        }
        UIExtension.OpenDialog(GameEntry.UI, dp);
    }

    void getRegisMessageFaile(object obj)
    {
        // Runs when the request itself fails rather than being rejected, and shows the localized
        // send-failure message.
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        dp.Message = GameEntry.Localization.GetString("Message.SendFaile");
        UIExtension.OpenDialog(GameEntry.UI, dp);
    }
    //页面切换
    void ChangeUI(object obj)
    {
        UIExtension.CloseUIForm(GameEntry.UI, this);
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.LoginForm, null);
    }
    /// <summary>
    /// 发送验证码
    /// </summary>
    public void SendCodeButtonClick()
    {
        // The countdown only starts for a phone number of exactly 11 digits; anything else shows
        // the phone error and clears the field.
        if (checkPhone(PhoneInput.text))
        {
            IsStartTime = true;
            SendCodeButton.enabled = false;
            SendCodeButton.transform.Find("Text").gameObject.SetActive(false);
            ShowTime.gameObject.SetActive(true);
            SendCodeButton.GetComponent<Image>().color = Color.gray;
            // The button is locked before the request goes out, so the countdown runs whether or
            // not the request succeeds.
            getSessin();
        }
        else
        {
            DialogParams dp = new DialogParams();
            dp.Mode = 1;
            dp.Message = GameEntry.Localization.GetString("Register.PhoneError");
            UIExtension.OpenDialog(GameEntry.UI, dp);
            PhoneInput.text = string.Empty;
        }
    }
    //获取验证码
    public void getSessin()
    {
        m2s_get_GetCode register = new m2s_get_GetCode();
        register.postValues = new List<postValue>();
        register.postValues.Add(new postValue("phone", PhoneInput.text));
        M2SInfo loginData = new M2SInfo(register, getMessageSuccess, getMessageFaile);
        GameEntry.WebRequestToServerComponent.SendGetMsg(loginData);
    }

    //验证验证码
    public void CheckVerCode()
    {
        m2s_get_verifyCode register = new m2s_get_verifyCode();
        register.postValues = new List<postValue>();
        // The stored session id is sent together with the typed code, trimmed of surrounding
        // whitespace.
        register.postValues.Add(new postValue("sessionId", SessionCode));
        register.postValues.Add(new postValue("code", CodeInputField.text.Trim()));
        M2SInfo loginData = new M2SInfo(register, getVerCodeSuccess, getVerCodeFaile);
        GameEntry.WebRequestToServerComponent.SendGetMsg(loginData);
    }
    //获取检验验证码成功
    public void getVerCodeSuccess(object obj)
    {
        m2c_Ssion info = (m2c_Ssion)obj;
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        if (info.resultCode=="True")
        {
            // A confirmed code leads straight to the registration request.
            sendRegisterMes();
        }
        else
        {
            dp.Message = GameEntry.Localization.GetString("Register.CodeError");
            UIExtension.OpenDialog(GameEntry.UI, dp);
        }
    }

    public void getVerCodeFaile(object obj)
    {
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        // A failed verification request shows the same message as a rejected code.
        dp.Message = GameEntry.Localization.GetString("Register.CodeError");
        UIExtension.OpenDialog(GameEntry.UI, dp);
    }


    //获取验证码成功
    public void getMessageSuccess(object obj)
    {
        m2c_Ssion info = (m2c_Ssion)obj;
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        if (info.resultCode=="True")
        {
            dp.Message = GameEntry.Localization.GetString("Code.Success");
            // On success the session id arrives in resultDesc; on failure resultDesc is shown to
            // the user instead.
            SessionCode = info.resultDesc;
        }
        else
        {
            dp.Message = info.resultDesc;
        }
        UIExtension.OpenDialog(GameEntry.UI, dp);
    }
    //获取验证码失败
    public void getMessageFaile(object obj)
    {
        DialogParams dp = new DialogParams();
        dp.Mode = 1;
        dp.Message = GameEntry.Localization.GetString("Message.SendFaile");
        UIExtension.OpenDialog(GameEntry.UI, dp);
    }
    //验证是否正确
    private bool checkPhone(string input)
    {
        // Exactly 11 digits 0-9 with nothing else. For example "12345678901" matches, while 10
        // digits or a leading "+" fails.
        string strRegex = @"^[0-9]{11}$";
        Regex re = new Regex(strRegex);
        return re.IsMatch(input);
    }


    //输入校验
    //-1 标识所有校验无误
    /*  
        1       手机不合法
        2       密码没填
        3       密码位数不符
        4       密码不合法
        5       没输入确认密码
        6       密码和确认密码输入不一致
        7       没有输入验证码
        8       验证码位数不符
    */
    public int checkInput(string phoneInput,string input,string inputFieldAgain,string codeInput)
    {
        // Checks run in order and the first failure wins. For example, phone "12345678901",
        // password "ab", confirm "ab" and code "1234" stop at the length check (2 < 3) and give 3.
        // Password "abc!" passes the length check but fails the character check and gives 4. The
        // code is only checked for a minimum length of 4.
        int result = 0;
        if (!checkPhone(phoneInput))
            result = 1;
        else if (input == string.Empty)
            result = 2;
        else if (input.Length < 3 || input.Length > 20)
            result = 3;
        else if (!IsLetterOrNumber(input))
            result = 4;
        else if (inputFieldAgain == string.Empty)
            result = 5;
        else if (!input.Equals(inputFieldAgain))
            result = 6;
        else if (codeInput == string.Empty)
            result = 7;
        else if (codeInput.Length < 4)
            result = 8;
        else result = -1;
        return result;
    }

    public bool IsLetterOrNumber(string input)
    {
        // One or more letters a-z or A-Z or digits; an empty string fails, but checkInput rejects
        // empty passwords before this check.
        string strRegex = "^[a-zA-Z\\d]+$";
        Regex re = new Regex(strRegex);
        return re.IsMatch(input);
    }
    //返回登陆界面
    public void BackButtonClick()
    {
        // Closing this form and opening the login form is the same step ChangeUI takes after a
        // successful registration.
        UIExtension.CloseUIForm(GameEntry.UI, this);
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.LoginForm, null);
    }
    public void OnClickEscape()
    {
        // GetKey stays true on every frame while the key is held.
        if (Input.GetKey(KeyCode.Escape))
        {
            BackButtonClick();
        }
    }
}
