// Stand-in for the Unity ARKit plugin (UnityEngine.XR.iOS session, UnityARCameraManager): the session reports the camera pose that the host gives.
using UnityEngine;
using UnityEngine.XR.iOS;

namespace UnityEngine.XR.iOS
{
    public class UnityARSessionNativeInterface
    {
        static UnityARSessionNativeInterface session;
        internal bool HasPose;
        Vector3 rawPosition, originPosition;
        Quaternion rawRotation = Quaternion.identity, originRotation = Quaternion.identity;

        public static UnityARSessionNativeInterface GetARSessionNativeInterface()
        {
            return session ?? (session = new UnityARSessionNativeInterface());
        }

        // Later poses are reported relative to this transform (given in the currently reported world).
        public void SetWorldOrigin(Transform worldTransform)
        {
            originPosition = originRotation * worldTransform.position + originPosition;
            originRotation = originRotation * worldTransform.rotation;
        }

        internal Vector3 CameraPosition { get { return Quaternion.Inverse(originRotation) * (rawPosition - originPosition); } }
        internal Quaternion CameraRotation { get { return Quaternion.Inverse(originRotation) * rawRotation; } }

        internal void SetRawPose(Vector3 position, Quaternion rotation)
        {
            rawPosition = position;
            rawRotation = rotation;
            HasPose = true;
        }

        internal static void Reset() { session = null; }
    }

    // Host side: the phone's motion tracking.
    internal static class ArKitHost
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() { EngineLoop.OnReset += UnityARSessionNativeInterface.Reset; }

        internal static void SetPose(Vector3 position, Quaternion rotation)
        {
            UnityARSessionNativeInterface.GetARSessionNativeInterface().SetRawPose(position, rotation);
        }
    }
}

public class UnityARCameraManager : MonoBehaviour
{
    public Camera m_camera;

    /// <summary>
    /// Only copies the pose the host reported; unlike the ARKit plugin's manager, this stub starts
    /// no ARKit session and never sets the camera's projection matrix.
    /// </summary>
    void Update()
    {
        UnityARSessionNativeInterface s = UnityARSessionNativeInterface.GetARSessionNativeInterface();
        if (m_camera == null || !s.HasPose) return;
        m_camera.transform.localPosition = s.CameraPosition;
        m_camera.transform.localRotation = s.CameraRotation;
    }
}
