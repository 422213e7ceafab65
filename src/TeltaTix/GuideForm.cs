/*
 * Drives an AR indoor guide screen. It starts in an image-scanning view; when a recognition event
 * reports a target image, it runs a simulated progress bar, switches to the AR world and loads
 * that map's pathfinding grid, area grid, minimap and search lists. A place picked from the browse
 * or search list becomes aimPoint, and FindWay runs A* from the grid cell under the camera and
 * lays cube markers along the route. Update re-routes once a second after the camera moves over
 * one unit, and arrival opens a rating dialog that leads to a comment post. OnOpen subscribes the
 * events that OnClose releases.
 */
using DG.Tweening;
using GameFramework;
using GameFramework.Event;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.XR;
using UnityEngine.UI;
using UnityEngine.XR.iOS;
using System.Globalization;

namespace TeltaTix
{
    /// <summary>
    /// Form lifecycle: OnInit runs once, then OnOpen and OnClose pair up for each showing. The
    /// class also defines its own Unity Update and OnApplicationFocus, which run alongside the
    /// framework's OnUpdate.
    /// </summary>
    public class GuideForm : UGuiForm
    {
        /// <summary>
        /// Height handed to AStarHelper.ChangeStarPointToVector3 when route cubes are placed. It
        /// starts at 1.5 and becomes 1.8 each time OnAnchorChaneEvent accepts a calibration image.
        /// </summary>
        public float anchorImageHigh = 1.5f;

        /// <summary>
        /// Close button; OnClickCloseBtn closes the form and then stops the AR world and any
        /// running guidance.
        /// </summary>
        [SerializeField]
        public GameObject goCloseBtn;

        [SerializeField]
        public Text txtMarketTitle;

        [SerializeField]
        public GameObject goArKitWorld;

        [SerializeField]
        public GameObject goVuforiaWorld;

        /// <summary>
        /// Shown while guidance runs and hidden again on arrival or cancel; clicking it asks for
        /// confirmation before guidance ends.
        /// </summary>
        public GameObject goBtnApperceive;

        /// <summary>
        /// Opens the search panel; hidden while a destination is being guided to.
        /// </summary>
        public GameObject goStartGuide;

        /// <summary>
        /// Visible only on the Engine10 platform, as set by Wopen; clicking it tears down AR
        /// content and returns to the scanning view.
        /// </summary>
        public GameObject goBtnColseCube;

        [SerializeField]
        public GameObject goBtnBackToVuf;

        [SerializeField]
        public GameObject goCompassArrow;

        [SerializeField]
        public GameObject goCloseTipBtn;

        [SerializeField]
        public GameObject goScanning;

        [SerializeField]
        public GameObject gosaomiaoing;

        [SerializeField]
        public GameObject goGuiTipImagePanel;

        [SerializeField]
        public GameObject goNewGuidePanel;

        [SerializeField]
        public GameObject goMapWin;

        [SerializeField]
        public RawImage rawMap;

        [SerializeField]
        public GameObject goSearchPanel;

        [SerializeField]
        public GameObject goArWorld;

        [SerializeField]
        public GameObject goShowGuiTipBtn;

        [SerializeField]
        public Image tipImage1;

        [SerializeField]
        public Image tipImage2;

        [SerializeField]
        public Image tipImage3;

        /// <summary>
        /// Set true by the open coroutine once the AR world is shown, and cleared on close or
        /// reset; GuideObjNearArContent draws its off-screen arrow only while it is true.
        /// </summary>
        private bool isStartArWorld = false;
        /// <summary>
        /// Paging guards for the image gallery in OnUpdate: isloadlast allows the short last page
        /// to be built once until the user pages back, and isloadfirst stops re-downloading once
        /// page one is reached.
        /// </summary>
        private bool isloadlast = true;
        private bool isloadfirst = true;
        /// <summary>
        /// Seconds the simulated progress stays at 99 before it jumps to 100; open resets it to 0.5
        /// for the next recognition.
        /// </summary>
        private float passTime = 0.5f;

        [SerializeField]
        public GameObject goGuideingTip;

        [SerializeField]
        public Text goGuideingTipLenth;

        [SerializeField]
        public GameObject goArContentArrow;

        /// <summary>
        /// Show points placed as location-based markers by InitIbsSign; CheckPositionByLbs moves
        /// each point's gosign from its latitude and longitude.
        /// </summary>
        private List<AreaShowPointList> areaShowPointList = new List<AreaShowPointList>();
        /// <summary>
        /// Interval between location refreshes; currLbsTime counts down to it and is set to 0 after
        /// InitIbsSign so the first refresh happens on the next update.
        /// </summary>
        private float checkLbsTime = 3f;
        public float currLbsTime = 3f;
        /// <summary>
        /// -1 means no timer; OnAndroidImageCheckEvent sets it to allExistTime (180), and Wopen and
        /// OnClickColseCube put it back to -1.
        /// </summary>
        private float existTime = -1f;
        private float allExistTime = 180f;

        [SerializeField]
        public GameObject propsPanel;
        [SerializeField]
        public GameObject propsBg;

        [SerializeField]
        public GameObject saomiaoObg;

        [SerializeField]
        public Text progressText;

        [SerializeField]
        public Image progressTiao;

        [SerializeField]
        public GameObject goLoadingPanel;

        /// <summary>
        /// URLs of the current map's recognition images, shown six per page in the gallery.
        /// </summary>
        private List<string> imageUrl = new List<string>();

        /// <summary>
        /// Page counter for the gallery: page n starts at index n*6, which the loops write as
        /// recodeCount*5 + recodeCount.
        /// </summary>
        private int recodeCount = 0;//下载到第几图片了

        /// <summary>
        /// While true, OnUpdate advances the simulated progress bar; it becomes false only once
        /// progress reaches 100.
        /// </summary>
        private bool isOpen = false;

        /// <summary>
        /// Simulated progress from 0 to 100; the open coroutine waits for it to reach 100.
        /// </summary>
        private float progress = 0;

        /// <summary>
        /// Torch state last requested through TurnOnFlash, so OnClickOpenLight can toggle it.
        /// </summary>
        private bool lightstatue = false;

        public GameObject photoForm;
        private GameObject photoObj;

        /// <summary>
        /// While true, OnUpdate keeps the loading panel active each frame; closeLoading clears it
        /// one second after the gallery opens.
        /// </summary>
        private bool isStartShiBie = false;

        public GameObject shibietuParent;
        public GameObject shibietuItem;
        public Text shibietuDizhi;

        public GameObject downLoadImageBtn;
        public GameObject downLoadProgress;

        #region 地图角标方向
        /// <summary>
        /// When mapPositionLerp is true, LerpAnchorPointMapPosition slides rawMap toward
        /// aimPlaceVector3 each frame and clears the flag once it arrives.
        /// </summary>
        private bool mapPositionLerp = false;
        private Vector3 aimPlaceVector3 = Vector3.zero;
        #endregion
        #region AR寻路画路相关

        /// <summary>
        /// Set together with objNearArContent by OnMapGuideARContentEvent; GuideObjNearArContent
        /// needs both.
        /// </summary>
        private Camera mainCamera;

        /// <summary>
        /// Either a MapThingCommon or a MapAreaShowPointCommon; any other type makes
        /// GuideObjNearArContent show no arrow.
        /// </summary>
        private object objNearArContent;

        private GameObject goMapCube;
        /// <summary>
        /// Camera position when the route was last built; CheckRoleMoveAndRefreshGuide re-routes
        /// once the camera is more than one unit away from it.
        /// </summary>
        private Vector3 roleFrontPos = Vector3.zero;
        private GameObject tempCubeParent;
        private GameObject tempCube;
        private GameObject tempSign;
        /// <summary>
        /// Current destination grid cell; null means no guidance, and GetWayPoint then returns only
        /// the start cell.
        /// </summary>
        private StarPoint aimPoint = null;
        /// <summary>
        /// Map scale parsed from mapRate: world offsets multiplied by it become grid cells, and
        /// 1/maprated turns cells back into world units.
        /// </summary>
        private float maprated = 1.231f;
        /// <summary>
        /// checkRoleMove paces route refreshes to once per second; checkAnchorTime is the
        /// 1.5-second cooldown between accepted anchor calibrations.
        /// </summary>
        private float checkRoleMove = 1f;
        private float currentCheckRoleMove = 0;
        private float checkAnchorTime = 1.5f;
        private float currentCheckAnchor = 0;

        /// <summary>
        /// Grid-space offset of the recognised anchor image. GetStartPoint adds its x and subtracts
        /// its z; it is replaced on recognition and on calibration.
        /// </summary>
        private Vector3 arAnchorImagePosition = new Vector3(3, 0, 11);

        /// <summary>
        /// Market id of the last Android image check; a different id makes OnAndroidImageCheckEvent
        /// rebuild the minimap and the search data.
        /// </summary>
        private string arMarketId = string.Empty;

        #endregion

        #region 购物评价

        public GameObject remarkParent;
        public GameObject remarkItem;
        public GameObject evaluatePanel;
        public Slider sliderPackagePingjia;

        /// <summary>
        /// Tags read from the Satisfied or DisSatisfied text, deduplicated; loadSatisfied removes
        /// each tag as it is shown, so none appears twice.
        /// </summary>
        private List<string> satisfiedList = new List<string>();
        private List<string> disSatisfiedList = new List<string>();

        /// <summary>
        /// Route start and end recorded by OnClickPointItem; onClickCommit sends them as "x-y"
        /// strings.
        /// </summary>
        public StarPoint signStart;
        public StarPoint signEnd;
        public InputField inputEvaluate;

        #endregion

        //----------------------------------------------
        #region 列表搜索
        private List<AreaShowPointList> fillMarketMapData = new List<AreaShowPointList>();
        /// <summary>
        /// Lists built from the current map only, for browsing; the all-prefixed lists below cover
        /// every map and carry each item's map id and floor for the fuzzy search.
        /// </summary>
        private List<ThingInfoList> fillMarketMapThingPointData = new List<ThingInfoList>();
        private List<AreaListPlaces> areaListPlaces = new List<AreaListPlaces>();

        //全部地图的模糊搜索数据
        private List<AreaShowPointListFloor> allFillMarketMapData = new List<AreaShowPointListFloor>();
        private List<ThingInfoListFloor> allFillMarketMapThingPointData = new List<ThingInfoListFloor>();
        private List<AreaListPlacesFloor> allAreaListPlaces = new List<AreaListPlacesFloor>();

        public GameObject gridTemp;
        public GameObject gridAreaTemp;
        public GameObject goListParent;
        public InputField inputField;

        public GameObject menuItem;
        public GameObject menuParent;
        /// <summary>
        /// Category tabs for the browse list. Entries are added and never removed across InitList
        /// calls, and 全部 is ensured to be present first.
        /// </summary>
        private List<string> titleList = new List<string>();
        #endregion

        /// <summary>
        /// Wires the buttons, starts in the Vuforia scanning state and caches the shared scene
        /// objects through InitWorld, which GetStartPoint and InitGuideRoad depend on.
        /// </summary>
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
            goCloseBtn.AddClick(OnClickCloseBtn);
            goBtnApperceive.AddClick(OnClickApperceive);
            goBtnColseCube.AddClick(OnClickColseCube);
            goBtnBackToVuf.AddClick(OnClickBackToVuforia);
            goStartGuide.AddClick(OnClickSearchBar);
            goMapWin.AddClick(OnClickGoMapWin);
            propsBg.AddClick(ClickClosePropsPanel);

            goArKitWorld.SetActive(false);
            goVuforiaWorld.SetActive(true);
            goArWorld.SetActive(false);
            propsPanel.SetActive(false);
            saomiaoObg.SetActive(false);

            goBtnApperceive.SetActive(false);

            downLoadImageBtn.AddClick(downLoadImage);

            InitWorld();
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);

            Debug.Log("Guide Form OnOpen");

            // Resets existTime and enables the compass; on Engine10 it also subscribes the Android
            // image events, which Wclose must release.
            Wopen();

            inputField.text = string.Empty;
            goScanning.SetActive(true);
            gosaomiaoing.SetActive(true);
            goBtnColseCube.SetActive(false);
            goArWorld.SetActive(false);
            propsPanel.SetActive(false);
            goLoadingPanel.SetActive(false);
            evaluatePanel.SetActive(false);

            progressText.text = "";
            progressTiao.fillAmount = 0;

            // Any Vuforia parent left from before is destroyed first, because LoadVuforiaTagget
            // overwrites the shared reference with the new instance.
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                GameEntityCompment.Instances.goVuforiaParent.transform.SetParent(null);
                Destroy(GameEntityCompment.Instances.goVuforiaParent);
            }
            // Loads the anchor image group prefab for the current map; LoadVuforiaTagget
            // instantiates it and starts Vuforia in its callback.
            ResourceUtility.LoadUIItem(GameEntry.GameData.aCurrentMarketMap.anchorImageGroupName, LoadVuforiaTagget);
            // Each subscription here has a matching Unsubscribe in OnClose; adding one without the
            // other would leave handlers bound to a closed form.
            GameEntry.Event.Subscribe(AnchorChangeEventArgs.EventId, OnAnchorChaneEvent);
            GameEntry.Event.Subscribe(VuforiaImageChangeEventArgs.EventId, OnVuforiaImageChangeEvent);
            GameEntry.Event.Subscribe(GuideNextPointEventArgs.EventId, OnGuideNextPointEvent);
            GameEntry.Event.Subscribe(VuforiaImageOnBecameVisibleEventArgs.EventId, OnBecameVisibleEventArgs);
            GameEntry.Event.Subscribe(VuforiaImageOnBecameInvisibleEventArgs.EventId, OnBecameInvisibleEventArgs);
            GameEntry.Event.Subscribe(MapGuideARContentEventArgs.EventId, OnMapGuideARContentEvent);
            SetGuide(false, string.Empty);

            txtMarketTitle.text = GameEntry.Localization.GetString("GuideForm.Title");
            // In location mode this places markers for every show point; in other modes it only
            // clears the list.
            InitIbsSign();
        }

        /// <summary>
        /// Resets the scene state shared with other code: the map cube returns to the origin so the
        /// next calibration starts fresh, and the Vuforia parent is destroyed before the event
        /// handlers are released.
        /// </summary>
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);

            GameEntry.AudioSourcePlayVoiceManager.StopVoice(false);

            goArKitWorld.SetActive(false);
            goArWorld.SetActive(false);
            isStartArWorld = false;
            Wclose();

            GameEntityCompment.Instances.goMapCube.transform.position = Vector3.zero;
            GameEntityCompment.Instances.goMapCube.transform.rotation = Quaternion.identity;

            DestoryArVuforiaGameobject();

            GameEntry.Event.Unsubscribe(AnchorChangeEventArgs.EventId, OnAnchorChaneEvent);
            GameEntry.Event.Unsubscribe(VuforiaImageChangeEventArgs.EventId, OnVuforiaImageChangeEvent);
            GameEntry.Event.Unsubscribe(GuideNextPointEventArgs.EventId, OnGuideNextPointEvent);
            GameEntry.Event.Unsubscribe(VuforiaImageOnBecameVisibleEventArgs.EventId, OnBecameVisibleEventArgs);
            GameEntry.Event.Unsubscribe(VuforiaImageOnBecameInvisibleEventArgs.EventId, OnBecameInvisibleEventArgs);
            GameEntry.Event.Unsubscribe(MapGuideARContentEventArgs.EventId, OnMapGuideARContentEvent);
        }

        /// <summary>
        /// Another form can leave a destination in GameData.starPoint; it is used once to start
        /// guidance and then cleared, so a later resume does not re-route again.
        /// </summary>
        protected internal override void OnResume()
        {
            base.OnResume();

            Debug.Log("Guide Form OnResume");

            if (GameEntry.GameData.starPoint != null)
            {

                Debug.Log("  OnResume    寻路开始");
                aimPoint = GameEntry.GameData.starPoint;
                FindWay(GameEntry.GameData.starPoint);
                GameEntry.GameData.starPoint = null;
            }
        }
        /// <summary>
        /// Per-frame work driven by the form framework: minimap slide, compass arrow, location
        /// markers, the simulated progress bar and the paging of the image gallery.
        /// </summary>
        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            LerpAnchorPointMapPosition(elapseSeconds, realElapseSeconds);//寻路地图动画

            Wupdate(elapseSeconds, realElapseSeconds);
            UpdateArrow();
            CheckPositionByLbs(elapseSeconds, realElapseSeconds);

            // Simulated progress: each frame adds a random int from 5 to 9 (the upper bound of
            // Random.Range on ints is exclusive). Near 12 frames reach 99; the value is then held
            // at 99 for passTime seconds and set to 100, which releases the WaitUntil in open.
            if (isOpen)
            {
                progress += UnityEngine.Random.Range(5, 10);
                progressTiao.fillAmount = progress / 100;

                if (progress >= 99)
                {
                    progress = 99;

                    passTime -= Time.deltaTime;
                    if (passTime <= 0)
                    {
                        isOpen = false;
                        progress = 100;
                    }
                }

                Debug.Log("progress=" + progress);
                progressText.text = progress.ToString("f0") + "%";
            }

            if (isStartShiBie)
            {
                goLoadingPanel.SetActive(true);
            }

            // Gallery paging runs on pointer release and only when there are more than six images.
            // Dragging the grid up past half a cell loads the next page; dragging it down past
            // half a cell loads the previous one.
            if (Input.GetMouseButtonUp(0) && imageUrl.Count > 6)
            {
                if (shibietuParent.transform.localPosition.y >= shibietuParent.GetComponent<GridLayoutGroup>().cellSize.y / 2)
                {
                    #region 下拉加载
                    // A full next page exists, so the six existing children are reused and given
                    // new images. With 20 URLs and recodeCount 1: 20-6=14 gives indices 6..11 and
                    // then recodeCount 2; 20-12=8 gives 12..17 and then 3.
                    if (imageUrl.Count - recodeCount * 6 >= 6)
                    {
                        int index = 0;
                        for (int i = recodeCount * 5 + recodeCount; i < recodeCount * 5 + recodeCount + 6; i++)
                        {
                            // This assumes the grid holds at least six children, one for each
                            // index in the loop.
                            GameEntry.ImageDownLoadHelper.DownLoadImage(imageUrl[i], shibietuParent.transform.GetChild(index).GetComponent<Image>());
                            index++;
                        }
                        recodeCount++;
                    }
                    else if (isloadlast)
                    {
                        for (int i = 0; i < shibietuParent.transform.childCount; i++)
                        {
                            // Destroy takes effect at the end of the frame, so childCount and
                            // GetChild(i) stay stable during this loop.
                            Destroy(shibietuParent.transform.GetChild(i).gameObject);
                        }
                        for (int i = recodeCount * 5 + recodeCount; i < imageUrl.Count; i++)
                        {
                            GameObject go = Instantiate(shibietuItem, shibietuParent.transform);
                            go.transform.localScale = Vector3.one;
                            GameEntry.ImageDownLoadHelper.DownLoadImage(imageUrl[i], go.GetComponent<Image>());
                        }
                        recodeCount++;
                        isloadlast = false;
                    }
                    #endregion
                    // Any forward move re-arms the backward reload at page one.
                    isloadfirst = true;
                }
                else if (shibietuParent.transform.localPosition.y <= -shibietuParent.GetComponent<GridLayoutGroup>().cellSize.y / 2)
                {
                    // Steps back one page but never below 1; the range used afterwards is the page
                    // before the new counter, (recodeCount-1)*6 up to recodeCount*6.
                    recodeCount--;
                    if (recodeCount <= 1)
                    {
                        recodeCount = 1;
                    }
                    #region 上拉加载
                    // Coming back from the short last page: recodeCount 4 becomes 3, 20-18=2 is at
                    // most six, so the grid is rebuilt with six fresh items for indices 12..17 and
                    // isloadlast is re-armed.
                    if (imageUrl.Count - recodeCount * 5 - recodeCount <= 6)
                    {
                        for (int i = 0; i < shibietuParent.transform.childCount; i++)
                        {
                            Destroy(shibietuParent.transform.GetChild(i).gameObject);
                        }
                        for (int i = recodeCount * 5 + recodeCount - 6; i < recodeCount * 5 + recodeCount; i++)
                        {
                            GameObject go = Instantiate(shibietuItem, shibietuParent.transform);
                            go.transform.localScale = Vector3.one;
                            GameEntry.ImageDownLoadHelper.DownLoadImage(imageUrl[i], go.GetComponent<Image>());
                        }
                        isloadlast = true;
                    }
                    else if (isloadfirst)
                    {
                        
                        int index = 0;
                        for (int i = recodeCount * 5 + recodeCount - 6; i < recodeCount * 5 + recodeCount; i++)
                        {
                            GameEntry.ImageDownLoadHelper.DownLoadImage(imageUrl[i], shibietuParent.transform.GetChild(index).GetComponent<Image>());
                            index++;
                        }

                        if (recodeCount == 1)
                        {
                            isloadfirst = false;
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Location mode is chosen when the map's defaultMode is the string "3". It hides the scan
        /// UI and creates a marker for every show point of every area. An area passes its
        /// aimGroupInfo only when that group has a non-empty place list, and null otherwise.
        /// </summary>
        private void InitIbsSign()
        {
            areaShowPointList.Clear();
            currLbsTime = checkLbsTime;
            if (GameEntry.GameData.aCurrentMarketMap.defaultMode == "3")
            {
                goScanning.SetActive(false);
                List<AreaInfoList> areaInfoList = GameEntry.GameData.currentMarketMapInfo.areaInfoList;
                for (int j = 0; j < areaInfoList.Count; j++)
                {
                    AimGroupInfo g = null;
                    if (areaInfoList[j].aimGroupInfo != null
                       && areaInfoList[j].aimGroupInfo.aimPlaceInfoList != null && areaInfoList[j].aimGroupInfo.aimPlaceInfoList.Count != 0)//有闪烁
                    {
                        g = areaInfoList[j].aimGroupInfo;
                    }
                    for (int i = 0; i < areaInfoList[j].areaShowPointList.Count; i++)
                    {
                        MapAreaShowPointCommon mapAreaShowPointCommon = InitShowPoint1001IOS(areaInfoList[j].areaShowPointList[i], g, areaInfoList[j]);
                    }
                }
                // Zero makes CheckPositionByLbs place the markers on the next update instead of
                // waiting the full interval.
                currLbsTime = 0;
            }
        }

        /// <summary>
        /// Creates one location marker under tempSignParent, turned about Y by item.remark degrees.
        /// float.Parse with the invariant culture throws if remark is not numeric. The gosign it
        /// stores on item is what CheckPositionByLbs moves later.
        /// </summary>
        private MapAreaShowPointCommon InitShowPoint1001IOS(AreaShowPointList item, AimGroupInfo api, AreaInfoList areaInfoList)
        {
            MapAreaShowPointCommon mapAreaShowPointCommon;

            GameObject go = Instantiate(GameEntityCompment.Instances.tempMapAreaShowPointCommon);
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            go.transform.position = new UnityEngine.Vector3(0, 0, 10);
            go.transform.Rotate(new UnityEngine.Vector3(0, float.Parse(item.remark, CultureInfo.InvariantCulture), 0));
            mapAreaShowPointCommon = go.GetComponent<MapAreaShowPointCommon>();
            mapAreaShowPointCommon.areaShowPointList = item;
            // The marker is given the inverse scale, converting grid units to world units.
            mapAreaShowPointCommon.mapRate = 1 / maprated;
            mapAreaShowPointCommon.thingInfoList = api;
            mapAreaShowPointCommon.SetInfoByArea(areaInfoList);
            go.SetActive(true);
            item.gosign = go;

            areaShowPointList.Add(item);
            return mapAreaShowPointCommon;
        }

        /// <summary>
        /// Runs only in location mode, once every checkLbsTime seconds. On iOS it first asks
        /// LocationTest for a new fix, then reads the coordinates from AMapLocation.
        /// </summary>
        private void CheckPositionByLbs(float elapseSeconds, float realElapseSeconds)
        {
            if (GameEntry.GameData.aCurrentMarketMap.defaultMode == "3")
            {
                currLbsTime -= elapseSeconds;
                if (currLbsTime <= 0)
                {
                    currLbsTime = checkLbsTime;
                    if (Application.platform == RuntimePlatform.Android)
                    {
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        LocationTest._instance.getIosLocation();
                    }

                    float L = (float)AMapLocation.Instance.GetLongitude();
                    float W = (float)AMapLocation.Instance.GetLatitude();

                    Debug.Log("longitude" + L + "   latitude" + W);

                    for (int i = 0; i < areaShowPointList.Count; i++)
                    {
                        // Equirectangular offset: the latitude difference times 111321 becomes z,
                        // and the longitude difference times 111321 and cos(user latitude) becomes
                        // x, so east-west spacing shrinks away from the equator. For example, a
                        // point 0.0001 degrees north of the user gives a = 11.13, which is z
                        // 11.13.
                        float a = (-W + float.Parse(areaShowPointList[i].latitude, CultureInfo.InvariantCulture)) * 111321;
                        float b = (float.Parse(areaShowPointList[i].longitude, CultureInfo.InvariantCulture) - L) * 111321 * Mathf.Cos(W * Mathf.Deg2Rad);
                        areaShowPointList[i].gosign.transform.position = new Vector3(b, 1, a);
                        areaShowPointList[i].gosign.transform.localScale = Vector3.one * 2;
                    }
                }
            }


        }

        /// <summary>
        /// While a Vuforia image is visible, the ImageRotate spinners under the scan frame stop;
        /// OnBecameInvisibleEventArgs restarts them. The loops start at 1, so child 0 is never
        /// touched.
        /// </summary>
        private void OnBecameVisibleEventArgs(object sender, GameEventArgs e)
        {
            VuforiaImageOnBecameVisibleEventArgs args = (VuforiaImageOnBecameVisibleEventArgs)e;

            for (int i = 1; i < goScanning.transform.GetChild(0).childCount; i++)
            {
                goScanning.transform.GetChild(0).GetChild(i).GetComponent<ImageRotate>().enabled = false;
            }
        }
        private void OnBecameInvisibleEventArgs(object sender, GameEventArgs e)
        {
            VuforiaImageOnBecameInvisibleEventArgs args = (VuforiaImageOnBecameInvisibleEventArgs)e;
            for (int i = 1; i < goScanning.transform.GetChild(0).childCount; i++)
            {
                goScanning.transform.GetChild(0).GetChild(i).GetComponent<ImageRotate>().enabled = true;
            }
        }

        /// <summary>
        /// Turns the torch off, then starts the open coroutine and the simulated progress; the
        /// coroutine waits until OnUpdate brings progress to 100 before the view changes.
        /// </summary>
        private void OnVuforiaImageChangeEvent(object sender, GameEventArgs e)
        {
            TurnOnFlash(false);
            VuforiaImageChangeEventArgs args = (VuforiaImageChangeEventArgs)e;
            StartCoroutine(open(args._postion, args._mapId));

            isOpen = true;
        }

        /// <summary>
        /// Completes a recognition. It stores the anchor position both locally and in GameData,
        /// swaps from the Vuforia world to the ARKit world and selects the recognised map by id. If
        /// no map matches, the previous aCurrentMarketMap stays. It then loads the grids, minimap
        /// and search data, and resets progress for the next scan.
        /// </summary>
        IEnumerator open(UnityEngine.Vector3 point, int id)
        {
            yield return new WaitUntil(() => progress >= 100);
            arAnchorImagePosition = point;
            GameEntry.GameData.arAnchorImagePosition = point;

            goArKitWorld.SetActive(true);
            goArWorld.SetActive(true);
            goVuforiaWorld.SetActive(false);

            for (int i = 0; i < GameEntry.GameData.currentMarketMaps.Count; i++)
            {
                if (GameEntry.GameData.currentMarketMaps[i].id == id)
                {
                    GameEntry.GameData.aCurrentMarketMap = GameEntry.GameData.currentMarketMaps[i];
                    break;
                }
            }

            txtMarketTitle.text = GameEntry.GameData.aCurrentMarketMap.mapName;
            maprated = float.Parse(GameEntry.GameData.aCurrentMarketMap.mapRate, CultureInfo.InvariantCulture);
            // Both grids are passed height first and width second, so the first dimension of the
            // area grid has mapHeight entries.
            AStarHelper.Instances.InitMapInfo(GameEntry.GameData.aCurrentMarketMap.mapHeight, GameEntry.GameData.aCurrentMarketMap.mapWidth, GameEntry.GameData.aCurrentMarketMap.mapInfo);
            AreaMapInfo(GameEntry.GameData.aCurrentMarketMap.mapHeight, GameEntry.GameData.aCurrentMarketMap.mapWidth, GameEntry.GameData.currentMarketMapInfo.areaMapInfo);
            InitRawMap();
            GetPointMessageByMid(GameEntry.GameData.aCurrentMarketMap.id);
            isStartArWorld = true;

            progress = 0;
            progressText.text = string.Empty;
            progressTiao.fillAmount = 0;
            passTime = 0.5f;
        }

        /// <summary>
        /// Fills the area-id grid read by FindWay and SendAreaEventArgs as [sp.x, sp.y]. The comma
        /// list is read row by row: cell [i, j] takes entry i*hei+j, so with wid 2, hei 3 and
        /// "a,b,c,d,e,f", cell [1,0] gets "d". Extra entries are ignored. With too few entries the
        /// whole grid is set to "0" and nothing is filled partially.
        /// </summary>
        public void AreaMapInfo(int wid, int hei, string pointInfos)
        {
            GameEntry.GameData.roadAreaMaps = new string[wid, hei];
            string[] areas = pointInfos.Split(',');
            if (areas.Length >= wid * hei)
            {
                for (int i = 0; i < wid; i++)
                {
                    for (int j = 0; j < hei; j++)
                    {
                        GameEntry.GameData.roadAreaMaps[i, j] = areas[i * hei + j];
                    }
                }
            }
            else
            {
                for (int i = 0; i < wid; i++)
                {
                    for (int j = 0; j < hei; j++)
                    {
                        GameEntry.GameData.roadAreaMaps[i, j] = "0";
                    }
                }
            }
        }

        public void OnClickOpenLight()
        {
            TurnOnFlash(!lightstatue);
        }

        void TurnOnFlash(bool ON)
        {
            Vuforia.CameraDevice.Instance.SetFlashTorchMode(ON);
            lightstatue = ON;
        }

        /// <summary>
        /// Instantiates the photo form and hides every UI form under the instance root while the
        /// photo form is up.
        /// </summary>
        public void OnClickScreenShot()
        {
            photoObj = Instantiate(photoForm);
            GameEntry.UI.GetInstanceRoot().gameObject.SetActive(false);
        }
        /// <summary>
        /// Relies on a fixed child order in the loaded prefab: child 0 holds the camera, whose
        /// Camera component is disabled; child 3 is the cloud image target; child 4 holds the local
        /// image targets.
        /// </summary>
        public void LoadVuforiaTagget(GameObject target)
        {
            GameEntityCompment.Instances.goVuforiaParent = Instantiate(target);

            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).GetComponent<Camera>().enabled = false;
            GameEntityCompment.Instances.goLocalImageTarger = GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(4).gameObject;
            GameEntityCompment.Instances.goVuforiaCamera = GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).gameObject;
            GameEntityCompment.Instances.goCloudImageTarget = GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(3).gameObject;
            StarVuforia();
        }
        /// <summary>
        /// Resets the Vuforia camera's local pose and places the first content child of the cloud
        /// target and of each local target 0.3 above its image at scale 0.6. The dataset is loaded
        /// only when the parent is active in the hierarchy, so an inactive ancestor skips loading.
        /// </summary>
        void StarVuforia()
        {
            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).transform.localPosition = Vector3.zero;
            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).transform.localRotation = Quaternion.identity;
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localPosition = new Vector3(0, 0.3f, 0);
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localRotation = Quaternion.identity;
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            goVuforiaWorld.SetActive(true);
            for (int i = 0; i < GameEntityCompment.Instances.goLocalImageTarger.transform.childCount; i++)
            {
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localPosition = new Vector3(0, 0.3f, 0);
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.identity;
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }

            GameEntityCompment.Instances.goVuforiaParent.SetActive(true);
            if (GameEntityCompment.Instances.goVuforiaParent.activeInHierarchy)
            {
                GameEntityCompment.Instances.goVuforiaParent.GetComponent<LoadVuforiaDataSet>().LoadDataSetByName(GameEntry.GameData.aCurrentMarketMap.vuforiaDataName);
            }
        }

        /// <summary>
        /// Close runs OnClose first, which unsubscribes events and destroys the Vuforia parent. The
        /// remaining calls stop audio, clear the area grid, stop the AR world and end guidance so
        /// the next open starts clean.
        /// </summary>
        private void OnClickCloseBtn()
        {
            Close();
            GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
            GameEntry.GameData.roadAreaMaps = null;
            GameEntry.AugmentedRealityComponent.StopAugmentedRealityWorld();
            OnClickFinishGuide();
            goBtnApperceive.SetActive(false);
            goStartGuide.SetActive(true);
        }

        public void OnClickApperceive()
        {
            DialogParams dialogParams = new DialogParams();
            dialogParams.Mode = 2;
            dialogParams.Message = GameEntry.Localization.GetString("MyDialogsDownForm.CancelGuide");
            dialogParams.OnClickConfirm = OnClickApperceiveBtn;
            GameEntry.UI.OpenMyDialogDown(dialogParams);
        }
        private void OnClickApperceiveBtn(object obj)
        {
            OnClickFinishGuide();

            goBtnApperceive.SetActive(false);
            goStartGuide.SetActive(true);
        }
        /// <summary>
        /// Removes all AR signs, models and route cubes, tells listeners through
        /// ArContentCloseEventArgs, and returns to the scanning overlay. Unlike
        /// OnClickBackToVuforia, it leaves goVuforiaWorld and the Vuforia parent as they are.
        /// </summary>
        private void OnClickColseCube()
        {
            GameEntry.AugmentedRealityComponent.SetCurrentSignNull(true);
            GameEntry.AugmentedRealityComponent.DestorySignChild();

            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            GameEntry.Event.Fire(ArContentCloseEventArgs.EventId, new ArContentCloseEventArgs());
            DestorySignChild();
            DestoryCubeChild();
            existTime = -1;
            goScanning.SetActive(true);
            gosaomiaoing.SetActive(true);
            goArWorld.SetActive(false);
            goBtnColseCube.SetActive(false);
            isStartArWorld = false;
        }

        /// <summary>
        /// Full return to image scanning without closing the form: it stops the AR world, clears
        /// the area grid and all spawned content, and reactivates the existing Vuforia parent.
        /// </summary>
        private void OnClickBackToVuforia()
        {
            GameEntry.AugmentedRealityComponent.SetCurrentSignNull(true);
            GameEntry.AugmentedRealityComponent.DestorySignChild();
            GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
            GameEntry.GameData.roadAreaMaps = null;
            GameEntry.AugmentedRealityComponent.StopAugmentedRealityWorld();

            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            DestorySignChild();
            DestoryCubeChild();

            goVuforiaWorld.SetActive(true);
            GameEntityCompment.Instances.goVuforiaParent.SetActive(true);

            // Wclose before Wopen means the Engine10 event handlers are unsubscribed before they
            // are subscribed again, so they are not bound twice.
            Wclose();
            Wopen();

            inputField.text = string.Empty;
            goScanning.SetActive(true);
            gosaomiaoing.SetActive(true);
            goBtnColseCube.SetActive(false);
            goArWorld.SetActive(false);
            propsPanel.SetActive(false);
            goLoadingPanel.SetActive(false);

            progressText.text = "";
            progressTiao.fillAmount = 0;

            isStartArWorld = false;
            SetGuide(false, string.Empty);

            txtMarketTitle.text = GameEntry.Localization.GetString("GuideForm.Title");

            // Reuses the Vuforia parent loaded in OnOpen; it resets poses and reloads the dataset
            // instead of loading the prefab again.
            StarVuforia();
        }

        public void OnClickSchedule()
        {
            GameEntry.UI.OpenUIForm(UIFormId.ScheduleForm);
        }

        /// <summary>
        /// Loops on childCount because each pass detaches child 0 with SetParent(null). Destroy
        /// alone is deferred, so without the detach childCount would not drop and the loop would
        /// never end. SignShow and mapSignCommon children get their own cleanup first.
        /// </summary>
        private void DestorySignChild()
        {
            GameObject go = null;
            while (GameEntityCompment.Instances.tempSignParent.transform.childCount > 0)
            {
                go = GameEntityCompment.Instances.tempSignParent.transform.GetChild(0).gameObject;
                if (go.GetComponent<SignShow>() != null)
                {
                    go.GetComponent<SignShow>().DestoryUiSign();
                }
                else if (go.GetComponent<mapSignCommon>() != null)
                {
                    go.GetComponent<mapSignCommon>().DestorySelf();
                }
                go.transform.SetParent(null);
                Destroy(go);
            }
        }
        /// <summary>
        /// Same detach-then-destroy pattern as DestorySignChild, applied to the route cube parent.
        /// </summary>
        public void DestoryCubeChild()
        {
            GameObject go = null;
            while (GameEntityCompment.Instances.tempCubeParent.transform.childCount > 0)
            {
                go = GameEntityCompment.Instances.tempCubeParent.transform.GetChild(0).gameObject;
                go.transform.SetParent(null);
                Destroy(go);
            }
        }

        public void OnClickQRCode()
        {
            GameEntry.UI.OpenUIForm(UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs(GameEntry.Localization.GetString("GuideForm.CanUseQrCode")));
        }

        /// <summary>
        /// Another component asks for guidance to a point. Routing runs first so that the start
        /// cell sent in GetPointEventArgs comes from the same camera pose.
        /// </summary>
        private void OnGuideNextPointEvent(object sender, GameEventArgs e)
        {
            GuideNextPointEventArgs args = (GuideNextPointEventArgs)e;
            StarPoint spend = args._pointend;
            aimPoint = spend;
            FindWay(spend);
            StarPoint sp = GetStartPoint();
            GameEntry.Event.Fire(GetPointEventArgs.EventId, new GetPointEventArgs(sp, spend));
        }

        /// <summary>
        /// Clears the destination so CheckRoleMoveAndRefreshGuide stops re-routing, hides the tip
        /// and removes the route cubes held by the AR component.
        /// </summary>
        private void OnClickFinishGuide()
        {
            aimPoint = null;
            SetGuide(false, string.Empty);
            GameEntry.AugmentedRealityComponent.DestoryCubeChild();
        }

        /// <summary>
        /// The compass is enabled on every platform; only Engine10 subscribes the Android image
        /// events and shows the close-content button.
        /// </summary>
        void Wopen()
        {
            existTime = -1;
            if (GameConfig.plantform == PlantForm.Engine10)
            {
                Input.compass.enabled = true;
                GameEntry.Event.Subscribe(AndroidImageCheckEventArgs.EventId, OnAndroidImageCheckEvent);
                GameEntry.Event.Subscribe(ItemIDEventArgs.EventId, OnItemIDEvent);
                goBtnColseCube.SetActive(true);
            }
            else
            {
                Input.compass.enabled = true;
                goBtnColseCube.SetActive(false);
            }
        }

        /// <summary>
        /// Only Engine10 turns the compass off and unsubscribes here; other platforms leave the
        /// compass as it is.
        /// </summary>
        void Wclose()
        {
            if (GameConfig.plantform == PlantForm.Engine10)
            {
                Input.compass.enabled = false;
                GameEntry.Event.Unsubscribe(AndroidImageCheckEventArgs.EventId, OnAndroidImageCheckEvent);

                GameEntry.Event.Unsubscribe(ItemIDEventArgs.EventId, OnItemIDEvent);
            }
        }
        void Wupdate(float elapseSeconds, float realElapseSeconds)
        {
            if (GameConfig.plantform == PlantForm.Engine10)
            {
            }
        }

        /// <summary>
        /// Android recognition path: it goes straight to the AR content view without the simulated
        /// progress bar, starts existTime at allExistTime and takes the anchor position from the
        /// event. The map is switched only when the event's market id differs from the current map
        /// id.
        /// </summary>
        void OnAndroidImageCheckEvent(object sender, GameEventArgs e)
        {
            TurnOnFlash(false);
            AndroidImageCheckEventArgs args = (AndroidImageCheckEventArgs)e;

            goScanning.SetActive(false);
            gosaomiaoing.SetActive(false);
            goArWorld.SetActive(true);
            goBtnColseCube.SetActive(true);
            existTime = allExistTime;

            arAnchorImagePosition = args._postion;

            if (GameEntry.GameData.aCurrentMarketMap.id.ToString() != args._marketId)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMaps.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMaps[i].id.ToString() == args._marketId)
                    {
                        GameEntry.GameData.aCurrentMarketMap = GameEntry.GameData.currentMarketMaps[i];
                        break;
                    }
                }

                txtMarketTitle.text = GameEntry.GameData.aCurrentMarketMap.mapName;
                maprated = float.Parse(GameEntry.GameData.aCurrentMarketMap.mapRate, CultureInfo.InvariantCulture);
            }

            // The A* grid is reloaded on every image check, even for the same market.
            AStarHelper.Instances.InitMapInfo(GameEntry.GameData.aCurrentMarketMap.mapHeight, GameEntry.GameData.aCurrentMarketMap.mapWidth, GameEntry.GameData.aCurrentMarketMap.mapInfo);
            // The first event always takes this branch, because arMarketId starts empty. A new
            // market drops any destination and rebuilds the minimap and search lists; the same
            // market only slides the minimap back to the current start cell.
            if (arMarketId != args._marketId)
            {
                aimPoint = null;
                arMarketId = args._marketId;
                InitRawMap();
                InitDropDown(arMarketId);
                InitAllDropSerachData();
            }
            else
            {
                AnchorStartPoint(true);
            }
        }


        void OnItemIDEvent(object sender, GameEventArgs e)
        {
        }

        /// <summary>
        /// After five seconds it opens a two-button dialog; confirm tears down AR content through
        /// ClickColseCube, and cancel does nothing.
        /// </summary>
        IEnumerator DelayAndShowClose()
        {
            yield return new WaitForSeconds(5);
            GameEntry.UI.OpenDialog(new DialogParams()
            {
                Mode = 2,
                Title = GameEntry.Localization.GetString("Dialog.Title"),
                Message = GameEntry.Localization.GetString("Dialog.ReadAllReScaning"),
                ConfirmText = GameEntry.Localization.GetString("Dialog.ConfirmButton"),
                OnClickConfirm = ClickColseCube,
                CancelText = GameEntry.Localization.GetString("Dialog.CancelButton"),
                OnClickCancel = (obj) => { },
            });
        }

        /// <summary>
        /// 点击 关闭cube  如果超时没反应
        /// </summary>
        /// <param name="obj"></param>
        private void ClickColseCube(object obj)
        {
            OnClickColseCube();
        }

        /// <summary>
        /// Opens the gallery of the current map's recognition images. URLs are appended to
        /// imageUrl, which only OnClickSaoShenMeCloseBtn clears. The first page holds up to six
        /// items, and recodeCount starts at 1 in both branches so the paging in OnUpdate begins at
        /// page two.
        /// </summary>
        public void OnClickSaoShenMe()
        {
            goScanning.SetActive(false);
            goBtnColseCube.SetActive(false);
            saomiaoObg.SetActive(true);
            isStartShiBie = true;
            shibietuDizhi.text = GameEntry.GameData.currentMarketMapInfo.mapName;
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count; i++)
            {
                imageUrl.Add(GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].vuforiaImage);
            }
            #region 动态加载

            if (imageUrl.Count >= 6)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject go = Instantiate(shibietuItem, shibietuParent.transform);
                    go.transform.localScale = Vector3.one;
                    GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].vuforiaImage, go.GetComponent<Image>());
                }
                recodeCount = 1;
            }
            else
            {
                for (int i = 0; i < imageUrl.Count; i++)
                {
                    GameObject go = Instantiate(shibietuItem, shibietuParent.transform);
                    go.transform.localScale = Vector3.one;
                    GameEntry.ImageDownLoadHelper.DownLoadImage(imageUrl[i], go.GetComponent<Image>());
                }
                recodeCount = 1;
            }

            #endregion

            // Holds the loading panel for one second through isStartShiBie, which OnUpdate keeps
            // re-activating until closeLoading clears it.
            StartCoroutine(closeLoading());
        }

        IEnumerator closeLoading()
        {
            yield return new WaitForSeconds(1);
            isStartShiBie = false;
            goLoadingPanel.SetActive(false);
        }

        /// <summary>
        /// Resets paging, destroys the gallery items and clears the URL list, then unloads assets
        /// nothing references any more, such as downloaded gallery textures.
        /// </summary>
        public void OnClickSaoShenMeCloseBtn()
        {
            goScanning.SetActive(true);
            saomiaoObg.SetActive(false);
            recodeCount = 0;
            for (int i = 0; i < shibietuParent.transform.childCount; i++)
            {
                Destroy(shibietuParent.transform.GetChild(i).gameObject);
            }
            imageUrl.Clear();

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Branches on reachability: no network gives a one-button notice; local area network shows
        /// the progress view at once; carrier data asks first, and startDownLoad runs only on
        /// confirm.
        /// </summary>
        public void downLoadImage()
        {
            DialogParams param = new DialogParams();
            if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            {
                param.Mode = 1;
                param.Message = GameEntry.Localization.GetString("GuideForm.NetIsPoor");
                GameEntry.UI.OpenMyDialog(param);
            }
            else if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                downLoadProgress.SetActive(true);
                downLoadImageBtn.SetActive(false);
            }
            else if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                param.Mode = 2;
                param.Message = GameEntry.Localization.GetString("GuideForm.4GTips");
                param.CancelText = GameEntry.Localization.GetString("GuideForm.DontDownLoad");
                param.OnClickConfirm = startDownLoad;
                GameEntry.UI.OpenMyDialog(param);
            }
        }

        private void startDownLoad(object obj)
        {
            downLoadImageBtn.SetActive(false);
            downLoadProgress.SetActive(true);
        }

        public void ClickMoreBtn()
        {
        }

        public void ClickClosePropsPanel()
        {
            propsPanel.SetActive(false);
        }

        /// <summary>
        /// Each of these three buttons logs a click and shows the same fixed message through
        /// MessageForm.
        /// </summary>
        public void OnClickBagBtn()
        {
            Debug.Log("点击了背包按钮");
            GameEntry.UI.OpenUIForm(UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("该功能暂未开放,请稍候"));
        }

        public void OnClickShopBtn()
        {
            Debug.Log("点击了商店按钮");
            GameEntry.UI.OpenUIForm(UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("该功能暂未开放,请稍候"));
        }

        public void OnClickMissionBtn()
        {
            Debug.Log("点击了任务按钮");
            GameEntry.UI.OpenUIForm(UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("该功能暂未开放,请稍候"));
        }

        /// <summary>
        /// Opens the map guide form and passes this form as its user data.
        /// </summary>
        public void OnClickGoMapWin()
        {
            GameEntry.UI.OpenUIForm(UIFormId.MapGuideForm, this);
        }

        /// <summary>
        /// Sizes the minimap at 10 UI units per grid cell, so a 100×80 map becomes 1000×800. It
        /// then downloads the map sprite and slides the map to the start cell.
        /// </summary>
        public void InitRawMap()
        {
            rawMap.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(GameEntry.GameData.aCurrentMarketMap.mapWidth * 10, GameEntry.GameData.aCurrentMarketMap.mapHeight * 10);
            GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.aCurrentMarketMap.mapSprite, rawMap);
            AnchorStartPoint(true);
        }

        /// <summary>
        /// Returns the rawMap local position that brings grid cell sp to the parent's origin; the
        /// value named z goes into the vector's x. For width 100, height 80 and sp (x 20, y 30):
        /// 500-300 = 200 and -400+200 = -200, giving (200, -200, 0).
        /// </summary>
        public Vector3 GetMapParentPosition(StarPoint sp)
        {
            float z = GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 - sp.y * 10;
            float y = -GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 + sp.x * 10;
            return new Vector3(z, y, 0);
        }

        /// <summary>
        /// 定位起点
        /// </summary>
        public void AnchorStartPoint(bool neeslerp = false)
        {
            // With neeslerp the map glides there over the next frames; without it the map jumps
            // there at once.
            if (neeslerp)
            {
                mapPositionLerp = true;
                aimPlaceVector3 = GetMapParentPosition(GetStartPoint());
            }
            else
            {
                rawMap.transform.localPosition = GetMapParentPosition(GetStartPoint());
            }
        }


        /// <summary>
        /// 更新地图位置--地图移动动画
        /// </summary>
        /// <param name="elapseSeconds"></param>
        /// <param name="realElapseSeconds"></param>
        public void LerpAnchorPointMapPosition(float elapseSeconds, float realElapseSeconds)
        {
            if (mapPositionLerp)
            {
                // The factor is the frame time, so each frame closes that fraction of the
                // remaining gap, about 1.7% at 60 fps, and the motion slows as it nears the
                // target. Within one unit it snaps and stops, since the lerp alone would never
                // reach the target exactly.
                rawMap.transform.localPosition = Vector3.Lerp(rawMap.transform.localPosition, aimPlaceVector3, realElapseSeconds);
                if (Vector3.Distance(rawMap.transform.localPosition, aimPlaceVector3) < 1)
                {
                    rawMap.transform.localPosition = aimPlaceVector3;
                    mapPositionLerp = false;
                }
            }
        }

        /// <summary>
        /// Caches the ARKit camera and the AR object to point at; both are read every frame by
        /// GuideObjNearArContent.
        /// </summary>
        private void OnMapGuideARContentEvent(object sender, GameEventArgs e)
        {
            mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
            objNearArContent = ((MapGuideARContentEventArgs)e)._obj;

        }

        /// <summary>
        /// Each frame it hides the arrow, then on iOS, with the AR world started, shows it again
        /// only while the target object is not visible. The sign of the cross product's y between
        /// the view direction to the object and the camera forward picks the side: negative uses x
        /// 430 with child 0, otherwise x -430 with child 1. The height follows the projected offset
        /// times 200.
        /// </summary>
        public void GuideObjNearArContent()
        {
            goArContentArrow.SetActive(false);
            if (GameConfig.plantform == PlantForm.ios && isStartArWorld && objNearArContent != null)
            {
                bool needGuide = false;
                string objName = string.Empty;
                if (objNearArContent is MapThingCommon)
                {
                    needGuide = !((MapThingCommon)objNearArContent).isVisible;
                    objName = ((MapThingCommon)objNearArContent).thingInfoList.thingName;
                }
                else if (objNearArContent is MapAreaShowPointCommon)
                {
                    needGuide = !((MapAreaShowPointCommon)objNearArContent).isVisible;
                    objName = ((MapAreaShowPointCommon)objNearArContent).areaShowPointList.pointName;
                }
                MonoBehaviour objTriangle = objNearArContent as MonoBehaviour;
                if (needGuide)
                {
                    Vector3 fireArrowDirection = -mainCamera.transform.position + objTriangle.transform.position;
                    Vector3 fireUpDirection = Vector3.ProjectOnPlane(fireArrowDirection, mainCamera.transform.forward) * 100;
                    Vector3 normal_cross = Vector3.Cross(fireArrowDirection.normalized, mainCamera.transform.forward);
                    goArContentArrow.SetActive(true);
                    if (normal_cross.y < 0)
                    {
                        goArContentArrow.transform.localPosition = new Vector3(430, fireUpDirection.y * 2, 0);

                        goArContentArrow.transform.GetChild(0).gameObject.SetActive(true);
                        goArContentArrow.transform.GetChild(1).gameObject.SetActive(false);
                        goArContentArrow.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = objName;
                    }
                    else
                    {
                        goArContentArrow.transform.localPosition = new Vector3(-430, fireUpDirection.y * 2, 0);
                        goArContentArrow.transform.GetChild(0).gameObject.SetActive(false);
                        goArContentArrow.transform.GetChild(1).gameObject.SetActive(true);
                        goArContentArrow.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = objName;
                    }
                }
            }
        }


        #region AR 导览寻路
        /// <summary>
        /// Unity's own Update, separate from OnUpdate: it paces re-routing, counts down the
        /// calibration cooldown and updates the off-screen arrow.
        /// </summary>
        private void Update()
        {
            CheckRoleMoveAndRefreshGuide();
            CheckAnchorTime();
            GuideObjNearArContent();
        }

        /// <summary>
        /// Caches the shared scene objects from GameEntityCompment; GetStartPoint, InitGuideRoad
        /// and GetPointMessageByMid use these fields.
        /// </summary>
        void InitWorld()
        {
            goMapCube = GameEntityCompment.Instances.goMapCube;
            tempCubeParent = GameEntityCompment.Instances.tempCubeParent;
            tempCube = GameEntityCompment.Instances.tempCube;
            tempSign = GameEntityCompment.Instances.tempSign;

        }

        /// <summary>
        /// 销毁Ar视角物体
        /// </summary>
        void DestoryArVuforiaGameobject()
        {
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                GameEntityCompment.Instances.goVuforiaParent.transform.SetParent(null);
                Destroy(GameEntityCompment.Instances.goVuforiaParent);
                Debug.Log("-----Destroy Vuforia----------");
            }
        }

        /// <summary>
        /// 获得 映射的地图上的 起始坐标
        /// </summary>
        /// <returns></returns>
        public StarPoint GetStartPoint()
        {
            // Maps the camera's position into the map grid. The offset from the map cube is
            // rotated by minus the cube's yaw into map axes, scaled by maprated, shifted by the
            // anchor offset, and rounded into a StarPoint.
            Vector3 VmapToWorlRole = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position - goMapCube.transform.position;
            VmapToWorlRole = new Vector3(VmapToWorlRole.x + arAnchorImagePosition.x, VmapToWorlRole.y, VmapToWorlRole.z - arAnchorImagePosition.z) * maprated;
            // Camera offset from the map cube in world units; the rotation below expresses it in
            // the cube's own axes.
            Vector3 diliVmapToWorlRole = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position - goMapCube.transform.position;

            #region 新方法    

            // With cos(-a)=cos a and sin(-a)=-sin a, this is x1 = (dx·cos a − dz·sin a)·rate and
            // y1 = (dz·cos a + dx·sin a)·rate.
            float angle = Mathf.PI / 180 * goMapCube.transform.rotation.eulerAngles.y;// 设旋转角度为参数angle  
            float x1 = (diliVmapToWorlRole.x * Mathf.Cos(-angle)
                         + diliVmapToWorlRole.z * Mathf.Sin(-angle)) * maprated;
            float y1 = (diliVmapToWorlRole.z * Mathf.Cos(-angle)
                         - diliVmapToWorlRole.x * Mathf.Sin(-angle)) * maprated;

            float newX = x1 + arAnchorImagePosition.x;
            float newY = y1 - arAnchorImagePosition.z;

            // Grid x is the negated map y and grid y is the map x. Example: yaw 0, offset
            // (2,0,-3), rate 1 and anchor (3,0,11) give newX 5 and newY -14, so the point is x 14,
            // y 5. Math.Round rounds halves to even, so 2.5 becomes 2.
            return new StarPoint { x = -(int)Math.Round(newY), y = (int)Math.Round(newX) };
            #endregion
        }

        /// <summary>
        /// 获得寻路的 转弯点 
        /// </summary>
        /// <returns></returns>
        public List<StarPoint> GetWayPoint()
        {
            StarPoint sp = GetStartPoint();
            List<StarPoint> resultList = null;
            if (aimPoint != null)
            {
                resultList = AStarHelper.Instances.FindWayForAll(sp, aimPoint);
            }
            else
            {
                resultList = new List<StarPoint>();
                resultList.Add(sp);
            }

            return resultList;
        }

        /// <summary>
        /// 寻路 根据地图实时寻路
        /// </summary>
        /// <param name="spend"></param>
        public void FindWay(StarPoint spend)
        {
            // Reports the area id under the current cell when the area grid is loaded, using "0"
            // outside the grid. It then routes with A*. Only on iOS does the result drive the UI:
            // no path ends guidance, six or fewer cells count as arrival, and longer paths are
            // drawn.
            StarPoint sp = GetStartPoint();

            #region 区域
            if (GameEntry.GameData.roadAreaMaps != null)
            {
                // The bounds check comes before indexing, so a camera outside the mapped area
                // reports "0" instead of throwing.
                if (GameEntry.GameData.roadAreaMaps.GetLength(0) > sp.x && GameEntry.GameData.roadAreaMaps.GetLength(1) > sp.y && sp.x >= 0 && sp.y >= 0)
                {
                    Debug.Log("获取当前区域ID:" + GameEntry.GameData.roadAreaMaps[sp.x, sp.y]);
                    GameEntry.Event.Fire(GetAreaIdEventArgs.EventId, new GetAreaIdEventArgs(GameEntry.GameData.roadAreaMaps[sp.x, sp.y]));
                }
                else
                {
                    GameEntry.Event.Fire(GetAreaIdEventArgs.EventId, new GetAreaIdEventArgs("0"));
                }
            }
            #endregion


            List<StarPoint> path = AStarHelper.Instances.FindWayForAll(sp, spend);
            aimPoint = spend;
            if (GameConfig.plantform == PlantForm.ios)
            {

                if (path == null)
                {
                    Debug.Log("no way");
                    aimPoint = null;
                    SetGuide(false, string.Empty);
                    GameEntry.AugmentedRealityComponent.DestoryCubeChild();
                }
                else if (path.Count <= 6)
                {
                    aimPoint = null;
                    ArriveAimPlace();
                    goGuideingTip.SetActive(false);
                    GameEntry.AugmentedRealityComponent.DestoryCubeChild();

                    Debug.Log("---------------------------------------------------消失");
                    ShowGuideEndTip();
                }
                else
                {

                    // The label shows the straight-line grid distance, not the path length, with
                    // no decimals: from (0,0) to (3,4) it reads 5 followed by the localized unit.
                    goGuideingTipLenth.text = Mathf.Sqrt((sp.x - spend.x) * (sp.x - spend.x) + (sp.y - spend.y) * (sp.y - spend.y)).ToString("0") + GameEntry.Localization.GetString("GuideForm.Mi");
                    // Records where the route was built, so CheckRoleMoveAndRefreshGuide can tell
                    // when the camera has moved more than one unit since.
                    roleFrontPos = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position;
                    InitGuideRoad(path);
                }
            }
        }

        /// <summary>
        /// 初始化导览路线
        /// </summary>
        /// <param name="point"></param>
        public void InitGuideRoad(List<StarPoint> point)
        {
            // Turns path cells into world positions and spawns arrow cubes for the first stretch
            // of the route. Cubes are placed with the parent unrotated at camera height; the
            // parent is given the map cube's rotation at the end, which swings all cubes around
            // the parent's origin.
            if (GameConfig.plantform == PlantForm.Engine10)
            {
                return;
            }
            GameEntry.AugmentedRealityComponent.DestoryCubeChild();
            List<Vector3> list = AStarHelper.ChangeStarPointToVector3(point, goMapCube.transform.position, arAnchorImagePosition, anchorImageHigh, 1 / maprated);
            tempCubeParent.SetActive(true);
            tempCubeParent.transform.rotation = Quaternion.identity;
            tempCubeParent.transform.position = new Vector3(0, GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position.y, 0);
            List<GameObject> cubeList = new List<GameObject>();
            Vector3 cubeScale = new Vector3(0.3f, 0.3f, 0.3f);

            #region 地图比例小于0.2的时候增加转弯点
            // On coarse maps (maprated below 0.2) the route starts from the camera's own x and z
            // at the first point's height. Each of the first six points gets three extra points at
            // ¼, ½ and ¾ of the way to the next. Three points become four after the insert and
            // then 4 + 3×3 = 13.
            if (maprated < 0.2)
            {
                Vector3 ToPoint = new Vector3(GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position.x, list[0].y, GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position.z);
                list.Insert(0, ToPoint);

                List<Vector3> tempsds = new List<Vector3>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 5)
                    {
                        break;
                    }
                    tempsds.Add(list[i]);
                    if (i + 1 < list.Count)
                    {
                        tempsds.Add(list[i] + (list[i + 1] - list[i]) * 0.25f);
                        tempsds.Add(list[i] + (list[i + 1] - list[i]) * 0.5f);
                        tempsds.Add(list[i] + (list[i + 1] - list[i]) * 0.75f);
                    }
                }
                list = tempsds;

            }
            #endregion

            int roadIndex = 0;

            // Short routes get one cube per point. roadIndex marks the first i ≥ 2 where a point
            // breaks straight-line continuation, list[i] ≠ 2·list[i-1] − list[i-2], that is, the
            // first turn; Unity's Vector3 comparison is approximate.
            if (list.Count <= 7)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    GameObject go = Instantiate(tempCube);
                    go.transform.SetParent(tempCubeParent.transform);
                    go.transform.position = list[i];
                    go.transform.localScale = cubeScale;
                    go.SetActive(true);

                    cubeList.Add(go);
                    if (i >= 2)
                    {
                        if (list[i] != list[i - 1] + (list[i - 1] - list[i - 2]) && roadIndex == 0)
                        {
                            roadIndex = i;
                        }
                    }
                }
            }
            else
            {
                GameObject go;

                // Longer routes first get an extra cube one step behind the start, opposite the
                // direction to list[1], and then cubes on the first five points.
                Vector3 ToPoint = list[0] + (list[0] - list[1]);
                go = Instantiate(tempCube);
                go.transform.SetParent(tempCubeParent.transform);
                go.transform.position = ToPoint;
                go.transform.localScale = cubeScale;
                go.SetActive(true);
                cubeList.Add(go);

                for (int i = 0; i < 5; i++)
                {
                    go = Instantiate(tempCube);
                    go.transform.SetParent(tempCubeParent.transform);
                    go.transform.position = list[i];
                    go.transform.localScale = cubeScale;
                    go.SetActive(true);
                    cubeList.Add(go);
                    if (i >= 2)
                    {
                        if (list[i] != list[i - 1] + (list[i - 1] - list[i - 2]) && roadIndex == 0)
                        {
                            roadIndex = i;
                        }
                    }
                }

                // From index 5 on, cubes continue up to and including the first turn, or up to
                // index 16. That is at most 12 here and 18 cubes in all.
                for (int i = 5; i < list.Count; i++)//转向前后各10步
                {
                    go = Instantiate(tempCube);
                    go.transform.SetParent(tempCubeParent.transform);
                    go.transform.position = list[i];
                    go.transform.localScale = cubeScale;
                    go.SetActive(true);
                    cubeList.Add(go);
                    if (list[i] != (list[i - 1] + (list[i - 1] - list[i - 2])))
                    {
                        if (roadIndex == 0)
                        {
                            roadIndex = i;
                        }
                        break;
                    }
                    if (i > 15)
                    {
                        break;
                    }
                }
            }

            // Each cube faces the next; the last copies its predecessor's rotation so the arrow
            // line ends straight. A lone cube keeps its default rotation.
            for (int i = 0; i < cubeList.Count; i++)
            {
                if (i + 1 < cubeList.Count)
                {
                    cubeList[i].transform.LookAt(cubeList[i + 1].transform);
                }
                else
                {
                    if (i - 1 >= 0)
                    {
                        cubeList[i].transform.rotation = cubeList[i - 1].transform.rotation;
                    }
                }
            }

            tempCubeParent.transform.rotation = goMapCube.transform.rotation;
            tempCubeParent.transform.position = new Vector3(0, GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position.y, 0);
            if (roadIndex == 0)
            {
                roadIndex = list.Count - 1;
            }
        }

        /// <summary>
        /// 角色移动刷新导览指引
        /// </summary>
        public void CheckRoleMoveAndRefreshGuide()
        {
            // Adding the interval, rather than setting it, carries any overshoot forward, so
            // refreshes stay about one second apart even with uneven frame times.
            currentCheckRoleMove -= Time.deltaTime;
            if (currentCheckRoleMove > 0)
            {
                return;
            }
            currentCheckRoleMove += checkRoleMove;
            // Re-routing happens only when a destination exists and the camera has moved more than
            // one unit; otherwise only the area id is sent. The minimap is re-slid to the start
            // cell every time.
            if (aimPoint != null)
            {
                if (Vector3.Distance(roleFrontPos, GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position) > 1)
                {
                    FindWay(aimPoint);
                }
                else
                {
                    SendAreaEventArgs();
                }
            }
            else
            {
                SendAreaEventArgs();
            }
            AnchorStartPoint(true);
        }

        /// <summary>
        /// Does the same bounds-checked area lookup as FindWay, without routing; it does nothing
        /// when no area grid is loaded.
        /// </summary>
        private void SendAreaEventArgs()
        {
            if (GameEntry.GameData.roadAreaMaps != null)
            {
                StarPoint sp = GetStartPoint();
                if (GameEntry.GameData.roadAreaMaps.GetLength(0) > sp.x && GameEntry.GameData.roadAreaMaps.GetLength(1) > sp.y && sp.x >= 0 && sp.y >= 0)
                {
                    GameEntry.Event.Fire(GetAreaIdEventArgs.EventId, new GetAreaIdEventArgs(GameEntry.GameData.roadAreaMaps[sp.x, sp.y]));
                }
                else
                {
                    GameEntry.Event.Fire(GetAreaIdEventArgs.EventId, new GetAreaIdEventArgs("0"));
                }
            }
        }

        /// <summary>
        /// 校准检查时间
        /// </summary>
        private void CheckAnchorTime()
        {
            // Counts the calibration cooldown down to zero; OnAnchorChaneEvent accepts a new
            // anchor only once it is at or below zero.
            if (currentCheckAnchor > 0)
            {
                currentCheckAnchor -= Time.deltaTime;
            }
        }

        /// <summary>
        /// 校准图片事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAnchorChaneEvent(object sender, GameEventArgs e)
        {
            // Recalibrates from a recognised anchor image, at most once per checkAnchorTime
            // seconds.
            AnchorChangeEventArgs args = (AnchorChangeEventArgs)e;

            if (currentCheckAnchor <= 0)
            {
                // The image name is underscore-separated, with integers in parts 1 to 3 giving the
                // anchor offset: "img_3_0_11" gives (3,0,11). Fewer than four parts or a
                // non-integer part makes this throw.
                string[] ss = args._imagename.Split('_');

                arAnchorImagePosition = new Vector3(int.Parse(ss[1]), int.Parse(ss[2]), int.Parse(ss[3]));
                GameEntry.GameData.arAnchorImagePosition = new Vector3(int.Parse(ss[1]), int.Parse(ss[2]), int.Parse(ss[3]));

                anchorImageHigh = 1.8f;
                // A new object at the camera position becomes the ARKit world origin. The map cube
                // is then placed at the event position minus the camera position and takes the
                // event's rotation, so later GetStartPoint results use the new frame.
                GameObject colid = new GameObject();
                colid.transform.position = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.gameObject.transform.position;
                UnityARSessionNativeInterface.GetARSessionNativeInterface().SetWorldOrigin(colid.transform);
                GameEntityCompment.Instances.goMapCube.transform.position = args._postion - GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.gameObject.transform.position;
                GameEntityCompment.Instances.goMapCube.transform.rotation = args._rotation;
                // An active route is rebuilt at once so the cubes match the new calibration.
                if (aimPoint != null)
                {
                    FindWay(aimPoint);
                }

                currentCheckAnchor = checkAnchorTime;
            }

        }

        /// <summary>
        /// Arrival dialog: confirm loads the Satisfied tag text and cancel loads DisSatisfied; both
        /// continue in loadSatisfied.
        /// </summary>
        private void ShowGuideEndTip()
        {
            DialogParams localDialogParams = new DialogParams();
            localDialogParams.Mode = 2;
            localDialogParams.Message = GameEntry.Localization.GetString("GuideForm.GuideEnd");
            localDialogParams.CancelText = GameEntry.Localization.GetString("GuideForm.Dissatisfied");
            localDialogParams.OnClickCancel = delegate (object obj)
            {
                this.onClickCancleBtn();
            };
            localDialogParams.OnClickConfirm = delegate (object obj)
            {
                this.onClickConfirmBtn();
            };
            localDialogParams.ConfirmText = GameEntry.Localization.GetString("GuideForm.Satisfied");
            GameEntry.UI.OpenMyDialogDown(localDialogParams);
        }


        #endregion

        #region 购物评价
        private void onClickCancleBtn()
        {
            ResourceUtility.LoadText("DisSatisfied", loadSatisfied);
        }

        private void onClickConfirmBtn()
        {
            ResourceUtility.LoadText("Satisfied", loadSatisfied);
        }

        /// <summary>
        /// Opens the rating panel with six random distinct tags from the '|' separated text, each
        /// as an unchecked toggle. It needs at least six distinct tags: with fewer, the list runs
        /// empty, Random.Range(0, 0) returns 0, and indexing the empty list throws.
        /// </summary>
        private void loadSatisfied(string str)
        {
            evaluatePanel.SetActive(true);

            satisfiedList.Clear();
            string[] array = str.Split(new char[1]
            {
                '|'
            });
            for (int i = 0; i < array.Length; i++)
            {
                if (!satisfiedList.Contains(array[i]))
                {
                    satisfiedList.Add(array[i]);
                }
            }
            int index = 0;
            for (int j = 0; j < 6; j++)
            {
                index = UnityEngine.Random.Range(0, satisfiedList.Count);
                GameObject go = Instantiate(remarkItem);
                go.transform.SetParent(remarkParent.transform);
                go.transform.localScale = Vector3.one;
                go.transform.GetComponent<Toggle>().isOn = false;
                go.transform.GetChild(1).GetComponent<Text>().text = satisfiedList[index];
                // Removing the chosen tag keeps the six picks distinct.
                satisfiedList.Remove(satisfiedList[index]);
                go.SetActive(true);
            }
        }

        public void onClickCloseEvaluatePanel()
        {
            CommonTools.DestoryChild(remarkParent);
            evaluatePanel.SetActive(false);
        }

        /// <summary>
        /// Posts the rating: user id, a fixed typeFlag of "3", the slider value as starLevel, the
        /// typed comment, the user sign, and the recorded start and end cells as "x-y". The panel
        /// closes straight away, without waiting for the reply callbacks.
        /// </summary>
        public void onClickCommit()
        {
            m2s_get_commentSave sendMsg = new m2s_get_commentSave();
            sendMsg.postValues = new List<postValue>();
            sendMsg.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
            sendMsg.postValues.Add(new postValue("typeFlag", "3"));
            sendMsg.postValues.Add(new postValue("starLevel", sliderPackagePingjia.value.ToString()));
            sendMsg.postValues.Add(new postValue("commentText", inputEvaluate.text));
            sendMsg.postValues.Add(new postValue("remark", GameEntry.GameData.userSign));
            sendMsg.postValues.Add(new postValue("startPlace", signStart.x + "-" + signStart.y));
            sendMsg.postValues.Add(new postValue("endPlace", signEnd.x + "-" + signEnd.y));
            M2SInfo info = new M2SInfo(sendMsg, GetCommentSuccess, GetCommentFailure, true);
            GameEntry.WebRequestToServerComponent.SendPostMsg(info);



            CommonTools.DestoryChild(remarkParent);
            evaluatePanel.SetActive(false);
        }

        public void GetCommentSuccess(object obj)
        {
            Debug.Log("comment back");
            GameEntry.UI.OpenUIForm(UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("恭喜您,提交成功"));
        }

        public void GetCommentFailure(object obj)
        {
            Debug.Log("pay failure");
        }

        #endregion

        #region 列表搜索
        /// <summary>
        /// Builds the browse lists for one map, switching currentMarketMapInfo to mid when the
        /// dictionary has it and leaving it unchanged otherwise. Show points come only from
        /// navigable areas, but things flagged "Y" are taken from every area whatever the area's
        /// own flag.
        /// </summary>
        private void InitDropDown(string mid)
        {
            fillMarketMapData.Clear();
            fillMarketMapThingPointData.Clear();
            areaListPlaces.Clear();

            if (mid != GameEntry.GameData.currentMarketMapInfo.id)
            {
                if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
                {
                    GameEntry.GameData.currentMarketMapInfo = GameEntry.GameData.marketMapInfos[mid];
                }
            }

            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
            {
                if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].allowNavigate == "Y")
                {
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList.Count; j++)
                    {
                        fillMarketMapData.Add(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[j]);
                    }
                }
            }

            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
            {
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].allowNavigate == "Y")
                    {
                        fillMarketMapThingPointData.Add(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j]);
                    }
                }
            }

            // One group per navigable area, holding all its show points and its navigable things;
            // InitList(AreaListPlaces) expands these groups.
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
            {
                if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].allowNavigate == "Y")
                {
                    AreaListPlaces areaListPlace = new AreaListPlaces();
                    areaListPlace.areaId = GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id;
                    areaListPlace.areaName = GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName;
                    areaListPlace.areaType = GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaType;
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList.Count; j++)
                    {
                        areaListPlace.ShowPointDatas.Add(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[j]);
                    }
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                    {
                        if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].allowNavigate == "Y")
                        {
                            areaListPlace.ThingInfos.Add(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j]);
                        }
                    }
                    areaListPlaces.Add(areaListPlace);
                }
            }
        }

        /// <summary>
        /// Builds the fuzzy-search lists across every map, tagging each entry with its map id and
        /// remark2 as the floor. Area groups here copy only id and name, so areaType stays at its
        /// default.
        /// </summary>
        private void InitAllDropSerachData()
        {
            allFillMarketMapData.Clear();
            allFillMarketMapThingPointData.Clear();
            allAreaListPlaces.Clear();

            foreach (KeyValuePair<string, mapInfoData> kv in GameEntry.GameData.marketMapInfos)
            {
                for (int i = 0; i < kv.Value.areaInfoList.Count; i++)
                {
                    if (kv.Value.areaInfoList[i].allowNavigate == "Y")
                    {
                        for (int j = 0; j < kv.Value.areaInfoList[i].areaShowPointList.Count; j++)
                        {
                            AreaShowPointListFloor item = new AreaShowPointListFloor();
                            item.mid = kv.Value.id;
                            item.floor = kv.Value.remark2;
                            item.areaShowPointList = kv.Value.areaInfoList[i].areaShowPointList[j];
                            allFillMarketMapData.Add(item);
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, mapInfoData> kv in GameEntry.GameData.marketMapInfos)
            {
                for (int i = 0; i < kv.Value.areaInfoList.Count; i++)
                {
                    for (int j = 0; j < kv.Value.areaInfoList[i].thingInfoList.Count; j++)
                    {
                        if (kv.Value.areaInfoList[i].thingInfoList[j].allowNavigate == "Y")
                        {
                            ThingInfoListFloor item = new ThingInfoListFloor();
                            item.mid = kv.Value.id;
                            item.floor = kv.Value.remark2;
                            item.thingInfoList = kv.Value.areaInfoList[i].thingInfoList[j];
                            allFillMarketMapThingPointData.Add(item);
                        }
                    }
                }
            }

            foreach (KeyValuePair<string, mapInfoData> kv in GameEntry.GameData.marketMapInfos)
            {
                for (int i = 0; i < kv.Value.areaInfoList.Count; i++)
                {
                    if (kv.Value.areaInfoList[i].allowNavigate == "Y")
                    {
                        AreaListPlacesFloor itemFloor = new AreaListPlacesFloor();
                        itemFloor.mid = kv.Value.id;
                        itemFloor.floor = kv.Value.remark2;
                        AreaListPlaces areaListPlace = new AreaListPlaces();
                        areaListPlace.areaId = kv.Value.areaInfoList[i].id;
                        areaListPlace.areaName = kv.Value.areaInfoList[i].areaName;

                        for (int j = 0; j < kv.Value.areaInfoList[i].areaShowPointList.Count; j++)
                        {
                            areaListPlace.ShowPointDatas.Add(kv.Value.areaInfoList[i].areaShowPointList[j]);
                        }
                        for (int j = 0; j < kv.Value.areaInfoList[i].thingInfoList.Count; j++)
                        {
                            if (kv.Value.areaInfoList[i].thingInfoList[j].allowNavigate == "Y")
                            {
                                areaListPlace.ThingInfos.Add(kv.Value.areaInfoList[i].thingInfoList[j]);
                            }
                        }
                        itemFloor.areaListPlaces = areaListPlace;
                        allAreaListPlaces.Add(itemFloor);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the browse list before showing the panel, then focuses the input so typing
        /// starts at once.
        /// </summary>
        public void OnClickSearchBar()
        {
            InitList();
            goSearchPanel.SetActive(true);
            inputField.ActivateInputField();
        }

        public void OnClickCloseSearchPanel()
        {
            goSearchPanel.SetActive(false);
        }

        /// <summary>
        /// Turns a clicked row into a destination. Search rows are named
        /// "&lt;name&gt;_&lt;floor&gt;" or "AREA&lt;id&gt;_&lt;floor&gt;"; browse rows have no
        /// floor suffix and always count as the current floor. A match on another floor opens the
        /// elevator prompt instead of routing.
        /// </summary>
        public void OnClickPointItem(GameObject go)
        {
            Debug.Log(go.name);
            goBtnApperceive.SetActive(true);
            string pointName = string.Empty;
            bool hasSign = false;
            bool toAim = false;
            string floor = string.Empty;
            string mid = string.Empty;
            StarPoint aim = new StarPoint();
            if (go.name.Contains("_"))
            {
                bool isArea = go.name.Contains("AREA");
                // The first two underscore-separated parts are taken as the key and the floor.
                mid = go.name.Split('_')[0];
                floor = go.name.Split('_')[1];
                AreaListPlacesFloor item1 = null;
                AreaShowPointListFloor item2 = null;
                ThingInfoListFloor item3 = null;
                AreaShowPointList area = null;
                if (isArea)
                {
                    for (int i = 0; i < allAreaListPlaces.Count; i++)
                    {
                        if (("AREA" + allAreaListPlaces[i].areaListPlaces.areaId) == mid && allAreaListPlaces[i].floor == floor)
                        {
                            item1 = allAreaListPlaces[i];
                            // Areas route to their show point nearest the camera in the horizontal
                            // plane, chosen by a running minimum that starts from the first point.
                            float minDistan = 0;
                            for (int j = 0; j < item1.areaListPlaces.ShowPointDatas.Count; j++)
                            {
                                Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(item1.areaListPlaces.ShowPointDatas[j].mapY), int.Parse(item1.areaListPlaces.ShowPointDatas[j].mapX), -1f));
                                float disnow = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                                if (j == 0)
                                {
                                    minDistan = disnow;
                                    area = item1.areaListPlaces.ShowPointDatas[j];
                                }
                                else
                                {
                                    if (disnow < minDistan)
                                    {
                                        minDistan = disnow;
                                        area = item1.areaListPlaces.ShowPointDatas[j];
                                    }
                                }
                            }

                            if (area != null)
                            {
                                hasSign = true;
                                pointName = area.pointName;
                            }
                            else
                            {
                                hasSign = false;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < allFillMarketMapData.Count; i++)
                    {
                        if (allFillMarketMapData[i].areaShowPointList.pointName == mid && allFillMarketMapData[i].floor == floor)
                        {
                            item2 = allFillMarketMapData[i];
                            pointName = item2.areaShowPointList.pointName;
                            hasSign = true;
                            break;
                        }
                    }
                    // Show points are searched before things, so a show point and a thing with the
                    // same name and floor resolve to the show point.
                    if (item2 == null)
                    {
                        for (int i = 0; i < allFillMarketMapThingPointData.Count; i++)
                        {
                            if (allFillMarketMapThingPointData[i].thingInfoList.thingName == mid && allFillMarketMapThingPointData[i].floor == floor)
                            {
                                item3 = allFillMarketMapThingPointData[i];
                                pointName = item3.thingInfoList.thingName;
                                hasSign = true;
                                break;
                            }
                        }
                    }
                }
                // Only a match on the current map's floor is routed here. Grid x comes from mapY
                // and grid y from mapX, the same swap used everywhere a map point becomes a
                // StarPoint.
                if (hasSign && floor == GameEntry.GameData.currentMarketMapInfo.remark2)
                {
                    toAim = true;
                    if (item1 != null)
                    {
                        aim.x = int.Parse(area.mapY);
                        aim.y = int.Parse(area.mapX);
                    }
                    else if (item2 != null)
                    {
                        aim.x = int.Parse(item2.areaShowPointList.mapY);
                        aim.y = int.Parse(item2.areaShowPointList.mapX);
                    }
                    else if (item3 != null)
                    {
                        aim.x = int.Parse(item3.thingInfoList.mapY);
                        aim.y = int.Parse(item3.thingInfoList.mapX);
                    }
                }
            }
            else
            {
                toAim = true;
                if (!go.name.Contains("AREA"))
                {
                    for (int i = 0; i < fillMarketMapData.Count; i++)
                    {
                        if (fillMarketMapData[i].pointName == go.name)
                        {
                            aim.x = int.Parse(fillMarketMapData[i].mapY);
                            aim.y = int.Parse(fillMarketMapData[i].mapX);
                            hasSign = true;
                            break;
                        }
                    }
                    if (!hasSign)
                    {
                        for (int i = 0; i < fillMarketMapThingPointData.Count; i++)
                        {
                            if (fillMarketMapThingPointData[i].thingName == go.name)
                            {
                                aim.x = int.Parse(fillMarketMapThingPointData[i].mapY);
                                aim.y = int.Parse(fillMarketMapThingPointData[i].mapX);
                                hasSign = true;
                                break;
                            }
                        }
                    }
                    pointName = go.name;
                }
                else
                {
                    //是区域
                    AreaListPlaces item1 = null;
                    for (int i = 0; i < areaListPlaces.Count; i++)
                    {
                        if (("AREA" + areaListPlaces[i].areaId) == go.name)
                        {
                            item1 = areaListPlaces[i];
                            break;
                        }
                    }
                    if (item1 != null)
                    {
                        float minDistan = 0;
                        AreaShowPointList area = null;
                        for (int j = 0; j < item1.ShowPointDatas.Count; j++)
                        {
                            Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(item1.ShowPointDatas[j].mapY), int.Parse(item1.ShowPointDatas[j].mapX), -1f));
                            float disnow = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                            if (j == 0)
                            {
                                minDistan = disnow;
                                area = item1.ShowPointDatas[j];
                            }
                            else
                            {
                                if (disnow < minDistan)
                                {
                                    minDistan = disnow;
                                    area = item1.ShowPointDatas[j];
                                }
                            }
                        }

                        if (area != null)
                        {
                            aim = new StarPoint();
                            aim.x = int.Parse(area.mapY);
                            aim.y = int.Parse(area.mapX);
                            hasSign = true;
                            pointName = area.pointName;
                        }
                    }
                }
            }

            if (hasSign)
            {
                if (toAim)
                {
                    SetGuide(true, pointName);
                    aim.floor = 0;
                    aimPoint = aim;
                    // On Engine10 the destination also goes out as GuideNextPointEventArgs, which
                    // this form handles as well.
                    if (GameConfig.plantform == PlantForm.Engine10)
                    {
                        GameEntry.Event.Fire(GuideNextPointEventArgs.EventId, new GuideNextPointEventArgs(aimPoint));
                    }

                    goStartGuide.SetActive(false);
                    FindWay(aim);
                    goSearchPanel.SetActive(false);
                }
                else
                {
                    toAim = false;
                    DialogParams localDialogParams = new DialogParams();
                    localDialogParams.Mode = 2;
                    localDialogParams.Message = GameEntry.Localization.GetString("GuideForm.GoToLift", floor);
                    localDialogParams.UserData = floor;
                    localDialogParams.OnClickConfirm = OnClickFindNearlyLift;
                    GameEntry.UI.OpenMyDialogDown(localDialogParams);
                    goSearchPanel.SetActive(false);
                }
            }
            // Recorded whatever the outcome, so an unmatched click leaves signEnd as a default
            // StarPoint.
            signEnd = aim;
            signStart = GetStartPoint();
        }

        /// <summary>
        /// Sends the user to the nearest elevator serving the floor passed as UserData. Elevators
        /// are current-map things of type "14" whose remark lists that floor among comma-separated
        /// values. With no matching elevator nothing happens.
        /// </summary>
        public void OnClickFindNearlyLift(object obj)
        {
            Debug.Log("去" + obj.ToString() + "楼了~~");
            string towhere = obj.ToString();
            float minDistan = 0;
            ThingInfoList aim = null;
            List<ThingInfoList> lift = new List<ThingInfoList>();
            for (int i = 0; i < fillMarketMapThingPointData.Count; i++)
            {
                if (fillMarketMapThingPointData[i].thingType == "14")//电梯
                {
                    string[] sa1 = fillMarketMapThingPointData[i].remark.Split(',');
                    for (int j = 0; j < sa1.Length; j++)
                    {
                        if (sa1[j] == towhere)
                        {
                            lift.Add(fillMarketMapThingPointData[i]);
                            break;
                        }
                    }
                }
            }
            for (int j = 0; j < lift.Count; j++)
            {
                Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(lift[j].mapY), int.Parse(lift[j].mapX), -1f));
                float disnow = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                if (j == 0)
                {
                    aim = lift[j];
                    minDistan = disnow;
                }
                else
                {
                    if (disnow < minDistan)
                    {
                        aim = lift[j];
                        minDistan = disnow;
                    }
                }
            }
            if (aim != null)
            {
                goStartGuide.SetActive(false);
                goBtnApperceive.SetActive(true);
                SetGuide(true, aim.thingName);
                StarPoint pa = new StarPoint();
                pa.x = int.Parse(aim.mapY);
                pa.y = int.Parse(aim.mapX);
                aimPoint = pa;
                FindWay(pa);
            }
        }


        /// <summary>
        /// Expands an area row into its points. When no area matches the name, InitList(null)
        /// clears the list and adds nothing.
        /// </summary>
        public void OnClickAreaItemOpen(GameObject go)
        {
            AreaListPlaces areaListPlace = null;
            for (int i = 0; i < areaListPlaces.Count; i++)
            {
                if (("AREA" + areaListPlaces[i].areaId) == go.name)
                {
                    areaListPlace = areaListPlaces[i];
                    break;
                }
            }
            InitList(areaListPlace);
        }

        public void OnClickAreaItemClose(GameObject go)
        {
            InitList();
        }

        private void ArriveAimPlace()
        {
            SetGuide(false, string.Empty);

            goBtnApperceive.SetActive(false);
            goStartGuide.SetActive(true);
        }

        /// <summary>
        /// Writes the name into both the tip title and the length label; FindWay later replaces the
        /// length label with the distance.
        /// </summary>
        private void SetGuide(bool open, string name)
        {
            if (open)
            {
                goGuideingTip.transform.GetChild(1).GetComponent<Text>().text = name;
                goGuideingTipLenth.text = name;
            }
            else
            {
                goGuideingTip.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                goGuideingTipLenth.text = string.Empty;
            }
            goGuideingTip.SetActive(open);
        }

        #region 初始化list列表

        /// <summary>
        /// Browse view for the current map: one collapsed row per navigable area (child 3 shown,
        /// child 4 hidden), named "AREA"+id so the click handlers can find it again. It also adds a
        /// category tab for each landmark type used by an area.
        /// </summary>
        public void InitList()
        {
            Dictionary<string, mapInfoData> malls = GameEntry.GameData.marketMapInfos;
            CommonTools.DestoryChild(goListParent);
            CommonTools.DestoryChild(menuParent);
            int index = 0;

            if (!titleList.Contains("全部"))
            {
                titleList.Add("全部");
            }

            for (int i = 0; i < areaListPlaces.Count; i++)
            {
                GameObject go = Instantiate(gridAreaTemp);
                go.transform.SetParent(goListParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                go.name = "AREA" + areaListPlaces[i].areaId;
                go.transform.GetChild(2).GetComponent<Text>().text = areaListPlaces[i].areaName;
                go.transform.GetChild(3).gameObject.SetActive(true);
                go.transform.GetChild(4).gameObject.SetActive(false);
                index++;

                for (int j = 0; j < GameEntry.GameData.landmarkTypeDatas.Count; j++)
                {
                    int tempType = 0;
                    // Area types that are not integers are skipped and add no tab.
                    if (int.TryParse(areaListPlaces[i].areaType, out tempType))
                    {
                        if (GameEntry.GameData.landmarkTypeDatas[j].Id == tempType)
                        {
                            if (!titleList.Contains(GameEntry.GameData.landmarkTypeDatas[j].typeName))
                            {
                                titleList.Add(GameEntry.GameData.landmarkTypeDatas[j].typeName);
                            }
                        }
                    }
                }
            }

            #region menu
            for (int i = 0; i < titleList.Count; i++)
            {
                GameObject go = Instantiate(menuItem);
                go.transform.SetParent(menuParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                go.name = titleList[i];
                go.transform.GetChild(0).GetComponent<Text>().text = titleList[i];
                go.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = titleList[i];
                // All tabs share one ToggleGroup, so only one can be on, and each change calls
                // changeVulue to filter the rows.
                go.GetComponent<Toggle>().group = menuParent.GetComponent<ToggleGroup>();
                go.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool a) { changeVulue(); });
                if (titleList[i] == "全部")
                {
                    go.GetComponent<Toggle>().isOn = true;
                }
            }
            #endregion
            SetMarketpDetailGridWeight(index, goListParent);
        }

        /// <summary>
        /// Expanded view of one area: its header with child 3 hidden and child 4 shown, then a row
        /// per show point and navigable thing. Each row shows its horizontal distance from the
        /// camera in metres to one decimal, where the map point's world position comes from
        /// ChangeSignPointToVector3 and the distance is scaled by maprated.
        /// </summary>
        public void InitList(AreaListPlaces areaListPlaces)
        {
            CommonTools.DestoryChild(goListParent);
            if (areaListPlaces != null)
            {
                int index = 0;

                GameObject go = Instantiate(gridAreaTemp);
                go.transform.SetParent(goListParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                go.name = "AREA" + areaListPlaces.areaId;
                go.transform.GetChild(2).GetComponent<Text>().text = areaListPlaces.areaName;
                go.transform.GetChild(3).gameObject.SetActive(false);
                go.transform.GetChild(4).gameObject.SetActive(true);
                index++;

                foreach (AreaShowPointList iitem in areaListPlaces.ShowPointDatas)
                {
                    GameObject gopoint = Instantiate(gridTemp);
                    gopoint.transform.SetParent(goListParent.transform);
                    gopoint.transform.localScale = Vector3.one;
                    gopoint.SetActive(true);
                    gopoint.name = iitem.pointName;
                    gopoint.transform.GetChild(2).GetComponent<Text>().text = iitem.pointName;
                    Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(iitem.mapY), int.Parse(iitem.mapX), -1f));
                    float dis = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                    gopoint.transform.GetChild(3).GetComponent<Text>().text = Math.Round(dis, 1).ToString() + "m";
                    index++;
                }

                foreach (ThingInfoList iitem in areaListPlaces.ThingInfos)
                {
                    GameObject gopoint = Instantiate(gridTemp);
                    gopoint.transform.SetParent(goListParent.transform);
                    gopoint.transform.localScale = Vector3.one;
                    gopoint.SetActive(true);
                    gopoint.name = iitem.thingName;
                    gopoint.transform.GetChild(2).GetComponent<Text>().text = iitem.thingName;
                    Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(iitem.mapY), int.Parse(iitem.mapX), -1f));
                    float dis = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                    gopoint.transform.GetChild(3).GetComponent<Text>().text = Math.Round(dis, 1).ToString() + "m";
                    index++;
                }

                SetMarketpDetailGridWeight(index, goListParent);
            }
        }

        /// <summary>
        /// Hides every row and shows only those matching the active tab. 全部 shows all rows; any
        /// other tab shows only AREA rows whose areaType string equals that landmark type's id, so
        /// point rows stay hidden under a type tab.
        /// </summary>
        public void changeVulue()//改变按钮值
        {
            for (int i = 0; i < goListParent.transform.childCount; i++)
            {
                goListParent.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < menuParent.transform.childCount; i++)
            {
                if (menuParent.transform.GetChild(i).GetComponent<Toggle>().isOn)
                {
                    if (menuParent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text == "全部")
                    {
                        for (int j = 0; j < goListParent.transform.childCount; j++)
                        {
                            goListParent.transform.GetChild(j).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < GameEntry.GameData.landmarkTypeDatas.Count; j++)
                        {
                            if (GameEntry.GameData.landmarkTypeDatas[j].typeName == menuParent.transform.GetChild(i).GetChild(0).GetComponent<Text>().text)
                            {
                                for (int k = 0; k < goListParent.transform.childCount; k++)
                                {
                                    for (int l = 0; l < areaListPlaces.Count; l++)
                                    {
                                        if (goListParent.transform.GetChild(k).name == "AREA" + areaListPlaces[l].areaId)
                                        {
                                            if (areaListPlaces[l].areaType == GameEntry.GameData.landmarkTypeDatas[j].Id.ToString())
                                            {
                                                goListParent.transform.GetChild(k).gameObject.SetActive(true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 根据名称模糊搜索
        /// <summary>
        /// Case-insensitive substring search over every map: areas first, then show points, then
        /// things. Each row name ends with "_"+floor so OnClickPointItem can tell the floor. With
        /// no hit, a single placeholder row named "0" shows the no-result text.
        /// </summary>
        public void InitList(string likename)
        {
            Dictionary<string, mapInfoData> malls = GameEntry.GameData.marketMapInfos;
            CommonTools.DestoryChild(goListParent);
            int index = 0;

            for (int i = 0; i < allAreaListPlaces.Count; i++)
            {
                if (allAreaListPlaces[i].areaListPlaces.areaName.IndexOf(likename, StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    continue;
                }
                GameObject go = Instantiate(gridAreaTemp);
                go.transform.SetParent(goListParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

                go.name = "AREA" + allAreaListPlaces[i].areaListPlaces.areaId + "_" + allAreaListPlaces[i].floor;
                go.transform.GetChild(2).GetComponent<Text>().text = allAreaListPlaces[i].areaListPlaces.areaName;
                go.transform.GetChild(3).gameObject.SetActive(true);
                go.transform.GetChild(4).gameObject.SetActive(false);
                index++;
            }

            foreach (AreaShowPointListFloor item in allFillMarketMapData)
            {
                if (item.areaShowPointList.pointName.IndexOf(likename, StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    continue;
                }
                GameObject go = Instantiate(gridTemp);
                go.transform.SetParent(goListParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                go.name = item.areaShowPointList.pointName + "_" + item.floor;
                go.transform.GetChild(2).GetComponent<Text>().text = item.areaShowPointList.pointName;
                Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(item.areaShowPointList.mapY), int.Parse(item.areaShowPointList.mapX), -1f));
                float dis = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                go.transform.GetChild(3).GetComponent<Text>().text = Math.Round(dis, 1).ToString() + "m";
                index++;
            }

            foreach (ThingInfoListFloor item in allFillMarketMapThingPointData)
            {
                if (item.thingInfoList.thingName.IndexOf(likename, StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    continue;
                }
                GameObject go = Instantiate(gridTemp);
                go.transform.SetParent(goListParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                go.name = item.thingInfoList.thingName + "_" + item.floor;
                go.transform.GetChild(2).GetComponent<Text>().text = item.thingInfoList.thingName;
                Vector3 vt = GameEntry.AugmentedRealityComponent.ChangeSignPointToVector3(new Vector3(int.Parse(item.thingInfoList.mapY), int.Parse(item.thingInfoList.mapX), -1f));
                float dis = Vector3.Distance(new Vector3(vt.x, 0, vt.z), new Vector3(GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.x, 0, GameEntry.AugmentedRealityComponent.GetMainCamera().transform.position.z)) * maprated;
                go.transform.GetChild(3).GetComponent<Text>().text = Math.Round(dis, 1).ToString() + "m";
                index++;
            }

            if (index == 0)
            {
                GameObject go = Instantiate(gridTemp);
                go.transform.SetParent(goListParent.transform);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                go.name = "0";
                go.transform.GetChild(2).GetComponent<Text>().text = GameEntry.Localization.GetString("GuideForm.PlaceNoResult");
                go.transform.GetChild(3).GetComponent<Text>().text = string.Empty;
                index++;
            }
            SetMarketpDetailGridWeight(index, goListParent);
        }
        #endregion

        /// <summary>
        /// Sizes the list to 60 per row plus 5 between rows, with at least 720. Five rows give 320,
        /// raised to 720; fifteen give 900 + 70 = 970. A count of 0 gives -5, which also becomes
        /// 720.
        /// </summary>
        private void SetMarketpDetailGridWeight(int count, GameObject gogridparent)
        {
            int heightTotle = count * 60 + (count - 1) * 5;
            if (heightTotle < 720)
            {
                heightTotle = 720;
            }
            gogridparent.GetComponent<RectTransform>().sizeDelta = new Vector2(1050, heightTotle);
        }

        /// <summary>
        /// Whitespace-only input counts as empty and returns to the browse list; anything else runs
        /// the fuzzy search.
        /// </summary>
        public void OnTextValueChange()
        {
            string keys = inputField.text.Trim();

            if (keys == string.Empty)
            {
                InitList();
            }
            else
            {
                InitList(keys);
            }
        }

        #endregion

        #region 获得商场信息
        /// <summary>
        /// Builds both sets of search lists for the recognised map, starts the AR world with the
        /// current scale and anchor, and lines up the sign parent with the map cube's rotation.
        /// </summary>
        private void GetPointMessageByMid(int mid)
        {
            InitDropDown(mid.ToString());
            InitAllDropSerachData();

            GameEntry.AugmentedRealityComponent.StartAugmentedRealityWorld(maprated, arAnchorImagePosition);
            GameEntityCompment.Instances.tempSignParent.transform.rotation = goMapCube.transform.rotation;
        }
        #endregion

        #region 地图条小箭头

        /// <summary>
        /// Turns the minimap compass arrow each frame, adding the map's remark3 offset, which
        /// int.Parse reads every call and which throws if it is not an integer. On iOS it uses the
        /// true heading. On Android it uses the converted gyro yaw when |attitude.x| + |attitude.y|
        /// exceeds 0.3, and attitude.z × 180 otherwise.
        /// </summary>
        void UpdateArrow()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Mathf.Abs(Input.gyro.attitude.x) + Mathf.Abs(Input.gyro.attitude.y) > 0.3f)
                {
                    // Vector3.Dot(Vector3.up, euler) is just the euler y component, so the arrow
                    // turns by minus the device yaw.
                    Vector3 defaultDir = CameraRotation().eulerAngles;
                    goCompassArrow.transform.localRotation = Quaternion.Euler(
                       new Vector3(0, 0, -Vector3.Dot(Vector3.up, defaultDir) + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
                }
                else
                {
                    goCompassArrow.transform.localRotation = Quaternion.Euler(
                       new Vector3(0, 0, (Input.gyro.attitude.z * 180) + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                goCompassArrow.transform.localRotation = Quaternion.Euler(
                    new Vector3(0, 0, -Input.compass.trueHeading + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
            }
        }

        /// <summary>
        /// Android only: enables the gyroscope at a 60 Hz update rate and keeps the screen awake.
        /// </summary>
        public void StartInitGyro()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Input.gyro.enabled = true;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                Input.gyro.updateInterval = 1f / 60f;
            }
        }

        // 当挂起应用的时候，重新刷新下陀螺仪的状态

        void OnApplicationFocus(bool focus)
        {
            // On regaining focus the gyroscope and the no-sleep setting are restored on every
            // platform, and the compass only on iOS.
            if (focus)
            {
                Input.gyro.enabled = true;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                Input.gyro.updateInterval = 1f / 60f;
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Input.compass.enabled = true;
                }
            }
        }

        /// <summary>
        /// 将陀螺仪的右手坐标转换为左手坐标(require(Unity 5.4.3.p3 or higher))
        /// </summary>
        private Quaternion CameraRotation()
        {
            // The conversion negates attitude x and y and keeps z and w, turning the right-handed
            // gyro quaternion into Unity's left-handed frame. The 90° turn about X then maps the
            // device's face-up reference onto a camera looking forward.
            Quaternion rotation = Input.gyro.attitude;
            rotation = Quaternion.Euler(90, 0, 0) * (new Quaternion(-rotation.x, -rotation.y, rotation.z, rotation.w));
            return rotation;
        }
        #endregion
    }
}
