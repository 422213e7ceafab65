// Stand-in for ShareSDK (social sharing) and the MiniJSON helper bundled with it: nothing is shared; the share panel reports Cancel.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        Unknown, SinaWeibo, WeChatMoments, QQ, WeChatFavorites, GooglePlus, Twitter, Facebook, FacebookMessenger, YouTube,
        Instagram, LINE, WhatsApp, Kakao, KakaoStory, Pinterest, Tumblr, Pocket, Flipboard, Douban, Youdao, Evernote, Hike,
        Telegram, Mix, Buffer, Reddit, VKontakte, Renren, Bluetooth, Yixin, YixinMoments, Mingdao, Line, QZone, Dropbox, Instapaper
    }

    public enum ContentType { Image = 2 }

    public enum ResponseState { Success = 1, Fail, Cancel }

    public class ShareContent
    {
        internal readonly Hashtable Content = new Hashtable();
        public void SetHidePlatforms(string[] platforms) { Content["hidePlatforms"] = platforms; }
        public void SetText(string text) { Content["text"] = text; }
        public void SetImagePath(string path) { Content["imagePath"] = path; }
        public void SetTitle(string title) { Content["title"] = title; }
        public void SetTitleUrl(string url) { Content["titleUrl"] = url; }
        public void SetShareType(int type) { Content["type"] = type; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);
        public EventHandler shareHandler;
        int reqID;

        /// <summary>
        /// Unlike ShareSDK, no share menu is shown and the platforms and content are ignored: the
        /// handler, if set, is called at once with Cancel and an empty Hashtable.
        /// </summary>
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            reqID++;
            if (shareHandler != null) shareHandler(reqID, ResponseState.Cancel, PlatformType.Unknown, new Hashtable());
            return reqID;
        }
    }
}

public static class MiniJSON
{
    public static string jsonEncode(object json) { return LitJson.JsonMapper.ToJson(json); }
}
