/*
 * Runs a photo view in which child 0 holds the capture controls and child 1 the preview.
 * OnClickPhoto hides the controls and fires PhotoEventArgs. When a PhotoSuccessEventArgs arrives
 * with the saved file path, the preview is shown and the file is loaded through WWW into a sprite
 * on img. OnClickShare opens the ShareSDK platform list for that same file, and results come back
 * to OnShareResultHandler. OnClickShowUI re-enables the UI root, destroys this object and drops
 * the event subscription made in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameFramework;
using GameFramework.Event;
namespace TeltaTix
{
    public class PhotoForm : MonoBehaviour
    {
        public GameObject maskObj;
        /// <summary>
        /// Taken in Start from the GameObject named "Location", which must exist and carry the
        /// ShareSDK component.
        /// </summary>
        cn.sharesdk.unity3d.ShareSDK shareSDK;
        /// <summary>
        /// Path of the latest photo; it is used both for loading and as the shared image path.
        /// </summary>
        private string imageName;
        public UnityEngine.UI.Image img;
        /// <summary>
        /// The sprite currently shown, kept so its texture can be destroyed when it is replaced or
        /// when this object goes away.
        /// </summary>
        private Sprite loadedSprite;
        public PhotoForm()
        {


        }

        void Start()
        {
            GameEntry.Event.Subscribe(PhotoSuccessEventArgs.EventId, onSuccessEvent);
            shareSDK = GameObject.Find("Location").GetComponent<cn.sharesdk.unity3d.ShareSDK>();
            shareSDK.shareHandler = OnShareResultHandler;
            // The preview stays hidden until a photo arrives.
            transform.GetChild(1).gameObject.SetActive(false);
        }
        // Update is called once per frame
        void Update()
        {

        }
        public void onSuccessEvent(object obj, GameEventArgs e)
        {
            PhotoSuccessEventArgs ne = e as PhotoSuccessEventArgs;
            imageName = ne._imgname;
            transform.GetChild(1).gameObject.SetActive(true);
            StartCoroutine(loadImg("file://" + imageName));
        }
        IEnumerator loadImg(string path)
        {
            Debug.Log("path=" + path);
            WWW www = new WWW(path);
            yield return www;
            // On an error the previous sprite stays shown and nothing is replaced.
            if (www != null && string.IsNullOrEmpty(www.error))
            {
                Texture2D texture = www.texture;
                // The sprite covers the whole texture with its pivot at the centre.
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                this.img.sprite = sprite;
                // The old sprite and its texture are destroyed only after the new sprite is
                // assigned, so img never points at a destroyed sprite.
                if (loadedSprite != null)
                {
                    Destroy(loadedSprite.texture);
                    Destroy(loadedSprite);
                }
                loadedSprite = sprite;
            }
            if (www != null)
            {
                // Disposed whether or not loading succeeded, releasing the request.
                www.Dispose();
            }
        }
        void OnDestroy()
        {
            if (loadedSprite != null)
            {
                Destroy(loadedSprite.texture);
                Destroy(loadedSprite);
            }
        }
        public void OnClickShowUI()
        {

            GameEntry.UI.GetInstanceRoot().gameObject.SetActive(true);
            // Destroy takes effect at the end of the frame, so the Unsubscribe below still runs.
            Destroy(this.gameObject);
            GameEntry.Event.Unsubscribe(PhotoSuccessEventArgs.EventId, onSuccessEvent);
        }
        public void OnClickPhoto()
        {
            transform.GetChild(0).gameObject.SetActive(false);
            GameEntry.Event.Fire(PhotoEventArgs.EventId, new PhotoEventArgs());
        }

        public void OnClickShare()
        {

            cn.sharesdk.unity3d.ShareContent content = new cn.sharesdk.unity3d.ShareContent();         
            // Platform type ids, turned into decimal strings of their enum values, that are hidden
            // from the share picker.
            string[] strings = { ((int)cn.sharesdk.unity3d.PlatformType.SinaWeibo).ToString(), ((int)cn.sharesdk.unity3d.PlatformType.WeChatMoments).ToString(), ((int)cn.sharesdk.unity3d.PlatformType.QQ).ToString(), ((int)cn.sharesdk.unity3d.PlatformType.WeChatFavorites).ToString(), ((int)cn.sharesdk.unity3d.PlatformType.GooglePlus).ToString() ,((int)cn.sharesdk.unity3d.PlatformType.Twitter).ToString(),
                 ((int)cn.sharesdk.unity3d.PlatformType.Facebook).ToString(),((int)cn.sharesdk.unity3d.PlatformType.FacebookMessenger).ToString(),((int)cn.sharesdk.unity3d.PlatformType.YouTube).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Instagram).ToString(),((int)cn.sharesdk.unity3d.PlatformType.LINE).ToString(),((int)cn.sharesdk.unity3d.PlatformType.WhatsApp).ToString(),
                 ((int)cn.sharesdk.unity3d.PlatformType.Kakao).ToString(),((int)cn.sharesdk.unity3d.PlatformType.KakaoStory).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Pinterest).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Tumblr).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Pocket).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Flipboard).ToString(),
                 ((int)cn.sharesdk.unity3d.PlatformType.Douban).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Youdao).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Evernote).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Hike).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Telegram).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Mix).ToString(),
                 ((int)cn.sharesdk.unity3d.PlatformType.Buffer).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Reddit).ToString(),((int)cn.sharesdk.unity3d.PlatformType.VKontakte).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Renren).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Bluetooth).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Yixin).ToString(),
                 ((int)cn.sharesdk.unity3d.PlatformType.YixinMoments).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Mingdao).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Line).ToString(),((int)cn.sharesdk.unity3d.PlatformType.QZone).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Pinterest).ToString(),((int)cn.sharesdk.unity3d.PlatformType.VKontakte).ToString(),
                 ((int)cn.sharesdk.unity3d.PlatformType.Dropbox).ToString(),((int)cn.sharesdk.unity3d.PlatformType.Instapaper).ToString()
            };
            content.SetHidePlatforms(strings);
            content.SetText("这是分享内容");
            content.SetImagePath(imageName);
            content.SetTitle("一米世界");
            content.SetTitleUrl("http://sharesdk.cn");
            content.SetShareType((int)cn.sharesdk.unity3d.ContentType.Image);
            // Opens the picker for an image share of imageName with the hidden platforms removed;
            // the outcome arrives at OnShareResultHandler.
            shareSDK.ShowPlatformList(null, content, 100, 100);
            
        }
        public void onClickCancle()
        {
            // Restores the capture controls and hides the preview, undoing OnClickPhoto and
            // onSuccessEvent.
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        /// <summary>
        /// Only prints the outcome; on Fail it reads the "stack" and "msg" entries of result.
        /// </summary>
        void OnShareResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
        {
            string result_str = string.Empty;
            if (state == cn.sharesdk.unity3d.ResponseState.Success)
            {
                print("share successfully - share result :");
                print(MiniJSON.jsonEncode(result));
            }
            else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
            {
                print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
            }
            else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
            {
                print("cancel !");
            }

        }
    }
}
