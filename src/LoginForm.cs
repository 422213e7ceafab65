/*
 * Login screen that also starts device location and preloads cities and landmark types into
 * GameData when opened. The user can log in with phone and password, continue as a tourist, or
 * switch to the register or forgot-password forms. A successful login stores the user's sign and
 * id in GameData, saves the entered credentials in PlayerPrefs and opens the main form; OnResume
 * fills the fields back from those saved values.
 */
using UnityEngine;
using System;
using GameFramework.Event;
using TeltaTix;
using UnityEngine.UI;

public class LoginForm : UGuiForm
{
    public GameObject goLoading;
    public InputField PhoneInputField;
    public InputField PwdInputField;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
        goLoading.SetActive(false);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // Location startup differs per platform; any other platform starts none.
        if (Application.platform == RuntimePlatform.Android)
        {
            AMapLocation.Instance.Init();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LocationTest._instance.getIosLocation();
        }

        GetAllCity();
        // Landmark types are requested with typeFlag 2; the success callback stores them and
        // downloads each type's icon.
        GetlandmarkType("2");
    }
    public void GetAllCity()
    {
        m2s_get_CityInfo request = new m2s_get_CityInfo();
        M2SInfo msgInfo = new M2SInfo(request, GetCitySuccess, GetCityFailure, true);
        GameEntry.WebRequestToServerComponent.SendGetMsg(msgInfo);
    }
    public void GetCitySuccess(object obj)
    {
        // A direct cast, so a response of another type throws rather than storing null.
        m2c_CityInfo back = (m2c_CityInfo)obj;
        GameEntry.GameData.cityInfos = back.infos;
    }

    public void GetCityFailure(object obj)
    {

    }

    public void GetlandmarkType(string typeFlag)
    {
        m2s_get_landmarkType request = new m2s_get_landmarkType();
        request.postValues = new System.Collections.Generic.List<postValue>();
        request.postValues.Add(new postValue("typeFlag", typeFlag));
        M2SInfo msgInfo = new M2SInfo(request, GetAreaTypesSuccess, GetAreaTypesFailure, true);
        GameEntry.WebRequestToServerComponent.SendGetMsg(msgInfo);
    }
    public void GetAreaTypesSuccess(object obj)
    {
        m2c_get_landmarkType back = (m2c_get_landmarkType)obj;
        GameEntry.GameData.landmarkTypeDatas = back.landmarkTypeDatas;
        for (int i = 0; i < GameEntry.GameData.landmarkTypeDatas.Count; i++)
        {
            GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.landmarkTypeDatas[i].icon);
        }
    }
    public void GetAreaTypesFailure(object obj)
    {

    }

    protected internal override void OnResume()
    {
        base.OnResume();
        GetUserPwd();
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
        // Fields are cleared on close; OnResume refills them from PlayerPrefs when saved values
        // exist.
        PhoneInputField.text = string.Empty;
        PwdInputField.text = string.Empty;
    }

    public void RegisterButtonClick()
    {
        // This form closes before the target form opens, so only one of them is shown.
        UIExtension.CloseUIForm(GameEntry.UI, this);
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.RegisterForm, null);
    }

    public void ForgetButtonClick()
    {
        UIExtension.CloseUIForm(GameEntry.UI, this);
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.ForgetForm, null);
    }

    public void TouristButtonClick()
    {
        goLoading.SetActive(true);
        // The candidate id is month, day, hour, minute and second, two digits each, plus a random
        // number from 0 to 998, since the int Range excludes its upper bound.
        string date = DateTime.Today.Month.ToString("00")
            + DateTime.Today.Day.ToString("00")
            + DateTime.Now.Hour.ToString("00")
            + DateTime.Now.Minute.ToString("00")
            + DateTime.Now.Second.ToString("00")
            + UnityEngine.Random.Range(0, 999).ToString();
        // GetString returns the stored id when one exists, so the first generated id is kept for
        // every later tourist session and the new candidate is dropped.
        string dateSave = PlayerPrefs.GetString("touristid", date);
        PlayerPrefs.SetString("touristid", dateSave);
        // Tourist mode sets only userSign; userId keeps whatever value it already had.
        GameEntry.GameData.userSign = dateSave;
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MainForm, null);
    }


    public void LoginButtonClick()
    {
        DialogParams dialog = new DialogParams();
        dialog.Mode = 1;
        // The empty checks show a localized dialog and return before the loading overlay appears.
        if (PhoneInputField.text == string.Empty)
        {
            dialog.Message = GameEntry.Localization.GetString("Register.PhoneNil");
            UIExtension.OpenDialog(GameEntry.UI, dialog);
            return;
        }
        if (PwdInputField.text == string.Empty)
        {
            dialog.Message = GameEntry.Localization.GetString("Register.PasswordNil");
            UIExtension.OpenDialog(GameEntry.UI, dialog);
            return;
        }
        goLoading.SetActive(true);
        m2s_post_Login request = new m2s_post_Login();
        request.postValues = new System.Collections.Generic.List<postValue>();
        request.postValues.Add(new postValue("username", PhoneInputField.text));
        request.postValues.Add(new postValue("password", PwdInputField.text));
        M2SInfo msgInfo = new M2SInfo(request, SendLoginMessageSuccess, SendLoginMessageFaile, true);
        GameEntry.WebRequestToServerComponent.SendPostMsg(msgInfo);
    }

    public void SendLoginMessageSuccess(object obj)
    {
        m2c_Login back = (m2c_Login)obj;
        // The server reports success as the string "True"; any other value counts as a rejection
        // and its resultDesc is shown.
        if (back.resultCode == "True")
        {
            // The sign is read from the input field when the reply arrives, not when the request
            // was sent.
            GameEntry.GameData.userSign = PhoneInputField.text;
            GameEntry.GameData.userId = back.id;
            SaveUserPwd(PhoneInputField.text, PwdInputField.text);
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MainForm, null);
        }
        else
        {
            goLoading.SetActive(false);
            DialogParams dialog = new DialogParams();
            dialog.Mode = 1;
            dialog.Message = back.resultDesc;
            UIExtension.OpenDialog(GameEntry.UI, dialog);
        }
    }

    /// <summary>
    /// Called when the request itself fails, as opposed to a rejected login; it shows a generic
    /// localized send-failure message.
    /// </summary>
    public void SendLoginMessageFaile(object obj)
    {
        goLoading.SetActive(false);
        DialogParams dialog = new DialogParams();
        dialog.Mode = 1;
        dialog.Message = GameEntry.Localization.GetString("Message.SendFaile");
        UIExtension.OpenDialog(GameEntry.UI, dialog);
    }

    public void SaveUserPwd(string user, string pwd)
    {
        PlayerPrefs.SetString("user", user);
        PlayerPrefs.SetString("pwd", pwd);
    }

    public void GetUserPwd()
    {
        if (PlayerPrefs.HasKey("user"))
            PhoneInputField.text = PlayerPrefs.GetString("user");
        if (PlayerPrefs.HasKey("pwd"))
            PwdInputField.text = PlayerPrefs.GetString("pwd");

    }
}
