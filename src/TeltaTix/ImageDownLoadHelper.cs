/*
 * Downloads the web images that the server's data names (icons, logos, maps, content pictures) and
 * puts them into an Image (as a sprite), a RawImage or a Material, or only into the cache. A picture
 * is fetched once: it is kept in memory and in a file under persistentDataPath/ImageCache named by
 * the MD5 of its URL, and later requests, also those made while it is downloading, take it from
 * there. The target keeps its old picture until the download is done; a failed download is logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public class ImageDownLoadHelper : GameFrameworkComponent
    {
        private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        private readonly Dictionary<string, List<Action<Texture2D>>> loading = new Dictionary<string, List<Action<Texture2D>>>();

        public void DownLoadImage(string url)
        {
            GetTexture(url, null);
        }

        public void DownLoadImage(string url, Image image)
        {
            GetTexture(url, texture =>
            {
                if (image != null)
                {
                    image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
            });
        }

        public void DownLoadImage(string url, RawImage rawImage)
        {
            GetTexture(url, texture =>
            {
                if (rawImage != null)
                {
                    rawImage.texture = texture;
                }
            });
        }

        public void DownLoadImage(string url, Material material)
        {
            GetTexture(url, texture =>
            {
                if (material != null)
                {
                    material.mainTexture = texture;
                }
            });
        }

        private void GetTexture(string url, Action<Texture2D> onLoaded)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Texture2D texture;
            if (textures.TryGetValue(url, out texture))
            {
                if (onLoaded != null)
                {
                    onLoaded(texture);
                }
                return;
            }
            List<Action<Texture2D>> waiting;
            if (loading.TryGetValue(url, out waiting))
            {
                if (onLoaded != null)
                {
                    waiting.Add(onLoaded);
                }
                return;
            }
            waiting = new List<Action<Texture2D>>();
            if (onLoaded != null)
            {
                waiting.Add(onLoaded);
            }
            loading.Add(url, waiting);
            StartCoroutine(Download(url));
        }

        private IEnumerator Download(string url)
        {
            string cachePath = Path.Combine(Application.persistentDataPath, "ImageCache");
            string cacheFile = Path.Combine(cachePath, Md5(url));
            bool cached = File.Exists(cacheFile);
            WWW www = new WWW(cached ? "file://" + cacheFile : url);
            yield return www;

            Texture2D texture = null;
            if (string.IsNullOrEmpty(www.error))
            {
                texture = www.texture;
                if (!cached)
                {
                    Directory.CreateDirectory(cachePath);
                    File.WriteAllBytes(cacheFile, www.bytes);
                }
            }
            else
            {
                Debug.LogWarning(string.Format("Download image '{0}' failure: {1}", url, www.error));
            }
            www.Dispose();

            List<Action<Texture2D>> waiting = loading[url];
            loading.Remove(url);
            if (texture == null)
            {
                yield break;
            }
            textures[url] = texture;
            for (int i = 0; i < waiting.Count; i++)
            {
                waiting[i](texture);
            }
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
