/*
 * Hides its four sub-panels each time the form opens, closes the form on the back button or on
 * Escape (polled every frame), and sends user feedback. Feedback is sent as a POST message of four
 * key-value pairs built from game data and the input text. It goes through the web request
 * component with success and failure callbacks that only log. A success dialog opens without
 * waiting for either callback, and then the feedback panel is hidden and the input cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TeltaTix;

public class AboutMeterForm : UGuiForm
{
    /// <summary>
    /// 生命周期面板
    /// </summary>
    public GameObject shengMingPanel;
    /// <summary>
    /// 使用帮助面板
    /// </summary>
    public GameObject usingHelpPanel;
    /// <summary>
    /// 给个好评面板
    /// </summary>
    public GameObject givePingjiaPanel;
    /// <summary>
    /// 隐私保护面板
    /// </summary>
    public GameObject YinsiPanel;
    /// <summary>
    /// 评价输入框
    /// </summary>
    public InputField inputCommend;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }


    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // Resetting all four sub-panels here means a form that was closed while a sub-panel was
        // open reopens on its main view.
        shengMingPanel.SetActive(false);
        usingHelpPanel.SetActive(false);
        givePingjiaPanel.SetActive(false);
        YinsiPanel.SetActive(false);
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }

    protected internal override void OnPause()
    {
        base.OnPause();
    }

    protected internal override void OnResume()
    {
        base.OnResume();
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        // Escape is polled from the update override, and Input.GetKey is true on every frame the
        // key is held, so Close can be requested on several frames in a row.
        OnClickEscape();
    }

    /// <summary>
    /// 左上角返回按钮
    /// </summary>
    public void OnClickClosePanelBtn()
    {
        Close();
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void OnClickClosePanel(GameObject obj)
    {
        // The button passes in the panel to hide, so one handler serves every sub-panel.
        obj.SetActive(false);
    }

    /// <summary>
    /// 提交评论
    /// </summary>
    public void OnClickSubMitCommend()
    {
        // Whitespace-only input counts as empty, so nothing is sent and no dialog appears;
        // otherwise the untrimmed text is sent.
        if (inputCommend.text.Trim() == string.Empty)
        {
            return;
        }

        m2s_get_commentSave sendMessage = new m2s_get_commentSave();
        sendMessage.postValues = new List<postValue>();
        sendMessage.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
        sendMessage.postValues.Add(new postValue("typeFlag", "4"));
        sendMessage.postValues.Add(new postValue("commentText", inputCommend.text));
        sendMessage.postValues.Add(new postValue("remark", GameEntry.GameData.userSign));
        // Both callbacks only write to the log, so the user is never told the real result.
        M2SInfo sendM2SInfo = new M2SInfo(sendMessage, GetCommentSuccess, GetCommentFailure, true);
        GameEntry.WebRequestToServerComponent.SendPostMsg(sendM2SInfo);

        // The dialog does not depend on either callback, so it appears even when GetCommentFailure
        // later runs.
        DialogParams dialogParam = new DialogParams();
        dialogParam.Mode = 1;
        dialogParam.Message = GameEntry.Localization.GetString("MainForm.PingJuaSuccess");
        GameEntry.UI.OpenDialog(dialogParam);
        givePingjiaPanel.SetActive(false);
        // Clearing the text means the feedback panel is blank the next time it is opened.
        inputCommend.text = string.Empty;
    }

    /// <summary>
    /// 成功回调函数
    /// </summary>
    /// <param name="obj"></param>
    public void GetCommentSuccess(object obj)
    {
        Debug.Log("comment back");
    }

    /// <summary>
    /// 失败回调函数
    /// </summary>
    /// <param name="obj"></param>
    public void GetCommentFailure(object obj)
    {
        Debug.Log("comment failure");
    }


    /// <summary>
    /// 点击退出键退出
    /// </summary>
    public void OnClickEscape()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Close();
        }
    }

}
