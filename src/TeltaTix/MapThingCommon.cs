/*
 * Places a world marker for one ThingInfoList entry and drives a screen-space label tied to it.
 * Start picks the camera and range by platform, loads the "thingsignT1" prefab, puts the icon on
 * the logo material and splits the title into six-character parts. LoadUiSignT1 then builds the
 * label and links its UIThingSignT1 back to this marker. Each frame Update keeps the label over
 * the marker (outside Android), turns the marker toward the camera while isLableCubeShow is set,
 * and cycles the title. Clicks also write static fields shared by every instance.
 */
using UnityEngine;

namespace TeltaTix
{
    public class MapThingCommon : MonoBehaviour
    {
        public Camera mainCamera;//主相机
        private GameObject showSignUI;//显示界面

        public UIImageItemBase uiImageItem;

        public bool inSelfArea = false;

        public TextMesh textmeshTitile;
        public MeshRenderer logoMeshRender;

        public GameObject goMiaobian;
        public GameObject goChildTemp;


        /// <summary>
        /// Overwritten in Start: set to 200 on Android, and otherwise to thingInfoList.showDistance
        /// parsed as an integer.
        /// </summary>
        public float mapRate = 1;
        public float showLenth = 20;//最大显示范围

        /// <summary>
        /// Static, so shared by all instances: OnMouseDown stores the last clicked marker whose
        /// item allowed staying, and the keep time (20 or 1) that the click chose.
        /// </summary>
        public static MapThingCommon mapThingCommon;
        public static int mapThingKeepTime = 0;


        /// <summary>
        /// Target rotation for LookAtCamera. It starts as identity, so a marker whose start
        /// rotation differs first eases toward identity before it begins tracking the camera.
        /// </summary>
        private Quaternion aimQuaternion = Quaternion.identity;

        /// <summary>
        /// Rotation captured in Start; LookAtCamera eases back toward it when isLableCubeShow is
        /// false.
        /// </summary>
        private Quaternion starQuaternion;

        public ThingInfoList thingInfoList;

        public bool isVisible=false;
        //默认获取UI 并实例化
        //获取实例化UI 根据类型初始化设置UI 设置成一个点集合  还需要做类型的改变
        void Start()
        {
            starQuaternion = transform.rotation;

            //初始化相机
            if (GameConfig.plantform == PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
                showLenth = 200;
                inSelfArea = true;
                if (thingInfoList != null)
                {
                    // The prefab is handed to LoadUiSignT1. The title is set to the full name
                    // here, and RollTitleInfo later replaces it when the name splits into more
                    // than one part.
                    ResourceUtility.LoadUIItem("thingsignT1", this.LoadUiSignT1);
                    textmeshTitile.text = thingInfoList.thingName;
                }
            }
            else
            {
                showLenth = int.Parse(thingInfoList.showDistance);
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
                if (thingInfoList != null)
                {
                    ResourceUtility.LoadUIItem("thingsignT1", this.LoadUiSignT1);
                    textmeshTitile.text = thingInfoList.thingName;
                }
            }

            // The first child is the clickable cube. SetLableCubeEnbale toggles it, and
            // OnMouseDown ignores clicks while it is inactive.
            goChildTemp = transform.GetChild(0).gameObject;

            GameEntry.ImageDownLoadHelper.DownLoadImage(thingInfoList.icon, logoMeshRender.material);

            SplitTitleInfo();
        }

        public void LoadUiSignT1(GameObject target)
        {
            // The label is created under the first child of the UI instance root, named after the
            // thing id, and kept hidden until the platform branch below decides to show it.
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = thingInfoList.id.ToString();
            // SetParent keeps the world transform by default, so the scale is reset after
            // parenting.
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            // The prefab must carry a UIThingSignT1, otherwise the following lines throw. It
            // becomes uiImageItem, which Update drives through UIUpdate, and it gets this marker
            // as mapSCommon before InitItem runs.
            UIThingSignT1 imageT = showSignUI.GetComponent<UIThingSignT1>();
            uiImageItem = imageT;
            imageT.mapSCommon = this;
            imageT.InitItem(thingInfoList);

            // Android shows the label at once and sets isLableCubeShow, which enables UIUpdate and
            // LookAtCamera in Update. Other platforms show it now only if the content was already
            // switched on by a click or by ShowLableArContent.
            if (GameConfig.plantform == PlantForm.android)
            {
                showSignUI.SetActive(true);
                isLableCubeShow = true;
            }
            else
            {
                if(isShowArContent)
                {
                    SetShowSignUIEnable();
                }
            }

            
        }

        /// <summary>
        /// 设置显示界面为激活并位置更新
        /// </summary>
        private void SetShowSignUIEnable()
        {
            if (showSignUI != null)
            {
                var aim = new Vector3(transform.position.x, transform.position.y, transform.position.z);

                // The Vector2 cast drops the depth of the screen point.
                var vec2 = (Vector2)mainCamera.WorldToScreenPoint(aim);
                vec2 = new Vector2(vec2.x, vec2.y);

                // The screen point is offset by half the width and three quarters of the height,
                // using integer division. For example, on a 1080×1920 screen a marker projecting
                // to (540, 1440) puts the label at local (0, 0) in its parent.
                showSignUI.transform.localPosition = vec2 - new Vector2(Screen.width / 2, Screen.height * 3 / 4);
                showSignUI.SetActive(true);
            }
        }

        /// <summary>
        /// 设置显示界面位置更新
        /// </summary>
        private void SetShowSignUIPosition()
        {
            // Uses the same placement as SetShowSignUIEnable but leaves the label's active state
            // alone, so Update can call it every frame without revealing a hidden label.
            if (showSignUI != null)
            {
                var aim = new Vector3(transform.position.x, transform.position.y, transform.position.z);

                var vec2 = (Vector2)mainCamera.WorldToScreenPoint(aim);
                vec2 = new Vector2(vec2.x, vec2.y);


                showSignUI.transform.localPosition = vec2 - new Vector2(Screen.width / 2, Screen.height * 3 / 4);
            }
        }

        public void DestorySelf()
        {
            // Removing the label also stops voice playback through DestoryUiSign.
            DestoryUiSign();
            GameEntry.AugmentedRealityComponent.SetCurrentSignNull(false);
            // Destroy takes effect only at the end of the frame, so detaching first removes the
            // marker from its parent's children immediately.
            transform.SetParent(null);
            Destroy(gameObject);
        }

        public void DestoryUiSign()
        {
            if (showSignUI != null)
            {
                showSignUI.transform.SetParent(null);
                Destroy(showSignUI);
                
                GameEntry.AudioSourcePlayVoiceManager.StopVoice();
            }
        }

        //更新屏幕显示
        void Update()
        {
            // Android leaves the label where it is; other platforms move it to follow the marker
            // every frame, even while it is hidden.
            if (GameConfig.plantform == PlantForm.android)
            {

            }
            else
            {
                SetShowSignUIPosition();
            }


            // This flag is set only by SetLableCubeEnbale or, on Android, by LoadUiSignT1.
            if (isLableCubeShow)
            {
                if (uiImageItem != null)
                {
                    uiImageItem.UIUpdate();
                }

                LookAtCamera();
            }
            

            RollTitleInfo();
        }

        /// <summary>
        /// 获取主相机
        /// </summary>
        /// <returns></returns>
        private Transform GetMainCamera()
        {
            // Looks the camera up again on every call instead of using mainCamera, with the same
            // platform split as Start.
            if (GameConfig.plantform == PlantForm.android)
            {
                return GameEntityCompment.Instances.androidCamera.GetComponent<Camera>().transform;
            }
            else
            {
                return GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform;
            }
        }

        private void LookAtCamera()
        {
            if(isLableCubeShow)
            {
                // A new facing is computed only after the previous one has been reached: LookAt2D
                // aims at the camera's x/z position, and the resulting rotation becomes the next
                // target.
                if (transform.rotation == aimQuaternion)
                {
                    var camera = GetMainCamera();
                    transform.LookAt2D(new Vector2(camera.position.x, camera.position.z));
                    aimQuaternion = transform.rotation;
                }
                else
                {
                    // Each frame moves a 10·deltaTime fraction of the way (about a sixth at 60
                    // fps). It snaps once within 3 degrees, so the equality test above can pass
                    // again.
                    transform.rotation = Quaternion.Lerp(transform.rotation, aimQuaternion, 10 * Time.deltaTime);
                    if (Quaternion.Angle(transform.rotation, aimQuaternion) < 3)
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
        /// 拆分标题
        /// </summary>
        private void SplitTitleInfo()
        {
            // A null name leaves rollSplitNum at 0, so RollTitleInfo never changes the title.
            if (thingInfoList.thingName == null)
            {
                return;
            }
            // Ceiling division into six-character parts. A 14-character name gives (14 + 5) / 6 =
            // 3 parts covering characters 0–5, 6–11 and 12–13, and an empty name gives 0 parts.
            rollSplitNum = (thingInfoList.thingName.Length + 5) / 6;

            rollPartInfos = new string[rollSplitNum];

            for (int i = 0; i < rollSplitNum; i++)
            {
                // The last part is clipped to the name length so Substring never reads past the
                // end.
                int endPos = (i + 1) * 6;
                if (endPos >= thingInfoList.thingName.Length)
                {
                    endPos = thingInfoList.thingName.Length;
                }

                rollPartInfos[i] = thingInfoList.thingName.Substring(i * 6, endPos - i * 6);
            }
        }

        /// <summary>
        /// 滚动方法
        /// </summary>
        private void RollTitleInfo()
        {
            // Names of six characters or fewer keep the title set in Start.
            if (rollSplitNum > 1)
            {
                // rollCurrentTime starts at 1, so the first part appears after about one second.
                // Each following part appears after rollSplitTime (2.5 s), and the sequence wraps
                // back to the first part.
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

        void OnBecameVisible()
        {
            // Unity calls this when a renderer on this object becomes visible to a camera. The
            // item is activated every time, but the label only when the content is switched on.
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
        /// Only the label is hidden here; uiImageItem stays active.
        /// </summary>
        void OnBecameInvisible()
        {
            if (showSignUI != null)
                showSignUI.SetActive(false);

            isVisible = false;
        }

        //点击事件
        private void OnMouseDown()
        {
            //不允许发射射线 即使碰撞了UI 也不往下穿透  
            if (goChildTemp.activeInHierarchy)

            {
                // Reacts only while the cube child is active and CommonTools.IsTouchedUI reports
                // no UI hit.
                if (CommonTools.IsTouchedUI() == false && uiImageItem != null)
                {
                    goMiaobian.SetActive(true);
                    // OnClickThing(false) returns whether the content may stay. Either way the
                    // marker is marked as needing to stay and its content as shown.
                    var canStay = uiImageItem.OnClickThing(false);
                    isNeedStay = true;
                    isShowArContent = true;

                    if (canStay == true)
                    {
                        // Only a staying click registers this marker as the shared mapThingCommon
                        // and fires MapAreaThingARInfoClick with it.
                        MapThingCommon.mapThingKeepTime = 20;//发射一次射线 做悬停时间
                        MapThingCommon.minThingLenth = 100;
                        MapThingCommon.mapThingCommon = this;

                        GameEntry.Event.Fire(MapAreaThingARInfoClick.EventId, new MapAreaThingARInfoClick(this));
                    }
                    else
                    {
                        MapThingCommon.mapThingKeepTime = 1;//发射一次射线 做悬停时间
                        MapThingCommon.minThingLenth = 100;
                    }
                }
            }
        }

        /// <summary>
        /// Static like mapThingKeepTime; every accepted click resets it to 100.
        /// </summary>
        public static float minThingLenth = 100; //最近物体长度

        private int rollSplitNum;
        private string[] rollPartInfos;
        private float rollSplitTime = 2.5f;
        private float rollCurrentTime = 1;
        private int rollShowIndex = 0;

        public bool isLableCubeShow;
        public float lableCuleLenth;

        public bool isNeedStay = false;
        public bool isShowArContent = false;

        /// <summary>
        /// 设置立方体按钮显示状态
        /// </summary>
        /// <param name="show"></param>
        public void SetLableCubeEnbale(bool show,float labculelenth)
        {
            isLableCubeShow = show;
            lableCuleLenth = labculelenth;
            goChildTemp.SetActive(show);
        }

        /// <summary>
        /// 隐藏Lable上的文字内容
        /// </summary>
        public void HideLableArContent()
        {
            // Does nothing unless the content is shown, so repeated calls change nothing. It also
            // clears isNeedStay and notifies the item with OnClickThing(true).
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

        /// <summary>
        /// 显示Lable文字内容
        /// </summary>
        public void ShowLableArContent()
        {
            // Mirrors HideLableArContent: it places and shows the label, activates the item and
            // calls OnClickThing(false), but leaves isNeedStay unchanged.
            if (isShowArContent == false)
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
