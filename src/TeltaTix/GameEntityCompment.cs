/*
 * Gives scripts one place to reach scene objects assigned in the Inspector. The component stores
 * itself as Instances in Awake, and other scripts read its fields through that property;
 * TouchControlChangeRotate rotates three of them. GetCurrentCamera chooses a camera object by
 * GameConfig.plantform.
 */
using UnityEngine;

namespace TeltaTix
{
    public class GameEntityCompment : MonoBehaviour
    {
        private static GameEntityCompment instances;

        public static GameEntityCompment Instances
        {
            get
            {
                return instances;
            }
        }

        private void Awake()
        {
            // Instances is null until a component wakes, and the last one to wake wins.
            instances = this;
        }
        /// <summary>
        /// 这里边的减速安卓下为androisCamera，微软下是maincamera  <see cref="GameConfig.plantform"/>
        /// </summary>
        public GameObject androidCamera;
        /// <summary>
        /// 微软的默认主相机
        /// </summary>
        public GameObject maincamera;

        public GameObject aRCameraManager;
        public GameObject goMapCube;
        public GameObject tempSignParent;
        public GameObject tempSign;

        public GameObject tempCubeParent;
        public GameObject tempCube;

        public GameObject goVuforiaParent;
        public GameObject goVuforiaCamera;
        public GameObject goCloudImageTarget;
        public GameObject goLocalImageTarger;
        public GameObject tempSignImage;

        public GameObject tempMapSignCommon;
        public GameObject goRawModelParent;
        public GameObject tempMapThingCommon;
        public GameObject tempMapAreaAimPlaceInfoCommon;
        public GameObject tempMapAreaShowPointCommon;

        public GameObject GetCurrentCamera()
        {
            if (GameConfig.plantform == PlantForm.android)
            {
                return androidCamera;
            }
            else
            {
                // On any platform other than android, the camera comes from the
                // UnityARCameraManager component on aRCameraManager, so that object must carry the
                // component.
                return aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.gameObject;
            }
        }
    }
}
