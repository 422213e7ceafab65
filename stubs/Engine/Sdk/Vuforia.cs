// Stand-in for the Vuforia SDK (image targets, data sets, object tracker, camera device): the host says which target the camera sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, TRACKED = 3 }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        internal string mTrackableName = string.Empty;

        public string TrackableName { get { return mTrackableName; } }
        public Status CurrentStatus { get; private set; }

        // Tracked: the renderers under the target are shown (OnBecameVisible follows while the camera faces them); lost: hidden.
        internal void SetTracked(bool tracked)
        {
            Status previous = CurrentStatus;
            CurrentStatus = tracked ? Status.TRACKED : Status.NO_POSE;
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) r.enabled = tracked;
            if (previous != CurrentStatus)
                foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, CurrentStatus);
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour { }

    public static class VuforiaUnity
    {
        public enum StorageType { STORAGE_APPRESOURCE = 1, STORAGE_ABSOLUTE }
    }

    public class DataSet
    {
        internal readonly List<string> Targets = new List<string>();
        internal readonly List<TrackableBehaviour> Behaviours = new List<TrackableBehaviour>();
        internal readonly List<TrackableBehaviour> Created = new List<TrackableBehaviour>();
        internal bool Active, Destroyed;

        // Reads the data set's .xml (<ImageTarget name="..."/> elements); false when it is missing or unreadable, or the set was destroyed.
        public bool Load(string path, VuforiaUnity.StorageType storageType)
        {
            string file = storageType == VuforiaUnity.StorageType.STORAGE_ABSOLUTE ? path
                : System.IO.Path.Combine(storageType == VuforiaUnity.StorageType.STORAGE_APPRESOURCE
                    ? Application.streamingAssetsPath : Application.persistentDataPath, path);
            if (Destroyed || string.IsNullOrEmpty(path) || !File.Exists(file)) return false;
            var names = new List<string>();
            try
            {
                var doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlElement e in doc.GetElementsByTagName("ImageTarget"))
                    if (e.GetAttribute("name") != string.Empty) names.Add(e.GetAttribute("name"));
            }
            catch (XmlException) { return false; }
            Targets.Clear();
            Targets.AddRange(names);
            return true;
        }
    }

    public abstract class Tracker
    {
        public virtual bool Start() { return true; }
        public virtual void Stop() { }
    }

    public class ObjectTracker : Tracker
    {
        readonly List<DataSet> dataSets = new List<DataSet>();

        public DataSet CreateDataSet()
        {
            var d = new DataSet();
            dataSets.Add(d);
            return d;
        }

        // Binds each image target of the set to a scene target of that name, or creates one (GameObject named after it).
        public bool ActivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || dataSet.Active) return false;
            if (!dataSets.Contains(dataSet)) dataSets.Add(dataSet);
            dataSet.Active = true;
            foreach (string name in dataSet.Targets) Bind(dataSet, name, VuforiaHost.Find(name, false));
            return true;
        }

        TrackableBehaviour Bind(DataSet dataSet, string name, TrackableBehaviour t)
        {
            if (t == null)
            {
                t = new GameObject(name).AddComponent<ImageTargetBehaviour>();
                t.mTrackableName = name;
                dataSet.Created.Add(t);
                VuforiaHost.TargetCreated?.Invoke((ImageTargetBehaviour)t);
            }
            dataSet.Behaviours.Add(t);
            t.SetTracked(false);
            return t;
        }

        // A target of an active set whose object is gone (its image-target group was destroyed and instantiated again)
        // is bound anew in the group now in the scene.
        internal TrackableBehaviour Rebind(string name)
        {
            DataSet d = dataSets.Find(s => s.Active && s.Targets.Contains(name));
            return d == null ? null : Bind(d, name, null);
        }

        public bool DeactivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || !dataSet.Active) return false;
            dataSet.Active = false;
            foreach (TrackableBehaviour t in dataSet.Behaviours)
                if (t != null) t.SetTracked(false);
            dataSet.Behaviours.Clear();
            return true;
        }

        public bool DestroyAllDataSets(bool destroyTrackables)
        {
            foreach (DataSet d in dataSets)
            {
                DeactivateDataSet(d);
                if (destroyTrackables)
                    foreach (TrackableBehaviour t in d.Created)
                        if (t != null) UnityEngine.Object.Destroy(t.gameObject);
                d.Created.Clear();
                d.Destroyed = true;
            }
            dataSets.Clear();
            return true;
        }
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; private set; } = new TrackerManager();
        readonly ObjectTracker objectTracker = new ObjectTracker();

        public T GetTracker<T>() where T : Tracker { return objectTracker as T; }

        internal static void Reset() { Instance = new TrackerManager(); }
    }

    public class CameraDevice
    {
        public static CameraDevice Instance { get; } = new CameraDevice();
        internal bool FlashTorch { get; private set; }

        public bool SetFlashTorchMode(bool on) { FlashTorch = on; return true; }
    }

    // Host side: the camera of the phone.
    internal static class VuforiaHost
    {
        internal static Action<ImageTargetBehaviour> TargetCreated;
        static TrackableBehaviour seen;

        internal static TrackableBehaviour Find(string name, bool byObjectName)
        {
            // Targets whose destruction is queued (DestroyAllDataSets) are gone for the tracker already.
            TrackableBehaviour[] all = Array.FindAll(UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>(), t => !EngineLoop.pendingDestroys.Contains(t.gameObject));
            TrackableBehaviour found = Array.Find(all, t => t.TrackableName == name);
            return found != null || !byObjectName ? found : Array.Find(all, t => t.gameObject.name == name);
        }

        // The camera now sees the target of that trackable (or GameObject) name; the target seen before is lost.
        // A null or unknown name means nothing is seen. Returns whether a target was found.
        internal static bool See(string targetName)
        {
            TrackableBehaviour t = string.IsNullOrEmpty(targetName) ? null
                : Find(targetName, true) ?? TrackerManager.Instance.GetTracker<ObjectTracker>().Rebind(targetName);
            if (seen != null && seen != t) seen.SetTracked(false);
            seen = t;
            if (t != null) { PoseCamera(t); t.SetTracked(true); }
            return t != null;
        }

        // Vuforia poses the AR camera (the enabled camera of the target's group) from the tracked target: head-on above it.
        static void PoseCamera(TrackableBehaviour t)
        {
            Camera camera = Array.Find(t.transform.root.GetComponentsInChildren<Camera>(), c => c.enabled);
            if (camera == null) return;
            camera.transform.position = t.transform.position + Vector3.up * 0.5f;
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() { EngineLoop.OnReset += Reset; }

        internal static void Reset()
        {
            seen = null;
            TargetCreated = null;
            TrackerManager.Reset();
        }
    }
}
