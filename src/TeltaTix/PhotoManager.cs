/*
 * Takes the photo that PhotoForm asks for (PhotoEventArgs): at the end of the frame it reads the
 * screen into a texture, saves it as a PNG under persistentDataPath/Photos and fires
 * PhotoSuccessEventArgs with the file's path.
 */
using GameFramework.Event;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public class PhotoManager : GameFrameworkComponent
    {
        private EventComponent eventComponent;

        private void Start()
        {
            eventComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            eventComponent.Subscribe(PhotoEventArgs.EventId, OnPhoto);
        }

        private void OnDestroy()
        {
            if (eventComponent != null)
            {
                eventComponent.Unsubscribe(PhotoEventArgs.EventId, OnPhoto);
            }
        }

        private void OnPhoto(object sender, GameEventArgs e)
        {
            StartCoroutine(TakePhoto());
        }

        private IEnumerator TakePhoto()
        {
            yield return new WaitForEndOfFrame();
            Texture2D photo = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            photo.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            photo.Apply();

            string folder = Path.Combine(Application.persistentDataPath, "Photos");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "Photo" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
            File.WriteAllBytes(path, photo.EncodeToPNG());
            Destroy(photo);
            eventComponent.Fire(this, new PhotoSuccessEventArgs(path));
        }
    }
}
