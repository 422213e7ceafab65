/*
 * Loads the game's assets by short name through the framework's resource manager and hands them to a
 * callback: UI item prefabs (Assets/GameMain/UI/UIItems), media player and model prefabs
 * (Assets/GameMain/Entities), UI sprites and sprite sheets (Assets/GameMain/UI/UISprites, name with
 * extension) and text assets (Assets/GameMain/Configs). Callers instantiate the prefabs themselves.
 * A load that fails is logged and its callback is not called.
 */
using GameFramework;
using GameFramework.Resource;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public static class ResourceUtility
    {
        public static void LoadUIItem(string itemName, Action<GameObject> onLoaded)
        {
            Load(AssetUtility.GetUIItemAsset(itemName), (asset, data) => onLoaded(asset as GameObject), null);
        }

        public static void LoadUIItem(string itemName, Action<GameObject, object> onLoaded, object userData)
        {
            Load(AssetUtility.GetUIItemAsset(itemName), (asset, data) => onLoaded(asset as GameObject, data), userData);
        }

        public static void LoadMediaPlayerItem<T>(string itemName, Action<GameObject, T> onLoaded, T userData)
        {
            Load(AssetUtility.GetEntityAsset(itemName), (asset, data) => onLoaded(asset as GameObject, (T)data), userData);
        }

        /// <summary>
        /// 加载精灵并设置到 Image 上；nativeSize 为真时按图片原始尺寸设置 Image 大小。
        /// </summary>
        public static void LoadUISprite(string spriteName, Image image, bool nativeSize = false)
        {
            Load(AssetUtility.GetUISpriteAsset(spriteName), (asset, data) =>
            {
                if (image == null)
                {
                    return;
                }
                image.sprite = ToSprite(asset);
                if (nativeSize)
                {
                    image.SetNativeSize();
                }
            }, null);
        }

        /// <summary>
        /// 加载整张贴图（序列帧图集），由调用者切分。这里加载的贴图都可读，readable 不改变结果。
        /// </summary>
        public static void LoadUISprites(string textureName, Action<Texture2D> onLoaded, bool readable = false)
        {
            Load(AssetUtility.GetUISpriteAsset(textureName), (asset, data) =>
            {
                Texture2D texture = asset as Texture2D;
                if (texture == null && asset is Sprite)
                {
                    texture = ((Sprite)asset).texture;
                }
                onLoaded(texture);
            }, null);
        }

        public static void LoadText(string assetName, Action<string> onLoaded)
        {
            Load(AssetUtility.GetConfigAsset(assetName), (asset, data) =>
            {
                TextAsset textAsset = asset as TextAsset;
                onLoaded(textAsset != null ? textAsset.text : string.Empty);
            }, null);
        }

        private static Sprite ToSprite(object asset)
        {
            Sprite sprite = asset as Sprite;
            Texture2D texture = asset as Texture2D;
            if (sprite == null && texture != null)
            {
                sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            return sprite;
        }

        private static void Load(string assetName, Action<object, object> onSuccess, object userData)
        {
            GameEntry.Resource.LoadAsset(assetName, new LoadAssetCallbacks(
                (name, asset, duration, data) => onSuccess(asset, data),
                (name, status, errorMessage, data) => Log.Warning(string.Format("Load asset '{0}' failure: {1}", name, errorMessage))), userData);
        }
    }
}
