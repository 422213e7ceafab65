/*
 * Drives an in-scene marker for an aim place group and a matching screen-space sign built from a
 * loaded UI prefab. Start picks the platform camera, sets the title and requests the sign prefab,
 * and LoadUiSignT1 then creates the sign under the UI root and keeps its item in uiImageItem. Each
 * frame Update shows or hides the sign and the first child by horizontal distance to the camera.
 * It does so only while canShow is true, which OnBecameVisible sets and OnBecameInvisible,
 * OnDisable and HideArContent clear. DestorySelf tears down the separately parented sign before
 * this object.
 */
using GameFramework;
using GameFramework.Event;
using System;
using UnityEngine;
using System.Globalization;

namespace TeltaTix
{
    public class MapAreaAimPlaceInfoCommon : MonoBehaviour
    {
        public Camera mainCamera;
        bool canShow;
        /// <summary>
        /// Multiplies the horizontal camera distance before it is compared with showLenth; with 1
        /// the comparison is in scene units.
        /// </summary>
        public float mapRate = 1;
        /// <summary>
        /// Inclusive show threshold; Start raises it to 20 on Android.
        /// </summary>
        public float showLenth = 10;
        GameObject showSignUI;
        public UIImageItemBase uiImageItem;
        bool isMsgSending;
        public TextMesh textmeshTitile;
        public GameObject goChildTemp;
        /// <summary>
        /// Only the iOS branch of Update reads this: there the sign's current info is refreshed
        /// only when it is 1.
        /// </summary>
        public int ArFatherType;
        public MapAreaShowPointCommon fatherAreaShowPoint;
        public AimGroupInfo thingInfoList;
        /// <summary>
        /// Starts true so the iOS branch can show the sign before any area event arrives;
        /// OnAreaIdEvent sets it from whether the event's area id equals thingInfoList.areaId.
        /// </summary>
        bool inSelfArea = true;
        public bool isVisible;

        void Start()
        {
            // Stays false until the renderer first becomes visible, so Update cannot show the sign
            // before then.
            canShow = false;
            if (GameConfig.plantform == PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
                showLenth = 20;
                // Both platform branches read the first entry of aimPlaceInfoList, so the group
                // needs at least one entry before Start runs.
                textmeshTitile.text = thingInfoList.aimPlaceInfoList[0].name;
                ResourceUtility.LoadUIItem("aimplaceinfosignT1", LoadUiSignT1);
            }
            else
            {
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
                textmeshTitile.text = thingInfoList.aimPlaceInfoList[0].name;
                ResourceUtility.LoadUIItem("aimplaceinfosignT1", LoadUiSignT1);
            }
            // Assigned after the branches, replacing any inspector value; Update, OnEnable,
            // OnDisable and HideArContent toggle this child together with the sign.
            goChildTemp = transform.GetChild(0).gameObject;
        }

        public void LoadUiSignT1(GameObject target)
        {
            // The sign is a separate object under the first child of the UI instance root, not a
            // child of this marker, so destroying the marker does not remove it.
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = thingInfoList.id.ToString();
            // Reset after reparenting, because SetParent keeps world scale by default and would
            // leave a compensating local scale.
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(true);
            UIAimPlaceInfoSignT1 uiAimPlaceInfoSignT1 = showSignUI.GetComponent<UIAimPlaceInfoSignT1>();
            // Stored as the base item so Update can call UIUpdate every frame; Update casts it
            // back to UIAimPlaceInfoSignT1 to call ShowCurrentAimPlaceInfo.
            uiImageItem = uiAimPlaceInfoSignT1;
            uiAimPlaceInfoSignT1.InitItem(thingInfoList);
        }

        private void OnAreaIdEvent(object sender, GameEventArgs e)
        {
            GetAreaIdEventArgs ne = (GetAreaIdEventArgs)e;
            if (ne._areaId == thingInfoList.areaId)
            {
                inSelfArea = true;
            }
            else
            {
                inSelfArea = false;
            }
        }

        public void DestorySelf()
        {
            // The sign lives under the UI root, so it is removed first or it would outlive this
            // object.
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
                // Voice playback is stopped only when a sign existed; with no sign this method
                // does nothing.
                GameEntry.AudioSourcePlayVoiceManager.StopVoice(false);
            }
        }

        void Update()
        {
            if (canShow && showSignUI != null)
            {

                if (GameConfig.plantform == PlantForm.ios)
                {
                    if (inSelfArea == true)
                    {
                        Vector3 worldVector = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                        Vector2 screenPos = mainCamera.WorldToScreenPoint(worldVector);
                        screenPos = new Vector2(screenPos.x, screenPos.y);
                        // Only x and z count, so height is ignored: a marker at (3, 5, 4) and a
                        // camera at (0, 1, 0) are 5 apart, times mapRate 2 gives 10, which passes
                        // the default showLenth of 10.
                        float lenth = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z)
                        , new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * mapRate;
                        if (lenth <= showLenth)
                        {
                            // Converts screen pixels to offsets from a point at half the width and
                            // three quarters of the height; on a 1080x1920 screen, screenPos (540,
                            // 1440) gives local (0, 0). Screen sizes are ints, so the divisions
                            // truncate.
                            showSignUI.transform.localPosition = new Vector3(screenPos.x - Screen.width / 2, screenPos.y - Screen.height * 3 / 4, 0);
                            showSignUI.SetActive(true);
                            goChildTemp.SetActive(true);
                            if (ArFatherType == 1)
                            {
                                ((UIAimPlaceInfoSignT1)(uiImageItem)).ShowCurrentAimPlaceInfo();
                            }
                        }
                        else
                        {
                            showSignUI.SetActive(false);
                            goChildTemp.SetActive(false);

                        }
                    }
                    else
                    {
                        showSignUI.SetActive(false);
                        goChildTemp.SetActive(false);
                    }
                }
                else
                {
                    // Non-iOS platforms, Android included, skip the area check and the screen
                    // positioning, and refresh the sign's info whenever it is in range.
                    float lenth = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z)
                     , new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * mapRate;
                    if (lenth <= showLenth)
                    {
                        showSignUI.SetActive(true);
                        goChildTemp.SetActive(true);
                        ((UIAimPlaceInfoSignT1)(uiImageItem)).ShowCurrentAimPlaceInfo();
                    }
                    else
                    {
                        showSignUI.SetActive(false);
                        goChildTemp.SetActive(false);
                    }
                }
            }
            // Runs every frame once the sign is loaded, whatever canShow or the distance.
            if (uiImageItem != null)
            {
                uiImageItem.UIUpdate();
            }
        }
        #region  获取起始点
        public StarPoint GetStartPoint()
        {
            // This local, parsed from the market map's rate, shadows the mapRate field; the parse
            // throws if the string is not a number in invariant format.
            float mapRate = float.Parse(GameEntry.GameData.currentMarketMapInfo.mapRate, CultureInfo.InvariantCulture);
            Vector3 subPos = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position
                - GameEntityCompment.Instances.goMapCube.transform.position;

            Vector3 xc = new Vector3(subPos.x + GameEntry.GameData.arAnchorImagePosition.x, subPos.y, subPos.z - GameEntry.GameData.arAnchorImagePosition.z) * mapRate;

            Vector3 newPos = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position
                - GameEntityCompment.Instances.goMapCube.transform.position;

            // The map cube's yaw in radians; the camera offset is rotated by its negative to
            // express it in the map's own axes.
            float angle = Mathf.Deg2Rad * GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y;

            // Example: yaw 90, offset (1, 0, 2), rate 10: cos is 0 and sin(-angle) is -1, so x2 =
            // -20 and z2 = 10.
            var x2 = (newPos.x * Mathf.Cos(-angle) + newPos.z * Mathf.Sin(-angle)) * mapRate;
            var z2 = (newPos.z * Mathf.Cos(-angle) - newPos.x * Mathf.Sin(-angle)) * mapRate;

            var x3 = x2 + GameEntry.GameData.arAnchorImagePosition.x;
            var z3 = z2 - GameEntry.GameData.arAnchorImagePosition.z;

            // Map x comes from negated z3 and map y from x3; continuing the example with anchor x
            // 3 and z 4, x3 = -17 and z3 = 6 give x = -6, y = -17. Math.Round's default sends
            // halves to the nearest even integer.
            return new StarPoint
            {
                x = -(int)Math.Round((double)z3),
                y = (int)Math.Round((double)x3),
            };
        }

        /// <summary>
        /// Rounds half up at the given number of decimals by adding 0.5 and flooring: Round(2.125,
        /// 2) scales to 212.5, becomes 213 and returns 2.13. Ties go toward positive infinity, so
        /// Round(-1.25, 1) gives -1.2.
        /// </summary>
        public static double Round(double value, int digit)
        {
            double vt = Math.Pow(10, digit);
            double vrt = ((value * vt) + 0.5);
            return Math.Floor(vrt) / vt;
        }
        #endregion
        /// <summary>
        /// Unity calls this when this object's renderer becomes visible to a camera; it is the only
        /// place here that sets canShow to true.
        /// </summary>
        void OnBecameVisible()
        {
            isVisible = true;
            canShow = true;
            if (uiImageItem != null)
            {
                uiImageItem.gameObject.SetActive(true);
            }
        }

        void OnBecameInvisible()
        {
            if (showSignUI != null)
            {
                showSignUI.SetActive(false);
            }
            isVisible = false;
            canShow = false;
        }
        /// <summary>
        /// On the first enable this runs before Start, while showSignUI and uiImageItem are still
        /// null and goChildTemp holds only its inspector value.
        /// </summary>
        void OnEnable()
        {
            if (showSignUI != null)
            {
                showSignUI.SetActive(true);
            }
            if (uiImageItem != null)
            {
                uiImageItem.gameObject.SetActive(true);
            }
            if (goChildTemp != null)
            {
                goChildTemp.SetActive(true);
            }
            if (uiImageItem != null)
            {
                // OnEnable passes false here, while OnDisable and HideArContent pass true.
                uiImageItem.OnClickThing(false);
            }
        }
        void OnDisable()
        {
            if (showSignUI != null)
            {
                showSignUI.SetActive(false);
            }

            if (uiImageItem != null)
            {
                uiImageItem.gameObject.SetActive(false);
            }
            if (goChildTemp != null)
            {
                goChildTemp.SetActive(false);
            }
            if (uiImageItem != null)
            {
                uiImageItem.OnClickThing(true);
            }
            // Cleared so Update stops showing the sign until the renderer becomes visible again.
            canShow = false;
        }
        /// <summary>
        /// Repeats the hiding steps of OnDisable for callers that need the marker hidden while the
        /// component stays enabled.
        /// </summary>
        public void HideArContent()
        {
            if (showSignUI != null)
            {
                showSignUI.SetActive(false);
            }

            if (uiImageItem != null)
            {
                uiImageItem.gameObject.SetActive(false);
            }
            if (goChildTemp != null)
            {
                goChildTemp.SetActive(false);
            }
            if (uiImageItem != null)
            {
                uiImageItem.OnClickThing(true);
            }
            canShow = false;
        }
        private void OnMouseDown()
        {
            if (thingInfoList.aimPlaceInfoList[0].aloneFlag == "true")
            {
            }
            // Relies on the sign having loaded, since uiImageItem is set only in LoadUiSignT1.
            uiImageItem.OnClickThing(false);
        }

        private void OnMapAreaARInfoClick(object sender, GameEventArgs e)
        {
        }
    }
}
