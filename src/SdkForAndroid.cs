/*
 * Forwards each SDK call to a static method of the same name on one Java class, passing the
 * arguments through unchanged.
 */
using UnityEngine;

/*
 *Android平台接口和实现
 */
public class SdkForAndroid : SDKBase
{
    AndroidJavaClass jc = null;
    public SdkForAndroid()
    {
        jc = new AndroidJavaClass("com.sdk.API");
    }

    public override void Init(int flag = 0)
    {
        // Every override repeats this null check, so with no Java class object the call does
        // nothing.
        if (jc != null)
        {
           
            jc.CallStatic("Init", flag);
        }
    }

    public override void Login()
    {
        if (jc != null)
        {
            jc.CallStatic("Login");
        }
    }

    public override void LogOut()
    {
        if (jc != null)
        {
            jc.CallStatic("LogOut");
        }
    }

    public override void Pay(int num, string orderId)
    {
        if (jc != null)
        {
            jc.CallStatic("Pay", num, orderId);
        }
    }

    public override void GameCenter()
    {
        if (jc != null)
        {
            jc.CallStatic("GameCenter");
        }
    }


}
