// Stand-in for the Android billing SDK (Java class com.sdk.API behind AndroidJavaClass): every payment is declined ("Fail").
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

internal static class ComSdkApi
{
    // Only test code may set this: nothing in the game, the player, a setting or a file does.
    internal static bool PayAnswersOKForTests;

    [ModuleInitializer]
    internal static void Register()
    {
        AndroidJavaClass.Register("com.sdk.API", Call);
        EngineLoop.OnReset += () => PayAnswersOKForTests = false;
    }

    static object Call(string method, object[] args)
    {
        switch (method)
        {
            case "Init": Answer("EnterGame"); break;
            case "Pay": Answer(PayAnswersOKForTests ? "OK" : "Fail"); break;
            case "LogOut": Answer("ExitGame"); break;
        }
        return null;
    }

    // The native side answers on a later frame through a message to the object carrying CmSDKPageInterface.
    static void Answer(string result)
    {
        if (CmSDKPageInterface.Instance != null) CmSDKPageInterface.Instance.StartCoroutine(SendNextFrame(result));
    }

    static IEnumerator SendNextFrame(string result)
    {
        yield return null;
        if (CmSDKPageInterface.Instance != null) CmSDKPageInterface.Instance.gameObject.SendMessage("CallBack", result);
    }
}
