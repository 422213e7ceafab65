/*************************************************
 * 手机平台SDK基类
 *************************************************/
using UnityEngine;

/// <summary>
/// Default platform SDK whose virtual methods all do nothing; SdkForAndroid overrides each one to
/// call into Java.
/// </summary>
public class SDKBase
{
    public SDKBase() { }

    public virtual void Init(int flag = 0){}
   
    public virtual void Login() { }

    public virtual void LogOut() { }

    public virtual void Pay(int num, string orderId ) { }

    public virtual void GameCenter() { }

  
}
