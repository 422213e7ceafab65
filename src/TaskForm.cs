/*
 * Drives a task screen with a daily sign-in row, a prize wheel and a scrollable activity list.
 * OnInit builds five reward entries and five growth entries and hides the wheel panel. Each
 * OnResume starts two coroutines: one fetches the current time over the web and then restores the
 * sign-in count and last sign-in date from PlayerPrefs, and the other sizes the scroll content.
 * The sign-in state in signNum, lastSign and today is shared by GetDateTime, IsSingn, InitData and
 * OnClickSignBtn. A fifth sign-in opens the wheel, and the dialog shown after a spin hides it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 任务界面脚本
/// </summary>
public class TaskForm : TeltaTix.UGuiForm
{
    public GameObject rewardParent, rewardItem;
    public GameObject growParent, growItem;
    public GameObject signBtn;

    public Text jifenText;
    /// <summary>
    /// Current date from the time service or the device clock; it holds default(DateTime) until
    /// GetDateTime finishes, so sign-in clicks before then compare against that value.
    /// </summary>
    private DateTime today;
    private DateTime lastSign;
    /// <summary>
    /// Count of consecutive daily sign-ins, persisted under SignNumPrefs and also shown as the
    /// points text.
    /// </summary>
    public int signNum;

    /// <summary>
    /// PlayerPrefs keys: the sign-in count is stored as an int and the last sign-in date as a
    /// string.
    /// </summary>
    public const string SignNumPrefs = "SignNum";
    public const string SignDataPrefs = "SignData";

    public GameObject chouJiangPanel;

    public RectTransform content;
    /// <summary>
    /// Sections whose heights are summed by initCoutentHeight to size content.
    /// </summary>
    public List<RectTransform> contentChild = new List<RectTransform>();
    public GameObject huoDongDetail;

    public Transform zhuanPan;

    #region 转盘旋转的参数

    /// <summary>
    /// 暂停转盘旋转
    /// </summary>
    private bool _isPause = true;
    /// <summary>
    /// 转盘圈数
    /// </summary>
    private int _cyclesNum = 10;
    /// <summary>
    /// 转动时间
    /// </summary>
    private float _duration = 3f;

    #endregion

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
        // Each reward entry opens the shared activity detail panel when clicked.
        for (int i = 0; i < 5; i++)
        {
            GameObject t_reward = Instantiate(rewardItem);
            t_reward.transform.SetParent(rewardParent.transform);
            // SetParent keeps the world transform by default, so the scale is reset to one to undo
            // any scaling the parent applies.
            t_reward.transform.localScale = Vector3.one;
            t_reward.GetComponent<Button>().onClick.AddListener(() => { showHuoDongDetail(); });
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject t_grow = Instantiate(growItem);
            t_grow.transform.SetParent(growParent.transform);
            t_grow.transform.localScale = Vector3.one;
        }

        chouJiangPanel.SetActive(false);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);

    }

    protected internal override void OnResume()
    {
        base.OnResume();
        // Both coroutines run independently, and each runs again on every resume.
        StartCoroutine(GetDateTime());
        StartCoroutine(initCoutentHeight());
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }

    private IEnumerator GetDateTime()
    {
        Debug.Log("没有执行？");
        // Asks a public time service for the current time; an empty or unparsable reply falls back
        // to the device clock.
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2");

        yield return www;
        if (www.text == string.Empty || www.text.Trim() == string.Empty)
        {
            today = DateTime.Now;
        }
        else
        {
            Debug.Log("www.text=" + www.text);
            // The reply is read as key=value, and the first ten characters of the value are taken
            // as Unix seconds.
            string[] parts = www.text.Split('=');
            long ts;
            if (parts.Length > 1 && parts[1].Length >= 10 && long.TryParse(parts[1].Substring(0, 10), out ts))
            {
                today = GetTime(parts[1].Substring(0, 10));
            }
            else
            {
                today = DateTime.Now;
            }
        }
        www.Dispose();
        // GetInt returns 0 when the key is absent, so a first run starts at zero sign-ins.
        signNum = PlayerPrefs.GetInt(SignNumPrefs);
        jifenText.text = signNum.ToString() + " 积分";
        // The default is DateTime.MinValue formatted and parsed back, which gives MinValue when
        // nothing has been saved yet.
        lastSign = DateTime.Parse(PlayerPrefs.GetString(SignDataPrefs, DateTime.MinValue.ToString()));
        Debug.Log("signNum=" + signNum + ",lastSign=" + lastSign.ToString() + ",today=" + today.ToString());
        // A gap of more than one calendar day since the last sign-in resets the streak; the
        // MinValue default always counts as such a gap.
        if (!IsContinuous(today, lastSign))
        {
            InitData();
        }
        IsSingn();
    }

    private void IsSingn()
    {
        // The next slot is offered only if the player has not signed in on today's date.
        if (!IsOneDay(today, lastSign))
        {
            // For slots 0–3 the next slot becomes clickable and its third child is shown; for
            // example, signNum 2 enables child 2.
            if (signNum <= 3)
            {
                signBtn.transform.GetChild(signNum).GetChild(2).gameObject.SetActive(true);
                signBtn.transform.GetChild(signNum).GetComponent<Button>().enabled = true;
            }
            else if(signNum == 4)
            {
                // At four sign-ins, child 4 is activated as a whole, and the next click hides it
                // again.
                signBtn.transform.GetChild(signNum).gameObject.SetActive(true);
            }
            else
            {
                // Beyond four sign-ins the streak restarts; InitData calls back here with signNum
                // 0, so the recursion stops after one level.
                InitData();
            }
        }
        // Shows the two markers on every slot already earned, from child 0 up to signNum - 1.
        for (int i = 0; i < signNum; i++)
        {
            signBtn.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            signBtn.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
        }
    }

    private void InitData()
    {
        // Every child except the last is disabled and has its first three children hidden.
        for (int i = 0; i < signBtn.transform.childCount - 1; i++)
        {
            signBtn.transform.GetChild(i).GetComponent<Button>().enabled = false;
            for (int j = 0; j < 3; j++)
            {
                signBtn.transform.GetChild(i).GetChild(j).gameObject.SetActive(false);
            }
        }
        // Deleting the keys and reading them back yields 0 and MinValue, the same state as a first
        // run.
        PlayerPrefs.DeleteKey(SignNumPrefs);
        PlayerPrefs.DeleteKey(SignDataPrefs);
        signNum = PlayerPrefs.GetInt(SignNumPrefs);
        jifenText.text = signNum.ToString() + " 积分";
        lastSign = DateTime.Parse(PlayerPrefs.GetString(SignDataPrefs, DateTime.MinValue.ToString()));
        IsSingn();
    }

    /// <summary>
    /// 无限连续签到的方式
    /// </summary>
    public void OnClickSignBtn()
    {
        // Allows at most one sign-in per calendar day; the count and date are saved at once.
        if (!IsOneDay(today, lastSign))
        {
            signNum++;
            lastSign = today;
            PlayerPrefs.SetInt(SignNumPrefs, signNum);
            PlayerPrefs.SetString(SignDataPrefs, today.ToString());
            jifenText.text = signNum.ToString() + " 积分";
            // For example, signNum becoming 3 marks child 2; at 5 the else branch hides child 4,
            // the slot IsSingn activated at four sign-ins.
            if (signNum <= 4)
            {
                signBtn.transform.GetChild(signNum - 1).GetChild(0).gameObject.SetActive(true);
                signBtn.transform.GetChild(signNum - 1).GetChild(1).gameObject.SetActive(true);
            }
            else//关闭签到面板，进行转盘抽奖
            {
                //关闭原来的按钮
                signBtn.transform.GetChild(signNum - 1).gameObject.SetActive(false);
                //开启转盘
                chouJiangPanel.SetActive(true);
            }
        }
        else
        {
            Debug.Log("同一天不可以继续签到了");
        }
    }

    #region 时间相关的系统方法

    /// <summary>
    /// 是不是同一天
    /// </summary>
    /// <param name="now"></param>
    /// <param name="old"></param>
    /// <returns></returns>
    private bool IsOneDay(DateTime now, DateTime old)
    {
        // Compares calendar fields only, so the times of day are ignored.
        return now.Year == old.Year && now.Month == old.Month && now.Day == old.Day;
    }
    /// <summary>
    /// 是不是连续签到
    /// </summary>
    /// <param name="now"></param>
    /// <param name="old"></param>
    /// <returns></returns>
    public bool IsContinuous(DateTime now, DateTime old)
    {
        // Compares dates without times, so 23:59 one day and 00:01 the next differ by one day and
        // count as continuous; a negative gap also passes.
        return (now.Date - old.Date).Days <= 1;
    }

    public static DateTime GetTime(string timeStamp)
    {
        // The Unix epoch is shifted into the local time zone, so the result is local time.
        var start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies seconds by 10^7, turning them into 100-nanosecond
        // ticks; for example, "60" gives 600000000 ticks, or 60 seconds.
        var lTime = long.Parse(timeStamp + "0000000");
        var toNow = new TimeSpan(lTime);
        return start.Add(toNow);

    }

    #endregion

    public void OnClickCloseBtn()
    {
        Close();
    }

    public void OnClickCloseChouJiangPanel()
    {
        chouJiangPanel.SetActive(false);
    }

    /// <summary>
    /// 页面显示之前调整筛选列表的高度
    /// </summary>
    /// <returns></returns>
    IEnumerator initCoutentHeight()
    {
        // Sections without a ContentSizeFitter add their current rect height.
        float height = 0.0f;
        for (int i = 0; i < contentChild.Count; ++i)
        {
            if (contentChild[i].GetComponent<ContentSizeFitter>() == null)
            {
                height += contentChild[i].GetComponent<RectTransform>().rect.height;
            }
            else
            {
                // Waits until the end of the frame so the fitter has applied its layout before the
                // preferred height is read; each fitted section costs one frame.
                yield return new WaitForEndOfFrame();
                height += LayoutUtility.GetPreferredHeight(contentChild[i].GetComponent<RectTransform>());
            }

        }
        // Keeps the current width and adds 100 units below the summed height.
        content.sizeDelta = new Vector2(content.sizeDelta.x, height + 100);
        // The detail panel is hidden only after all the heights have been measured.
        huoDongDetail.SetActive(false);
    }

    /// <summary>
    /// 关闭活动详情的按钮
    /// </summary>
    public void OnCloseHuoDongDetail()
    {
        huoDongDetail.SetActive(false);
    }

    /// <summary>
    /// 显示活动详情
    /// </summary>
    private void showHuoDongDetail()
    {
        huoDongDetail.SetActive(true);
    }

    /// <summary>
    /// 兑换按钮点击
    /// </summary>
    public void OnClickDuiHuanBtn()
    {
        TeltaTix.UIExtension.OpenUIForm(TeltaTix.GameEntry.UI, TeltaTix.UIFormId.DuiHuanForm, null);
    }

    /// <summary>
    /// 转盘开始旋转
    /// </summary>
    public void OnClickChouJiangBtn()
    {
        // _isPause blocks a new spin until the running one completes.
        if (_isPause)
        {
            _isPause = false;

            //整体旋转的度数
            int anlge = 0;
            //产生随机数，转盘一共6种结果
            int rotNum = UnityEngine.Random.Range(1, 7);

            //用来算：需要转出的度数，将来（custom)
            anlge = _cyclesNum * 360 + rotNum * 60;
            // With ten full turns and 60° per segment, rotNum 3 gives 3600 + 180 = 3780 degrees;
            // FastBeyond360 keeps the full turns, and OutQuad slows the wheel to a stop over
            // _duration.
            Debug.Log("本次旋转的度数：" + anlge + "\r\n本次随机的结果：" + rotNum);
            //使用官方Dotween的方法转动
            zhuanPan.DORotate(new Vector3(0, 0, anlge), _duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                // Allows the next spin once this one has stopped.
                _isPause = true;

                string str = string.Empty;
                // Random.Range with ints excludes its upper bound, so rotNum is 1–6 and matches
                // one of these cases.
                switch (rotNum)
                {
                    case 1:
                        Debug.Log("获得：洋娃娃");
                        str = "恭喜获得：洋娃娃一个";
                        break;
                    case 2:
                        Debug.Log("获得：+300");
                        str = "恭喜获得：+300";
                        break;
                    case 3:
                        Debug.Log("获得：KFC优惠券");
                        str = "恭喜获得：KFC优惠券";
                        break;
                    case 4:
                        Debug.Log("获得：+200");
                        str = "恭喜获得:+200";
                        break;
                    case 5:
                        Debug.Log("获得：NIKE五折券");
                        str = "恭喜获得：NIKE五折券";
                        break;
                    case 6:
                        Debug.Log("获得：+300积分");
                        str = "恭喜获得：+300积分";
                        break;

                    default:
                        break;
                }

                TeltaTix.DialogParams DialogFormData = new TeltaTix.DialogParams();
                DialogFormData.Mode = 1;
                DialogFormData.Message = str;
                // Confirming the result dialog hides the wheel panel.
                DialogFormData.OnClickConfirm = hideChouJiangPanel;
                TeltaTix.UIExtension.OpenDialog(TeltaTix.GameEntry.UI, DialogFormData);
            });
        }
    }

    /// <summary>
    /// Takes an object argument so it fits the dialog's confirm callback.
    /// </summary>
    void hideChouJiangPanel(object obj)
    {
        chouJiangPanel.SetActive(false);
    }
}
