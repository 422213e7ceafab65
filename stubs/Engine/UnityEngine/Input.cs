// Stand-in for UnityEngine.Input: keys, mouse and touches pushed by the host; gyro and compass with host-set readings.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27, Mouse0 = 323 }

    public struct Touch
    {
        public int fingerId { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public float updateInterval { get; set; } = 0.0167f;
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    public class Compass
    {
        public bool enabled { get; set; }
        /// <summary>
        /// The heading here always stays 0, while Unity reads it from the device.
        /// </summary>
        public float trueHeading { get; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyCode> releaseQueued = new List<KeyCode>();
        static bool autoTouch;
        internal static readonly List<Touch> touchList = new List<Touch>();
        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static Compass compass { get; private set; } = new Compass();
        public static Vector3 mousePosition { get; internal set; }

        // Host hooks: Press makes GetKeyDown/GetKey(/GetMouseButtonDown for Mouse0) true for the next frame, then released.
        internal static void Press(KeyCode key) => queued.Add(key);
        internal static void BeginFrame()
        {
            foreach (var k in queued) { down.Add(k); held.Add(k); releaseQueued.Add(k); }
            // A queued Mouse0 press also adds a one-frame touch with fingerId 0, while Unity does
            // not report mouse clicks as touches.
            if (queued.Contains(KeyCode.Mouse0) && touchList.Count == 0)
            {
                autoTouch = true;
                touchList.Add(new Touch { fingerId = 0 });
            }
            queued.Clear();
        }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            if (autoTouch) { touchList.Clear(); autoTouch = false; }
            foreach (var k in releaseQueued) { held.Remove(k); up.Add(k); }
            releaseQueued.Clear();
        }
        internal static void Reset()
        {
            queued.Clear(); down.Clear(); held.Clear(); up.Clear(); releaseQueued.Clear(); touchList.Clear();
            gyro = new Gyroscope(); compass = new Compass(); mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
    }
}
