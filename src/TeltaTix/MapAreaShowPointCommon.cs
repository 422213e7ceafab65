/*
 * Shows a labelled map point in the scene: a title that rolls through six-character segments, an
 * area-type icon, a child label that turns to face the camera, and an optional screen-space sign
 * created from a UI prefab. SetInfoByArea supplies the area type and show distance. Start then
 * picks the platform camera, splits the title, loads the icon and requests the sign. Clicks and
 * the ShowLableArContent and HideLableArContent pair drive the isShowArContent flag, which decides
 * whether the sign appears when it loads or when the point becomes visible. Three static fields
 * are shared by every instance and reset by SetPointMessDefault.
 */
using GameFramework;
using System;
using System.Globalization;
using UnityEngine;

namespace TeltaTix
{
    public class MapAreaShowPointCommon : MonoBehaviour
    {
        public Camera mainCamera;
        bool canShow;
        public float mapRate = 1;
        public float showLenth = 10;
        public string aeraType = string.Empty;
        public UIImageItemBase uiImageItem;
        bool inSelfArea;
        public TextMesh textmeshTitile;
        public TextMesh textmeshLength;
        public MeshRenderer logoMeshRender;
        public GameObject goMiaobian;
        public GameObject goChildTemp;
        public AreaShowPointList areaShowPointList;
        public AimGroupInfo thingInfoList;
        /// <summary>
        /// Target rotation for LookAtCamera; a new target is computed only when the transform
        /// already equals it, otherwise the transform eases toward it.
        /// </summary>
        Quaternion aimQuaternion = Quaternion.identity;
        /// <summary>
        /// Rotation captured in Start; LookAtCamera eases back to it when the label cube is off.
        /// </summary>
        Quaternion starQuaternion;
        /// <summary>
        /// Shared by all instances; SetPointMessDefault resets these three fields only when it runs
        /// on the instance held here.
        /// </summary>
        static MapAreaShowPointCommon mapPointCommon;
        static int mapPointKeepTime;
        static float minPointLenth = 100f;
        public bool isVisible;
        public bool isLableCubeShow;
        public float lableCuleLenth;
        public bool isNeedStay = false;
        public bool isShowArContent;
        GameObject showSignUI;
        /// <summary>
        /// Seconds between title segments; rollCurrentTime starts at 1, so the first swap happens
        /// after one second.
        /// </summary>
        float rollSplitTime = 2.5f;
        float rollCurrentTime = 1f;
        int rollSplitNum;
        string[] rollPartInfos;
        int rollShowIndex;

        /// <summary>
        /// 设置区域类型以及设置显示距离
        /// </summary>
        /// <param name="areaInfoList"></param>
        public void SetInfoByArea(AreaInfoList areaInfoList)
        {
            aeraType = areaInfoList.areaType;
            // Invariant culture makes "12.5" parse the same on any device locale; a non-numeric
            // string throws. On Android, Start overwrites this with 200 if it runs after this
            // call.
            showLenth = float.Parse(areaInfoList.showDistance, CultureInfo.InvariantCulture);
        }

        void Start()
        {
            canShow = false;
            starQuaternion = transform.rotation;
            if (GameConfig.plantform == PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
                showLenth = 200;
                // These calls act on the inspector-assigned goChildTemp, because the first child
                // is stored in it only at the end of Start.
                goMiaobian.SetActive(true);
                goChildTemp.SetActive(true);
                // Without a thing group no sign is created, so uiImageItem stays null and the null
                // checks elsewhere skip the sign.
                if (thingInfoList != null)
                {
                    ResourceUtility.LoadUIItem("aimplaceinfosignT1", LoadUiSignT1);
                }
            }
            else
            {
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;

                if (thingInfoList != null)
                {
                    ResourceUtility.LoadUIItem("aimplaceinfosignT1", LoadUiSignT1);
                }
            }
            // The full name shows until RollTitleInfo swaps in the first segment.
            textmeshTitile.text = areaShowPointList.pointName;
            SplitTitleInfo();
            // The first landmark type whose Id, as a string, equals aeraType supplies the icon;
            // with no match no download starts.
            for (int i = 0; i < GameEntry.GameData.landmarkTypeDatas.Count; i++)
            {
                if (aeraType == GameEntry.GameData.landmarkTypeDatas[i].Id.ToString())
                {
                    GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.landmarkTypeDatas[i].icon, logoMeshRender.material);
                    break;
                }
            }
            goChildTemp = transform.GetChild(0).gameObject;
        }
        /// <summary>
        /// Looked up on each call, with the same platform split as Start.
        /// </summary>
        Transform GetMainCamera()
        {
            if (GameConfig.plantform == PlantForm.android)
            {
                return GameEntityCompment.Instances.androidCamera.GetComponent<Camera>().transform;
            }
            else
            {
                return GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform;
            }
        }
        public void LoadUiSignT1(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = thingInfoList.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(true);
            UIAimPlaceInfoSignT1 uiAimPlaceInfoSignT1 = showSignUI.GetComponent<UIAimPlaceInfoSignT1>();
            uiImageItem = uiAimPlaceInfoSignT1;
            uiAimPlaceInfoSignT1.InitItem(thingInfoList);
            // Gives the sign a reference to this point.
            uiAimPlaceInfoSignT1.mapSCommon = this;
            // On Android the sign stays on and the label cube turns on at once, so Update starts
            // updating the item and turning the label; on other platforms the sign is placed at
            // once only if a click or ShowLableArContent came before the load.
            if (GameConfig.plantform == PlantForm.android)
            {
                showSignUI.SetActive(true);
                isLableCubeShow = true;

            }
            else if (isShowArContent)
            {
                SetShowSignUIEnable();
            }
        }
        /// <summary>
        /// Places the sign at this point's screen position and activates it; SetShowSignUIPosition
        /// does the same placement without touching the active state.
        /// </summary>
        void SetShowSignUIEnable()
        {
            if (showSignUI != null)
            {
                Vector3 worldVector = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                Vector2 screenPos = mainCamera.WorldToScreenPoint(worldVector);
                screenPos = new Vector2(screenPos.x, screenPos.y);
                // Offsets from a point at half the width and three quarters of the height: on a
                // 1920x1080 screen, screenPos (960, 810) gives local (0, 0). Integer division
                // truncates odd sizes.
                showSignUI.transform.localPosition = new Vector3(screenPos.x - Screen.width / 2, screenPos.y - Screen.height * 3 / 4, 0);
                showSignUI.SetActive(true);
            }
        }
        void SetShowSignUIPosition()
        {
            if (showSignUI != null)
            {
                Vector3 worldVector = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                Vector2 screenPos = mainCamera.WorldToScreenPoint(worldVector);
                screenPos = new Vector2(screenPos.x, screenPos.y);
                showSignUI.transform.localPosition = new Vector3(screenPos.x - Screen.width / 2, screenPos.y - Screen.height * 3 / 4, 0);
            }
        }
        public void DestorySelf()
        {
            // The sign sits under the UI root, so it is destroyed first or it would outlive this
            // point.
            DestoryUiSign();
            GameEntry.AugmentedRealityComponent.SetCurrentSignNull(false);
            transform.SetParent(null);
            Destroy(this.gameObject);
        }

        public void DestoryUiSign()
        {
            if (showSignUI != null)
            {
                showSignUI.transform.SetParent(null);
                Destroy(showSignUI);
                GameEntry.AudioSourcePlayVoiceManager.StopVoice(false);
            }
        }
        // Update is called once per frame
        void Update()
        {
            // Android leaves the sign where it is; other platforms move it every frame to track
            // the point, whether or not it is active.
            if (GameConfig.plantform == PlantForm.android)
            {
            }
            else
                SetShowSignUIPosition();


            // Item updates and camera facing run only while the label cube is on, which
            // SetLableCubeEnbale sets, or LoadUiSignT1 on Android.
            if (isLableCubeShow)
            {
                if (uiImageItem != null)
                {
                    uiImageItem.UIUpdate();
                }
                LookAtCamera();
            }

            // Runs every frame regardless of the label cube.
            RollTitleInfo();
        }
        void SetPointMessDefault()
        {
            goChildTemp.SetActive(false);
            // Only the instance held in the shared field restores the shared defaults: no current
            // point, minimum length 100, keep time 0.
            if (mapPointCommon == this)
            {
                goMiaobian.SetActive(false);
                mapPointCommon = null;
                minPointLenth = 100f;
                mapPointKeepTime = 0;
            }
            else
            {
                goMiaobian.SetActive(false);
            }
        }

        void LookAtCamera()
        {
            if (isLableCubeShow)
            {
                // Once the transform has reached the target, a fresh target is taken by turning
                // toward the camera's x and z position, so camera height does not tilt the label;
                // the result is stored for the next frame.
                if (transform.rotation == aimQuaternion)
                {
                    Transform trans = GetMainCamera();
                    UnityExtension.LookAt2D(transform, new Vector2(trans.position.x, trans.position.z));
                    aimQuaternion = transform.rotation;
                }
                else
                {
                    // Otherwise it eases in: a factor of 10 * deltaTime is about 0.17 per frame at
                    // 60 frames per second, and within 3 degrees it snaps so the equality test
                    // above passes again.
                    transform.rotation = Quaternion.Lerp(transform.rotation, aimQuaternion, 10 * Time.deltaTime);
                    if (Quaternion.Angle(transform.rotation, aimQuaternion) < 3f)
                    {
                        transform.rotation = aimQuaternion;
                    }
                }
            }
            else
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, starQuaternion, 10 * Time.deltaTime);
            }
        }

        /// <summary>
        /// 切分标题信息；每6个切成一条
        /// </summary>
        void SplitTitleInfo()
        {
            // Ceiling division into six-character parts: a 14-character name gives (14 + 5) / 6 =
            // 3 parts covering 0-6, 6-12 and 12-14. An empty name gives no parts, so nothing
            // rolls; a null name throws.
            rollSplitNum = (areaShowPointList.pointName.Length + 5) / 6;
            rollPartInfos = new string[rollSplitNum];
            for (int i = 0; i < rollSplitNum; i++)
            {
                // The last part is clamped to the end of the string, so it may hold fewer than six
                // characters.
                int endIndex = (i + 1) * 6;
                if (endIndex >= areaShowPointList.pointName.Length)
                {
                    endIndex = areaShowPointList.pointName.Length;
                }
                rollPartInfos[i] = areaShowPointList.pointName.Substring(i * 6, endIndex - i * 6);
            }
        }

        void RollTitleInfo()
        {
            // A name of six characters or fewer keeps its full title and never rolls.
            if (rollSplitNum > 1)
            {
                // With three parts the title changes at 1, 3.5 and 6 seconds to parts 0, 1 and 2,
                // then wraps to part 0 at 8.5.
                rollCurrentTime -= Time.deltaTime;
                if (rollCurrentTime < 0)
                {
                    rollCurrentTime = rollSplitTime;
                    textmeshTitile.text = rollPartInfos[rollShowIndex];
                    rollShowIndex++;
                    if (rollShowIndex >= rollPartInfos.Length)
                    {
                        rollShowIndex = 0;
                    }
                }
            }
        }

        #region  获取起始点
        /// <summary>
        /// The AR camera's offset from the map cube is rotated by the cube's negative yaw, scaled
        /// by the parsed map rate and shifted by the anchor image position, then its axes are
        /// swapped. With yaw 0, offset (2, 0, 5), rate 1 and anchor x 1, z 3, x3 = 3 and z3 = 2, so
        /// x = -2, y = 3.
        /// </summary>
        public StarPoint GetStartPoint()
        {
            float mapRate = float.Parse(GameEntry.GameData.currentMarketMapInfo.mapRate, CultureInfo.InvariantCulture);
            Vector3 subPos = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position
                - GameEntityCompment.Instances.goMapCube.transform.position;

            Vector3 xc = new Vector3(subPos.x + GameEntry.GameData.arAnchorImagePosition.x, subPos.y, subPos.z - GameEntry.GameData.arAnchorImagePosition.z) * mapRate;

            Vector3 newPos = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position
                - GameEntityCompment.Instances.goMapCube.transform.position;

            float angle = Mathf.Deg2Rad * GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y;

            var x2 = (newPos.x * Mathf.Cos(-angle) + newPos.z * Mathf.Sin(-angle)) * mapRate;
            var z2 = (newPos.z * Mathf.Cos(-angle) - newPos.x * Mathf.Sin(-angle)) * mapRate;

            var x3 = x2 + GameEntry.GameData.arAnchorImagePosition.x;
            var z3 = z2 - GameEntry.GameData.arAnchorImagePosition.z;

            return new StarPoint
            {
                x = -(int)Math.Round((double)z3),
                y = (int)Math.Round((double)x3),
            };
        }

        /// <summary>
        /// Half-up rounding by flooring value * 10^digit + 0.5: Round(2.5, 0) gives 3, whereas
        /// Math.Round(2.5) gives 2.
        /// </summary>
        public static double Round(double value, int digit)
        {
            double vt = Math.Pow(10, digit);
            double vrt = ((value * vt) + 0.5);
            return Math.Floor(vrt) / vt;
        }
        #endregion
        /// <summary>
        /// The item object is re-enabled each time the point becomes visible, but the sign and
        /// OnClickThing(false) follow only once AR content has been requested.
        /// </summary>
        void OnBecameVisible()
        {
            if (uiImageItem != null)
            {
                uiImageItem.gameObject.SetActive(true);
            }
            if (isShowArContent)
            {
                if (showSignUI != null)
                {
                    showSignUI.SetActive(true);
                }

                if (uiImageItem != null)
                {
                    uiImageItem.OnClickThing(false);
                }
            }
            isVisible = true;
        }
        /// <summary>
        /// Hides only the sign; the item object and isShowArContent stay as they are, so the sign
        /// can return when the point is visible again.
        /// </summary>
        void OnBecameInvisible()
        {
            if (showSignUI != null)
            {
                showSignUI.SetActive(false);
            }
            isVisible = false;
        }

        void OnMouseDown()
        {
            // A click counts only when the label child is shown and the touch is not over UI; it
            // highlights the point and sets isShowArContent so a later load or visibility gain
            // shows the sign.
            if (goChildTemp.activeInHierarchy && !CommonTools.IsTouchedUI())
            {
                goMiaobian.SetActive(true);
                bool isSuccess = uiImageItem != null && uiImageItem.OnClickThing(false);
                isNeedStay = true;
                isShowArContent = true;
            }
        }

        /// <summary>
        /// Shows or hides the label child together with the flag that lets Update turn the label
        /// and update its item.
        /// </summary>
        public void SetLableCubeEnbale(bool show, float labculelenth)
        {
            isLableCubeShow = show;
            lableCuleLenth = labculelenth;
            goChildTemp.SetActive(show);
        }

        public void HideLableArContent()
        {
            // Guarded by isShowArContent so repeated hides do nothing; also clears isNeedStay,
            // which a click sets.
            if (isShowArContent)
            {
                isNeedStay = false;
                isShowArContent = false;
                if (showSignUI != null)
                {
                    showSignUI.SetActive(false);
                }

                if (uiImageItem != null)
                {
                    uiImageItem.gameObject.SetActive(false);
                }


                if (uiImageItem != null)
                {
                    uiImageItem.OnClickThing(true);
                }
            }
        }
        public void ShowLableArContent()
        {
            // Guarded the same way; SetShowSignUIEnable positions and activates the sign only if
            // it has loaded.
            if (!isShowArContent)
            {
                isShowArContent = true;
                SetShowSignUIEnable();
                if (uiImageItem != null)
                {
                    uiImageItem.gameObject.SetActive(true);
                }


                if (uiImageItem != null)
                {
                    uiImageItem.OnClickThing(false);
                }
            }
        }
    }
}
