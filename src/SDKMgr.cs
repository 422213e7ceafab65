/*
 * Picks the phone platform's SDK (SdkForAndroid on Android, the do-nothing SDKBase elsewhere) and
 * passes init, log-out and payment on to it. The SDK answers through CmSDKPageInterface.CallBack.
 */
using UnityEngine;

public class SDKMgr
{
    /// <summary>
    /// 支付参数：payType 1 微信，2 支付宝；payInfo 支付订单信息
    /// </summary>
    public class PayData
    {
        public int payType;
        public string payInfo;

        public PayData(int type, string info)
        {
            payType = type;
            payInfo = info;
        }
    }

    private static SDKMgr _instance;
    private SDKBase sdk;

    public static SDKMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SDKMgr();
            }
            return _instance;
        }
    }

    private SDKMgr()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            sdk = new SdkForAndroid();
        }
        else
        {
            sdk = new SDKBase();
        }
    }

    public void Init()
    {
        sdk.Init();
    }

    public void LogOut()
    {
        sdk.LogOut();
    }

    public void Pay(PayData data)
    {
        sdk.Pay(data.payType, data.payInfo);
    }
}
