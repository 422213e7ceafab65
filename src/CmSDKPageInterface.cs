/*
 * Acts as a scene singleton that routes payment, exit and startup requests either to SDKMgr or,
 * when SDK mode is off, to local fallbacks. Awake publishes the instance and turns SDK mode on, so
 * Instance is null until some Awake has run. In SDK mode the caller's callback is stored in
 * payAction or enterGame and fired later by CallBack according to the result string it receives.
 * Outside SDK mode callbacks run at once.
 */
using System.Collections.Generic;
using UnityEngine;
using TeltaTix;
using System;

public class CmSDKPageInterface : MonoBehaviour
{
    static CmSDKPageInterface _instance;
    public class PayMess
    {
        public string payid;
        public string RMB;

        public PayMess(string id, string rmb)
        {
            payid = id;
            RMB = rmb;
        }
    }

    /// <summary>
    /// Keyed price table filled once in Start: each key maps to a three-digit id and an amount
    /// string, e.g. key "100" gives id "001" and amount "0.1". Dictionary.Add throws on a repeated
    /// key, so new entries need unique keys.
    /// </summary>
    Dictionary<string, PayMess> payMess = new Dictionary<string, PayMess>();

    public static CmSDKPageInterface Instance
    {
        get
        {
            return _instance;
        }
    }
  


    void Start()
    {
        payMess.Add("100", new PayMess("001", "0.1"));
        payMess.Add("1", new PayMess("002", "1"));
        payMess.Add("52", new PayMess("003", "1"));
        payMess.Add("53", new PayMess("004", "1"));
        payMess.Add("54", new PayMess("005", "1"));
        payMess.Add("2", new PayMess("006", "2"));
        payMess.Add("3", new PayMess("007", "4"));
        payMess.Add("4", new PayMess("008", "6"));
        payMess.Add("5", new PayMess("009", "8"));
        payMess.Add("6", new PayMess("010", "10"));
        payMess.Add("23", new PayMess("011", "10"));
        payMess.Add("22", new PayMess("012", "10"));
        payMess.Add("24", new PayMess("013", "10"));
        payMess.Add("7", new PayMess("014", "12"));
        payMess.Add("10", new PayMess("015", "12"));
        payMess.Add("11", new PayMess("016", "12"));
        payMess.Add("12", new PayMess("017", "12"));
        payMess.Add("8", new PayMess("018", "15"));
        payMess.Add("9", new PayMess("019", "20"));
    }

    void Awake()
    {
        _instance = this;
        // This overrides whatever was set on the serialized isOpenSdk field, so SDK mode is on
        // after Awake unless code changes it later.
        isOpenSdk = true;
    }
    #region SDK实现接口
    /// <summary>
    /// 游戏内充值
    /// </summary>
    /// <param name="action">充值成功失败回调</param>
    /// <param name="mess">充值参数</param>
    /// <param name="payType">支付类型</param>
    public void InCharge(Action<bool> action, string mess = "", int payType = 1)
    {

        if (isOpenSdk)
        {
            // Only the latest callback is kept; a second charge before a result arrives replaces
            // the first.
            payAction = action;
            payInfo = mess;

            SDKMgr.Instance.Pay(new SDKMgr.PayData(payType, mess));
        }
        else
        {
            // Without the SDK every charge counts as successful immediately.
            action(true);
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        if (isOpenSdk)
        {
            SDKMgr.Instance.LogOut();
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 启动游戏接口
    /// </summary>
    /// <param name="initgame">进入游戏</param>
    public void StartGame(Action initgame)
    {
        if (isOpenSdk)
        {
            // Stored before Init so it is in place when CallBack later receives "EnterGame".
            enterGame = initgame;
            SDKMgr.Instance.Init();
        }
        else
        {
            if (initgame != null)
                initgame();
        }

    }

    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="result"></param>
    void CallBack(string result)
    {
        Debug.LogError("CallBack string" + result);
        if (result == "OK")
        {
            if (payAction != null)
            {
                payAction(true);
                // Cleared after success so a repeated result does not fire the same callback
                // twice; on "Fail" below it stays set.
                payAction = null;
            }
        }
        if (result == "Fail")
        {
            if (payAction != null)
            {
                payAction(false);
            }
        }
        else if (result == "EnterGame")  //sdk初始化结束进入游戏
        {
            if (enterGame != null)
            {
                enterGame();
                enterGame = null;
            }
        }
        else if (result == "ExitGame")
        {
            Application.Quit();
        }
    }

    #endregion

    /// <summary>
    /// 是否是SDK运行模式
    /// </summary>
    [HideInInspector]
    public bool isOpenSdk = true;

    /// <summary>
    /// 充值回调
    /// </summary>
    public Action<bool> payAction = null;

    /// <summary>
    /// 进入游戏回调
    /// </summary>
    public Action enterGame = null;
    string payInfo;
}
