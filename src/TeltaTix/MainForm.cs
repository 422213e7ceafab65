/*
 * Drives the app's main screen. It locates the user's city, fetches that city's markets from the
 * server and lays them out as cards sorted by distance. Picking a card opens a detail panel with
 * the market's sub-markets, scan-guide images and purchasable packages. Entering a market runs a
 * chain of server requests: first the child markets, then each map's info one at a time, ending
 * with an AR data download whose load event opens the next form. Server replies, location events
 * and bundle events all arrive in callbacks that share state through GameEntry.GameData and this
 * form's fields, so most callbacks expect aCurrentMarketMap to be set first. Whether
 * goAppStoreCheck is active in the hierarchy switches several paths to a fixed city name and to
 * the market whose id is 15.
 */
using GameFramework.Event;
using LitJson;
using System.Collections.Generic;
using UGFExtensions.Download;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
namespace TeltaTix
{
    public class MainForm : UGuiForm
    {
        /// <summary>
        /// Lets OnResume skip its page reset the first time it runs, so only later resumes restore
        /// the main tab.
        /// </summary>
        private bool isFirstLoad = true;
        public Text txtDefauleCity;

        public Dropdown cityDropDown;

        /// <summary>
        /// True while a detail-panel child request is outstanding. OnClickMarketDetailItemButton
        /// ignores clicks until GetMarketDetailChildSuccess or GetMarketChildFailure clears it.
        /// </summary>
        private bool isGetMarketChild;

        /// <summary>
        /// Queue of child market ids still waiting for a map-info request during EnterMarket.
        /// GetMarketMapsSuccess removes the head each time it sends the next request, and an empty
        /// queue means the chain is done.
        /// </summary>
        List<string> childIds = new List<string>();

        /// <summary>
        /// Scan-guide rows. GetMarketDetailChildSuccess shows only those whose Type matches the
        /// current market's typeId.
        /// </summary>
        GameFramework.DataTable.IDataTable<DRMarketGuideScanImage> dtMarketGuideScanImage;

        /// <summary>
        /// Latest city market list from GetMarketsSuccess. SetShop, RankMarketsByLBS (which
        /// reorders data.pp in place), the tab handler and card clicks all read it, so they assume
        /// a reply has already arrived.
        /// </summary>
        m2c_GetMarket marketInfos;
        public Text placeText;
        public GameObject goMarketDetailsPanelClose;


        public GameObject goMarketDetailsPanel;

        public Text txtMarketDetailTitle;

        public Text txtMarketDetailOpenTime;

        public Text txtMarketDetailInfo;


        public GameObject goAssetBundelDown;

        public GameObject goAssetBundelDownLoading;


        public GameObject goMarketDetailsItem;

        public GameObject goMarketDetailsGridParent;

        public GameObject goMarketPackageGridParent;

        public GameObject goTempMarketPackageList;


        public GameObject goMarketVufImageItem;
        public GameObject goMarketVufImageGridParent;

        public GameObject goDtMarketItems;

        public Toggle toggleMainPage;

        public Toggle toggleMyPayPage;


        public GameObject goLoadingForm;
        public GameObject goHereNoMarket;
        public GameObject loadingPanel;
        public GameObject goAppStoreCheck;

        public GameObject guidePackagePanel;

        public GameObject goMarketDetailToggle1;
        public GameObject goMarketDetailToggle2;
        public GameObject goMarketDetailToggle3;

        private float scorllBarValueChaneDealyTime;

        private bool scorllBarAnchor = false;

        private bool doBarSlider = false;

        private float barNextValue = 0f;

        private float frontValue = 0f;
        public GameObject goShopItem;
        public GameObject goShopGridParent1;
        public GameObject goMarketpGridParent;
        public Scrollbar marketScrollbar;
        /// <summary>
        /// Set while a city market request is in flight. GetRoundMarketByLBS ignores calls until
        /// either callback clears it, so a city change arriving during a pending request sends
        /// nothing.
        /// </summary>
        private bool isGetMarkets;

        /// <summary>
        /// Number of card rows, written by SetMarketpGridWeight.
        /// </summary>
        private int marketPage;

        public GameObject pageItem;
        public GameObject pageItemParent;
        public GameObject dibiaoItem;
        public GameObject dibiaoToggleParent;
        public GameObject dibiaoToggleItem;
        public int dibiaoNum = 0;
        public GameObject PropsPanel;
        /// <summary>
        /// Becomes true once a city-name match, a location event or a chosen saved place supplies
        /// coordinates. Until then RankMarketsByLBS does not sort and the default SetShop branch
        /// builds no cards.
        /// </summary>
        bool isLocationSuccess = false;
        Vector2 downVec, upVec;

        /// <summary>
        /// Distance limit for cards in the default SetShop branch, in the unit
        /// CommonTools.GetEarthDistance returns. SetShop resets it to 5000 on each call.
        /// </summary>
        int showMaxLenth = 5000;
        public GameObject top;
        public GameObject marketBG;
        public GameObject MyBg;

        public GameObject buttom;

        public GameObject updateMessagePanel;
        #region 商城购买请求
        /// <summary>
        /// 用于return返回先购买还是直接先扫描AR
        /// </summary>
        AMarkerInfo l_markerInfo;
        /// <summary>
        /// Together with l_markerInfo, holds the market and package chosen in
        /// OnClickMarketDetailItemButton until the buy dialog calls DoEnterBuy or DoEnterMarker.
        /// </summary>
        navigationPackageList l_npackagg;

        #endregion
        /// <summary>
        /// Loads the scan-guide table and seeds GameData with nonzero starting coordinates, so
        /// distance math has a base. It then starts location and the city-list request.
        /// CityLocation runs before GetAllCity, so on a run with no cached city list it cannot
        /// match a city name and requests markets for the default id "1".
        /// </summary>
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
            dtMarketGuideScanImage = GameEntry.DataTable.GetDataTable<DRMarketGuideScanImage>();

            GameEntry.GameData.lon = 118;
            GameEntry.GameData.lat = 32;

            CityLocation();
            GetAllCity();

            PropsPanel.AddClick(ClickClosePropsPanel);
            goMarketDetailsPanelClose.AddClick(OnClickCloseMarketDetailBtn);
        }

        /// <summary>
        /// Each of the five event subscriptions made here has a matching Unsubscribe in OnClose,
        /// and a new one needs the same pair so a closed form stops receiving events. The panels
        /// are also reset to the main-page layout, with the loading overlay showing until SetShop
        /// hides it.
        /// </summary>
        protected internal override void OnOpen(object userData)
        {

            base.OnOpen(userData);

            GameEntry.Event.Subscribe(LocationSuccessEventArgs.EventId, locationSuccess);
            GameEntry.Event.Subscribe(ChooseCommonEventArgs.EventId, chooseCommon);

            txtDefauleCity.text = "南京市";

            PropsPanel.SetActive(false);
            loadingPanel.SetActive(true);

            top.SetActive(true);
            marketBG.SetActive(true);

            MyBg.SetActive(false);
            guidePackagePanel.SetActive(false);

            updateMessagePanel.SetActive(false);

            GameEntry.Event.Subscribe(VuforiaDataLoadEventArgs.EventId, OnVuforiaDataLoadEvent);

            GameEntry.Event.Subscribe(MarketAssetBundleStatueEventArgs.EventId, OnMarketAssetBundleStatueEvent);

            GameEntry.Event.Subscribe(MarketAssetBundleDownLoadEventArgs.EventId, OnMarketAssetBundleDownLoadEvent);
        }
        /// <summary>
        /// Runs every frame. OnClickEscape polls the Escape key here, so the detail panel can be
        /// closed from the keyboard or the Android back key.
        /// </summary>
        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            CheckScrollbarValue(elapseSeconds, realElapseSeconds);
            OnClickEscape();
        }

        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
            GameEntry.Event.Unsubscribe(VuforiaDataLoadEventArgs.EventId, OnVuforiaDataLoadEvent);
            GameEntry.Event.Unsubscribe(LocationSuccessEventArgs.EventId, locationSuccess);
            GameEntry.Event.Unsubscribe(ChooseCommonEventArgs.EventId, chooseCommon);

            GameEntry.Event.Unsubscribe(MarketAssetBundleStatueEventArgs.EventId, OnMarketAssetBundleStatueEvent);

            GameEntry.Event.Unsubscribe(MarketAssetBundleDownLoadEventArgs.EventId, OnMarketAssetBundleDownLoadEvent);
        }
        /// <summary>
        /// The first resume after opening is skipped. On later ones the main tab is switched back
        /// on unless the pay tab is active, and the loading overlay left by EnterMarket is hidden.
        /// </summary>
        protected internal override void OnResume()
        {
            base.OnResume();

            if (isFirstLoad)
            {
                isFirstLoad = false;
            }
            else
            {

                if (!toggleMyPayPage.isOn)
                {
                    toggleMainPage.isOn = true;
                }

                goLoadingForm.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the market card grid from marketInfos: it sorts by distance, destroys old
        /// cards, then fills goMarketpGridParent. Each card is named with its market id so
        /// OnClickMarketItemButton can find it. In app-store mode only the market with id 15 gets
        /// cards. Otherwise it shows markets with showInPanel "1" within showMaxLenth, and only
        /// once a location is known. The no-market notice shows when zero cards were built.
        /// </summary>
        private void SetShop()
        {
            Debug.Log("SetShop RankMarketsByLBS");
            // Runs first because the distance filter below reads the distanceforhere values it
            // computes.
            RankMarketsByLBS();

            CommonTools.DestoryChild(goMarketpGridParent);
            int odds = 0;
            int newShop = 0;
            if (goAppStoreCheck.activeInHierarchy) {
                // The inner loop advances i itself, so each entry is visited once and a card is
                // built for each entry whose id is 15. i2 counts the cards built in the current
                // pass, up to 10.
                for (int i = 0; i < marketInfos.data.pp.Count; i++)
                {
                    for (int i2 = 0; i2 < 10;)
                    {
                        if (marketInfos.data.pp[i].id == 15)
                        {
                            GameObject goShopitem = GameObject.Instantiate(goShopItem);
                            goShopitem.transform.SetParent(goMarketpGridParent.transform);
                            goShopitem.transform.GetChild(1).GetComponent<Text>().text = marketInfos.data.pp[i].mapName;
                            GameEntry.ImageDownLoadHelper.DownLoadImage(marketInfos.data.pp[i].logeSprite, goShopitem.transform.GetChild(0).GetChild(1).GetComponent<Image>());
                            ResourceUtility.LoadUISprite("Main/marketicon/micon" + marketInfos.data.pp[i].typeId + ".png", goShopitem.transform.GetChild(0).GetChild(2).GetComponent<Image>());
                            goShopitem.transform.localScale = Vector3.one;
                            goShopitem.SetActive(true);
                            goShopitem.name = marketInfos.data.pp[i].id.ToString();
                            i2++;
                            newShop++;
                        }

                        if (i2 < 10)
                        {
                            i++;
                            if (marketInfos.data.pp.Count <= i)
                            {
                                break;
                            }
                        }
                    }
                }

                SetMarketpGridWeight(newShop, goMarketpGridParent);
                // Unity's Scrollbar skips its visual update and callback when the assigned value
                // equals the current one. Stepping through 0.001 first makes the assignment of 0
                // register, which scrolls the list back to its start.
                marketScrollbar.value = 0.001f;
                marketScrollbar.value = 0;
                if (newShop == 0)
                {
                    goHereNoMarket.SetActive(true);
                    loadingPanel.SetActive(false);
                }
                else
                {
                    goHereNoMarket.SetActive(false);
                    loadingPanel.SetActive(false);
                }
            }
            else {

                showMaxLenth = 5000;

                // Without a known location no cards are built, and because the status block below
                // is guarded the same way, loadingPanel stays visible.
                if (isLocationSuccess) {
                    for (int i = 0; i < marketInfos.data.pp.Count; i++)
                    {
                        // Example: with showMaxLenth 5000, a showInPanel "1" market at distance
                        // 4200 gets a card and one at 5200 does not.
                        if (marketInfos.data.pp[i].showInPanel == "1" && marketInfos.data.pp[i].distanceforhere <= showMaxLenth)
                        {
                            GameObject goShopitem = GameObject.Instantiate(goShopItem);
                            goShopitem.transform.SetParent(goMarketpGridParent.transform);
                            goShopitem.transform.GetChild(1).GetComponent<Text>().text = marketInfos.data.pp[i].mapName;
                            GameEntry.ImageDownLoadHelper.DownLoadImage(marketInfos.data.pp[i].logeSprite, goShopitem.transform.GetChild(0).GetChild(1).GetComponent<Image>());
                            ResourceUtility.LoadUISprite("Main/marketicon/micon" + marketInfos.data.pp[i].typeId + ".png", goShopitem.transform.GetChild(0).GetChild(2).GetComponent<Image>());
                            goShopitem.transform.localScale = Vector3.one;
                            goShopitem.SetActive(true);
                            goShopitem.name = marketInfos.data.pp[i].id.ToString();
                            newShop++;
                        }
                    }
                    SetMarketpGridWeight(newShop, goMarketpGridParent);
                }
                

                if (isLocationSuccess) {
                    if (newShop == 0)
                    {
                        goHereNoMarket.SetActive(true);
                        loadingPanel.SetActive(false);
                    }
                    else
                    {
                        goHereNoMarket.SetActive(false);
                        loadingPanel.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Lays cards out two per row. Rows = (count + 1) / 2 using integer division, height = rows
        /// * 526, and width is fixed at 1052. Example: 5 cards give 3 rows and a height of 1578,
        /// while 0 cards give a height of 0. The row count is also stored in marketPage.
        /// </summary>
        private void SetMarketpGridWeight(int count, GameObject gogridparent)
        {
            int change_count = (count + 1) / 2;

            int height = change_count * 526 + (change_count - 1) * 0;

            gogridparent.GetComponent<RectTransform>().sizeDelta = new Vector2(1052, height);

            marketPage = change_count;
        }

        /// <summary>
        /// Card click handler. The card's name is the market id set in SetShop, and an id no longer
        /// in marketInfos is ignored.
        /// </summary>
        public void OnClickMarketItemButton(GameObject go)
        {
            string id = go.name;

            AMarkerInfo markInfo = null;
            for (int i = 0; i < marketInfos.data.pp.Count; i++)
            {
                if (marketInfos.data.pp[i].id.ToString() == id)
                {
                    markInfo = marketInfos.data.pp[i];
                    break;
                }
            }

            if (markInfo == null)
            {
                return;
            }

            ShowMarketDetail(markInfo);
        }

        /// <summary>
        /// Starts entering a market. It shows the loading overlay, which failures or OnResume hide
        /// again, records the market as current and clears the AR component's location fields. It
        /// then requests the market's children, and the flow continues through
        /// GetMarketChildSuccess, the GetMarketMapInfo chain and DoEnterVuforiaScane.
        /// </summary>
        public void EnterMarket(AMarkerInfo markerInfo)
        {
            goLoadingForm.SetActive(true);
            GameEntry.GameData.aCurrentMarketMap = markerInfo;
            GameEntry.GameData.entranceID = markerInfo.id;
            GameEntry.AugmentedRealityComponent.currentLocName = string.Empty;
            GameEntry.AugmentedRealityComponent.currentMid = string.Empty;
            GameEntry.AugmentedRealityComponent.currentHeadsign = string.Empty;

            GetMarketChildsByMID(markerInfo.id.ToString());
        }

        /// <summary>
        /// Last step of the EnterMarket chain. It initialises the gyro camera controller, then
        /// starts the AR data download named by the current market's vuforiaDataName.
        /// OnVuforiaDataLoadEvent, subscribed in OnOpen, is the handler that reacts to the
        /// data-load event.
        /// </summary>
        private void DoEnterVuforiaScane()
        {
            CameraControllerByGyro.Instances.InitSelf();
            VuforiaDataDownLoadHelper.Instances.DownLoadVuforiaData(GameEntry.GameData.aCurrentMarketMap.vuforiaDataName);
        }

        private static void ft(object userData)
        {

        }


        public void OnValueChane()
        {
        }

        public void CheckScrollbarValue(float elapseSeconds, float realElapseSeconds)
        {
        }

        /// <summary>
        /// Picks the next form by platform: MapPlayForm when GameConfig.plantform is
        /// PlantForm.android, GuideForm otherwise.
        /// </summary>
        private void OnVuforiaDataLoadEvent(object sender, GameEventArgs e)
        {
            if (GameConfig.plantform == PlantForm.android)
            {
                UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MapPlayForm);
            }
            else
            {
                UIExtension.OpenUIForm(GameEntry.UI, UIFormId.GuideForm);
            }
        }

        private void SetGridWeight(int gridWeight, int gridHeight, GameObject gogridparent)
        {
            gogridparent.GetComponent<RectTransform>().sizeDelta = new Vector2(gridWeight, gridHeight);

        }

        #region 拉取市场消息数据等
        /// <summary>
        /// Requests the city list only when GameData holds none. CityLocation and CityReLocation
        /// need that list to turn a city name into an id, and caching it means later opens skip the
        /// request.
        /// </summary>
        public void GetAllCity()
        {
            if (GameEntry.GameData.cityInfos == null)
            {
                // 向服务器请求所有城市信息
                m2s_get_CityInfo msg = new m2s_get_CityInfo();
                M2SInfo m2sInfo = new M2SInfo(msg, GetCitySuccess, GetCityFailure);
                GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
            }
        }
        /// <summary>
        /// Asks the server for one city's markets. It sends fixed paging values (currentPage "1",
        /// pageNumber "100"), the city id, and frontLevelId "0", the same key that
        /// GetMarketChildsByMID fills with a parent id.
        /// </summary>
        public void GetRoundMarketByLBS(string cityID)
        {
            Debug.Log("GetRoundMarketByLBS:begin" + cityID);
            if (!isGetMarkets)
            {
                Debug.Log("GetRoundMarketByLBS:start" + cityID);
                m2s_get_GetMarketByCity msg = new m2s_get_GetMarketByCity();
                msg.postValues = new List<postValue>();
                msg.postValues.Add(new postValue("currentPage", "1"));
                msg.postValues.Add(new postValue("pageNumber", "100"));
                msg.postValues.Add(new postValue("ownedCityId", cityID));
                msg.postValues.Add(new postValue("frontLevelId", "0"));
                M2SInfo m2sInfo = new M2SInfo(msg, GetMarketsSuccess, GetMarketsFailure);
                GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
                // Set only after sending, and cleared by both GetMarketsSuccess and
                // GetMarketsFailure.
                isGetMarkets = true;
            }
        }

        /// <summary>
        /// Caches the city list in GameData. Only later location events see it, not the
        /// CityLocation call already made in OnInit.
        /// </summary>
        public void GetCitySuccess(object obj)
        {
            m2c_CityInfo _data = (m2c_CityInfo)obj;
            GameEntry.GameData.cityInfos = _data.infos;
        }

        public void GetCityFailure(object obj)
        {

        }

        /// <summary>
        /// Stores the reply and shares the same list through GameData.cityMarketMaps, so the
        /// in-place sort also shows there. It takes cityId from the first market, leaving it
        /// unchanged on an empty list, makes sure package lists are loaded, then redraws the cards.
        /// CityReLocation compares against this cityId to choose between redrawing and a new
        /// request.
        /// </summary>
        public void GetMarketsSuccess(object obj)
        {
            isGetMarkets = false;
            marketInfos = (m2c_GetMarket)obj;
            GameEntry.GameData.cityMarketMaps = marketInfos.data.pp;

            if (marketInfos.data.pp != null && marketInfos.data.pp.Count > 0)
            {
                GameEntry.GameData.cityId = marketInfos.data.pp[0].ownedCityId;
            }

            GetNavigationPackageCheck();

            SetShop();
        }

        /// <summary>
        /// Clearing the flag lets a later location event send a new request. Nothing is retried
        /// here.
        /// </summary>
        public void GetMarketsFailure(object obj)
        {
            isGetMarkets = false;
        }

        /// <summary>
        /// Requests the children of the market whose id is passed as frontLevelId. The reply
        /// continues the EnterMarket chain in GetMarketChildSuccess.
        /// </summary>
        public void GetMarketChildsByMID(string strId)
        {
            m2s_get_GetMarketChild msg = new m2s_get_GetMarketChild();
            msg.postValues = new List<postValue>();
            msg.postValues.Add(new postValue("frontLevelId", strId));
            M2SInfo m2sInfo = new M2SInfo(msg, GetMarketChildSuccess, GetMarketChildFailure);
            GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
        }

        /// <summary>
        /// Stores the child list as GameData.currentMarketMaps and appends the parent to that same
        /// list, which ends up as the children followed by the parent. childIds gets only the child
        /// ids, and marketMapInfos is cleared before the parent's map info is requested first.
        /// Example: children 7 and 9 lead to requests for the parent, then 7, then 9, then the AR
        /// download.
        /// </summary>
        public void GetMarketChildSuccess(object obj)
        {
            m2c_GetMarketChild mc = (m2c_GetMarketChild)obj;
            GameEntry.GameData.currentMarketMaps = mc.childData;

            childIds.Clear();
            for (int i = 0; i < mc.childData.Count; i++)
            {
                childIds.Add(mc.childData[i].id.ToString());
            }

            GameEntry.GameData.currentMarketMaps.Add(GameEntry.GameData.aCurrentMarketMap);

            GameEntry.GameData.marketMapInfos.Clear();
            GetMarketMapInfo(GameEntry.GameData.aCurrentMarketMap.id.ToString());
        }

        /// <summary>
        /// Failure callback shared by both child requests (EnterMarket and the detail panel). It
        /// clears the click block and hides the loading overlay, which ends the chain.
        /// </summary>
        public void GetMarketChildFailure(object obj)
        {
            isGetMarketChild = false;
            goLoadingForm.SetActive(false);
        }


        /// <summary>
        /// Sends one map-info request; the reply lands in GetMarketMapsSuccess, which sends the
        /// next one.
        /// </summary>
        public void GetMarketMapInfo(string strId)
        {
            m2s_get_GetLandMarketMapInfo msg = new m2s_get_GetLandMarketMapInfo();
            msg.postValues = new List<postValue>();
            msg.postValues.Add(new postValue("id", strId));
            M2SInfo m2sInfo = new M2SInfo(msg, GetMarketMapsSuccess, GetMarketMapsFailure);
            GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
        }

        /// <summary>
        /// Handles one reply in the sequential map-info chain. It starts icon downloads for areas
        /// that have an icon and records the parent's info as currentMarketMapInfo when the ids
        /// match. It then files the info in marketMapInfos by id. Finally it requests the next
        /// queued child or, once the queue is empty, moves on to the AR data download.
        /// </summary>
        public void GetMarketMapsSuccess(object obj)
        {
            m2c_GetMapInfo mapInfoData = (m2c_GetMapInfo)obj;

            for (int i = 0; i < mapInfoData.mapInfoData.areaInfoList.Count; i++)
            {
                if (mapInfoData.mapInfoData.areaInfoList[i].icon != string.Empty)
                {
                    GameEntry.ImageDownLoadHelper.DownLoadImage(mapInfoData.mapInfoData.areaInfoList[i].icon);
                }
            }

            // mapInfoData.id is a string, so the current market's numeric id is converted before
            // comparing.
            if (mapInfoData.mapInfoData.id == GameEntry.GameData.aCurrentMarketMap.id.ToString())
            {
                GameEntry.GameData.currentMarketMapInfo = mapInfoData.mapInfoData;
            }

            GameEntry.GameData.marketMapInfos.Add(mapInfoData.mapInfoData.id, mapInfoData.mapInfoData);

            if (childIds.Count > 0)
            {
                // The head id is sent and then removed, so children are fetched in the order the
                // server listed them.
                GetMarketMapInfo(childIds[0]);
                childIds.RemoveAt(0);
            }
            else
            {
                DoEnterVuforiaScane();
            }
        }

        /// <summary>
        /// A failure stops the chain. Any ids left in childIds stay there until the next
        /// GetMarketChildSuccess clears them.
        /// </summary>
        public void GetMarketMapsFailure(object obj)
        {
            goLoadingForm.SetActive(false);
        }

        #endregion

        #region  位置信息

        /// <summary>
        /// Opens PlaceForm, passing it the place text currently shown.
        /// </summary>
        public void OnClickReLocationBtn()
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.PlaceForm, placeText.text);
        }

        /// <summary>
        /// Handles a location event. It marks the location as known and sets the place label from
        /// the AOI name or, when that is empty, from the event's address with everything up to and
        /// including the street number cut off. It then updates city and coordinates through
        /// CityReLocation. Example: address "A Road 12 B Tower" with street number "12" gives " B
        /// Tower". If the street number is not found, the whole address is used.
        /// </summary>
        private void locationSuccess(object sender, GameEventArgs e)
        {
            LocationSuccessEventArgs ne = (LocationSuccessEventArgs)e;

            string strSity = AMapLocation.Instance.GetCity();
            Debug.Log("cityname:" + strSity);
            isLocationSuccess = true;
            if (AMapLocation.Instance.GetAoiInfo() == string.Empty)
            {
                string allName = ne._locationInfo;
                string strSundry = AMapLocation.Instance.GetStreetNum();
                int numIndex = allName.IndexOf(strSundry);
                string placeName = numIndex >= 0 ? allName.Substring(numIndex + strSundry.Length) : allName;

                placeText.text = placeName;
            }
            else
            {
                placeText.text = AMapLocation.Instance.GetAoiInfo();
            }

            CityReLocation(strSity, AMapLocation.Instance.GetLongitude(), AMapLocation.Instance.GetLatitude());

            // Captured before SetTextWithEllipsis so the saved entry holds the text as it was
            // before that call.
            string fullPlace = placeText.text;
            TextExtension.SetTextWithEllipsis(placeText, placeText.text);


            // Saves this location under the key "Common_1" as six '|'-separated fields: city,
            // location info, full place text, longitude, latitude and a fixed last field.
            PlayerPrefs.SetString("Common_1", AMapLocation.Instance.GetCity() + "|" + AMapLocation.Instance.GetLocationInfo() + "|" + fullPlace + "|" + AMapLocation.Instance.GetLongitude() + "|" + AMapLocation.Instance.GetLatitude() + "|" + "未知");
        }

        /// <summary>
        /// Handles a chosen saved location. It counts as a known location, its text is shown as-is
        /// with no AOI or street-number trimming, and CityReLocation runs with its city and
        /// coordinates.
        /// </summary>
        private void chooseCommon(object sender, GameEventArgs e)
        {
            ChooseCommonEventArgs ne = (ChooseCommonEventArgs)e;
            isLocationSuccess = true;
            placeText.text = ne._locationInfo;
            CityReLocation(ne._city, ne._longitude, ne._latitude);
            TextExtension.SetTextWithEllipsis(placeText, placeText.text);
        }

        #endregion

        private void createDiBiaoItem()
        {
            int needCreateNum = dibiaoNum % 10;

            for (int i = 0; i < needCreateNum; i++)
            {
                GameObject goItem = GameObject.Instantiate(pageItem);
                goItem.transform.SetParent(pageItemParent.transform);
                goItem.transform.localScale = Vector3.one;
                for (int q = 0; q < dibiaoNum - (i + 1) * 10; q++)
                {
                    GameObject dibiaoItem_1 = GameObject.Instantiate(dibiaoItem);

                    dibiaoItem_1.transform.SetParent(pageItemParent.transform.GetChild(needCreateNum - i));
                    dibiaoItem_1.transform.localScale = Vector3.one;
                }
            }
        }

        public void OnClickMoreBtn()
        {
            PropsPanel.SetActive(true);
        }

        public void ClickClosePropsPanel()
        {
            PropsPanel.SetActive(false);
        }

        /// <summary>
        /// 点击了背包按钮
        /// </summary>
        public void OnClickBagBtn()
        {
            Debug.Log("点击了背包按钮");
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.BagForm);
        }

        /// <summary>
        /// 点击了商店按钮
        /// </summary>
        public void OnClickShopBtn()
        {
            Debug.Log("点击了商店按钮");
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("该功能暂未开放,请稍候"));
        }

        /// <summary>
        /// 点击任务按钮
        /// </summary>
        public void OnClickMissionBtn()
        {
            Debug.Log("点击了任务按钮");
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs("该功能暂未开放,请稍候"));
        }
        /// <summary>
        /// Sets the place label and requests markets for the device's city; in app-store mode the
        /// city name is replaced by a fixed one. The label uses the AOI name, or the cached common
        /// location text with the street-number prefix removed, as in locationSuccess. The city id
        /// defaults to "1". When the cached city list has a name match, that id is used, the
        /// location counts as known, and GameData takes the device coordinates.
        /// </summary>
        public void CityLocation()
        {
            string strid = "1";

            placeText.text = GameEntry.Localization.GetString("MainForm.Loading");

            string strSity = AMapLocation.Instance.GetCity();

            Debug.Log("cityname:" + strSity);

            if (goAppStoreCheck.activeInHierarchy)
            {
                strSity = "南京市";
            }

            if (AMapLocation.Instance.GetAoiInfo() == string.Empty)
            {
                // Text comes from LocationTest's commonLocationInfo here, not from an event.
                string allName = LocationTest._instance.commonLocationInfo;
                string strSundry = AMapLocation.Instance.GetStreetNum();
                int numIndex = allName.IndexOf(strSundry);
                string placeName = numIndex >= 0 ? allName.Substring(numIndex + strSundry.Length) : allName;

                placeText.text = placeName;
            }
            else
            {
                placeText.text = AMapLocation.Instance.GetAoiInfo();
            }

            // strid is still "1" at this point, so this check passes whenever the city list is
            // cached.
            if (strid.Trim() != string.Empty && GameEntry.GameData.cityInfos != null)
            {
                for (int i = 0; i < GameEntry.GameData.cityInfos.Count; i++)
                {
                    if (GameEntry.GameData.cityInfos[i].cityName == strSity)
                    {
                        isLocationSuccess = true;
                        strid = GameEntry.GameData.cityInfos[i].id;
                        GameEntry.GameData.lat = AMapLocation.Instance.GetLatitude();
                        GameEntry.GameData.lon = AMapLocation.Instance.GetLongitude();
                        break;
                    }
                }
            }

            GetRoundMarketByLBS(strid);
        }

        /// <summary>
        /// Moves to a new location's city. An unknown city or a missing city list changes nothing,
        /// not even the stored coordinates. For the already loaded city, coordinates are updated
        /// and cards are redrawn only when the move exceeds 500. For a different city, coordinates
        /// are updated and a market request is sent, unless one is already pending.
        /// </summary>
        public void CityReLocation(string cityname, double lon, double lat)
        {
            string strid = string.Empty;

            if (GameEntry.GameData.cityInfos != null)
            {
                for (int i = 0; i < GameEntry.GameData.cityInfos.Count; i++)
                {
                    if (GameEntry.GameData.cityInfos[i].cityName == cityname)
                    {
                        strid = GameEntry.GameData.cityInfos[i].id;
                        break;
                    }
                }

                if (strid != string.Empty)
                {
                    if (strid == GameEntry.GameData.cityId)
                    {
                        // Distance runs from the old stored point to the new one, so storing the
                        // new coordinates must come after. Example: two moves of 300 in a row
                        // never trigger a redraw, because the second is measured from the point
                        // updated by the first.
                        double dis = CommonTools.GetEarthDistance(new Vector2((float)lat, (float)lon), new Vector2((float)GameEntry.GameData.lat, (float)GameEntry.GameData.lon));
                        GameEntry.GameData.lat = lat;
                        GameEntry.GameData.lon = lon;

                        if (dis > 500)
                        {
                            SetShop();
                        }
                    }
                    else
                    {
                        GameEntry.GameData.lat = lat;
                        GameEntry.GameData.lon = lon;
                        GetRoundMarketByLBS(strid);
                    }
                }
            }
        }

        /// <summary>
        /// Tab handler. The indicator at GetChild(1).GetChild(0).GetChild(0) follows isOn.
        /// "Toggle1" restores the market page. "Toggle2", when switched on, picks the first market
        /// in the current distance-sorted order (id 15 in app-store mode, otherwise the first with
        /// showInPanel "1"), starts its bundle download and enters it. "Toggle3" shows the personal
        /// page and makes sure package lists are fetched. Other names only update the indicator.
        /// </summary>
        public void OnToggleValueChange(Toggle toggle)
        {
            toggle.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(toggle.isOn);

            if (toggle.name == "Toggle1")
            {
                top.SetActive(true);
                marketBG.SetActive(true);
                MyBg.SetActive(false);
                guidePackagePanel.SetActive(false);
            }
            else if (toggle.name == "Toggle2")
            {
                if (toggle.isOn)
                {

                    AMarkerInfo mc = null;
                    if (goAppStoreCheck.activeInHierarchy)
                    {
                        for (int i = 0; i < marketInfos.data.pp.Count; i++)
                        {
                            if (marketInfos.data.pp[i].id == 15)
                            {
                                mc = marketInfos.data.pp[i];
                                GameEntry.GameData.aCurrentMarketMap = mc;
                                DoBundleDown(null);
                                EnterMarket(mc);
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < marketInfos.data.pp.Count; i++)
                        {
                            if (marketInfos.data.pp[i].showInPanel == "1")
                            {
                                mc = marketInfos.data.pp[i];
                                GameEntry.GameData.aCurrentMarketMap = mc;
                                DoBundleDown(null);
                                EnterMarket(mc);
                                break;
                            }
                        }
                    }
                }
            }
            else if (toggle.name == "Toggle3")
            {
                top.SetActive(false);
                marketBG.SetActive(false);
                MyBg.SetActive(true);

                GetNavigationPackageCheck();
            }
        }

        public void OnClickGuidePackageBtn()
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.GuidePackagesMainForm);
        }

        /// <summary>
        /// Returns from the guide package panel to the personal page background.
        /// </summary>
        public void OnClickBackMyPanelBtn()
        {
            MyBg.SetActive(true);
            guidePackagePanel.SetActive(false);
        }

        public void OnClickOpenPersionalMessage()
        {

        }
        public void OnClickBackFromMessagePanel()
        {
            buttom.SetActive(true);
            updateMessagePanel.SetActive(false);
        }
        public void OnClickAboutPanelBtn()
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.AboutMeterForm);
        }
        public void OnClickOrderPanelBtn()
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.OrderForm);
        }
        public void OnClickCommendPanelBtn()
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.CommendForm);
        }

        /// <summary>
        /// The indicator here sits at GetChild(0).GetChild(0).GetChild(0), one level off from the
        /// tab toggles' path.
        /// </summary>
        public void haveGuidePacekageValueChange(Toggle toggle)
        {
            toggle.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(toggle.isOn);
        }

        /// <summary>
        /// Computes each market's distance from GameData's coordinates, then bubble-sorts
        /// marketInfos.data.pp in place by ascending distance. It runs only with a known location,
        /// both coordinates nonzero and at least two markets; otherwise order and stored distances
        /// stay as they are. Latitude and longitude strings are parsed with the invariant culture,
        /// so '.' is the decimal separator on any device locale, and a non-numeric string throws
        /// FormatException.
        /// </summary>
        public void RankMarketsByLBS()
        {
            if (isLocationSuccess)
            {
                double lon = GameEntry.GameData.lon;
                double lat = GameEntry.GameData.lat;
                if (lon != 0 && lat != 0 && marketInfos.data.pp.Count > 1)
                {


                    for (int i = 0; i < marketInfos.data.pp.Count; i++)
                    {
                        marketInfos.data.pp[i].distanceforhere = CommonTools.GetEarthDistance(new Vector2((float)lat, (float)lon), new Vector2(float.Parse(marketInfos.data.pp[i].latitude, CultureInfo.InvariantCulture), float.Parse(marketInfos.data.pp[i].longitude, CultureInfo.InvariantCulture)));
                    }

                    AMarkerInfo mc = null;
                    for (int i = 0; i < marketInfos.data.pp.Count; i++)
                    {
                        // After pass i the i+1 largest distances sit at the end, so the inner
                        // bound shrinks by one each pass. Example: 30, 10, 20 become 10, 20, 30 in
                        // the first pass. Equal distances are never swapped, so ties keep the
                        // server's order.
                        for (int j = 0; j < marketInfos.data.pp.Count - i - 1; j++)
                        {
                            if (marketInfos.data.pp[j].distanceforhere > marketInfos.data.pp[j + 1].distanceforhere)
                            {
                                mc = marketInfos.data.pp[j];
                                marketInfos.data.pp[j] = marketInfos.data.pp[j + 1];
                                marketInfos.data.pp[j + 1] = mc;

                            }
                        }
                    }
                }
            }
        }


        #region 点开详情页功能集合
        /// <summary>
        /// Opens the detail panel for a market. App-store mode offers the scan-image sub-tab,
        /// otherwise the package sub-tab; if the hidden tab was on, the visible one is switched on.
        /// It fills title, open time and description and hides download controls until a status
        /// event arrives. It then rebuilds the sub-market list with the market itself as the first
        /// item, sets the click block and requests the children for GetMarketDetailChildSuccess.
        /// </summary>
        public void ShowMarketDetail(AMarkerInfo markerInfo)
        {

            if (!goAppStoreCheck.activeInHierarchy)
            {
                goMarketDetailToggle2.SetActive(false);
                goMarketDetailToggle3.SetActive(true);

                goMarketVufImageGridParent.transform.parent.gameObject.SetActive(false);

                if (goMarketDetailToggle2.GetComponent<Toggle>().isOn)
                {
                    goMarketDetailToggle2.GetComponent<Toggle>().isOn = false;
                    goMarketDetailToggle3.GetComponent<Toggle>().isOn = true;
                    goMarketPackageGridParent.transform.parent.gameObject.SetActive(true);
                }

                // needBuyNavePackage is null until GetNeedBuyNavigationPackageSuccess runs, and
                // then no rows are added. Only this market's packages with shelfFlag and payFlag
                // both "Y" are listed. Each row is named with its package id for
                // OnClickGetPackage.
                for (int i = 0; GameEntry.GameData.needBuyNavePackage != null && i < GameEntry.GameData.needBuyNavePackage.data.Count; i++)
                {
                    if (GameEntry.GameData.needBuyNavePackage.data[i].id == markerInfo.id.ToString())
                    {
                        for (int i1 = 0; i1 < GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList.Count; i1++)
                        {
                            if (GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].shelfFlag == "Y" && GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].payFlag == "Y")
                            {
                                GameObject mpItems = GameObject.Instantiate(goTempMarketPackageList);

                                mpItems.transform.SetParent(goMarketPackageGridParent.transform);
                                mpItems.transform.GetChild(2).GetComponent<Text>().text = GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].name;
                                mpItems.transform.GetChild(3).GetComponent<Text>().text = GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].remark;
                                mpItems.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].price;
                                mpItems.name = GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].id.ToString();
                                mpItems.transform.localScale = Vector3.one;
                                mpItems.SetActive(true);
                            }
                        }

                        break;
                    }
                }
            }
            else
            {
                goMarketDetailToggle2.SetActive(true);
                goMarketDetailToggle3.SetActive(false);

                goMarketPackageGridParent.transform.parent.gameObject.SetActive(false);

                if (goMarketDetailToggle3.GetComponent<Toggle>().isOn)
                {
                    goMarketDetailToggle3.GetComponent<Toggle>().isOn = false;
                    goMarketDetailToggle2.GetComponent<Toggle>().isOn = true;
                    goMarketVufImageGridParent.transform.parent.gameObject.SetActive(true);
                }
            }

            goDtMarketItems.SetActive(true);

            // The bundle status and download handlers compare event names against this current
            // market.
            GameEntry.GameData.aCurrentMarketMap = markerInfo;

            goMarketDetailsPanel.SetActive(true);

            txtMarketDetailTitle.text = markerInfo.mapName;
            txtMarketDetailOpenTime.text = markerInfo.openDescribe;
            txtMarketDetailInfo.text = markerInfo.markDescribe;

            goAssetBundelDown.SetActive(false);
            goAssetBundelDownLoading.SetActive(false);

            CommonTools.DestoryChild(goMarketDetailsGridParent);
            GameObject scrollitem = GameObject.Instantiate(goMarketDetailsItem);

            scrollitem.transform.SetParent(goMarketDetailsGridParent.transform);
            scrollitem.transform.localScale = Vector3.one;

            scrollitem.SetActive(true);
            scrollitem.name = markerInfo.id.ToString();

            scrollitem.transform.GetChild(1).GetComponent<Text>().text = markerInfo.mapName;
            GameEntry.ImageDownLoadHelper.DownLoadImage(markerInfo.logeSprite, scrollitem.transform.GetChild(0).GetComponent<Image>());
            // Blocks OnClickMarketDetailItemButton until the child reply or failure arrives.
            isGetMarketChild = true;

            m2s_get_GetMarketChild msg = new m2s_get_GetMarketChild();
            msg.postValues = new List<postValue>();
            msg.postValues.Add(new postValue("frontLevelId", markerInfo.id.ToString()));
            M2SInfo m2sInfo = new M2SInfo(msg, GetMarketDetailChildSuccess, GetMarketChildFailure);
            GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
        }

        /// <summary>
        /// Unlike GetMarketChildSuccess, this does not append the parent to currentMarketMaps;
        /// OnClickMarketDetailItemButton matches the parent separately. It builds "market"+id
        /// bundle names for the parent and every child, shown or not, and starts a download-status
        /// check. It adds a list item for each child with showInPanel "1" and sizes the list.
        /// Finally it rebuilds the scan-image grid.
        /// </summary>
        public void GetMarketDetailChildSuccess(object obj)
        {
            List<AMarkerInfo> amList = ((m2c_GetMarketChild)obj).childData;
            GameEntry.GameData.currentMarketMaps = amList;
            isGetMarketChild = false;

            List<string> marketBundleNames = new List<string>();

            marketBundleNames.Add("market" + GameEntry.GameData.aCurrentMarketMap.id);

            for (int i = 0; i < GameEntry.GameData.currentMarketMaps.Count; i++)
            {
                marketBundleNames.Add("market" + GameEntry.GameData.currentMarketMaps[i].id.ToString());
            }

            CheckMarketDownLoadStatue(marketBundleNames);

            // Starts at 1 to count the parent item ShowMarketDetail already placed.
            int detailnum = 1;

            for (int i = 0; i < amList.Count; i++)
            {
                if (amList[i].showInPanel == "1")
                {
                    GameObject item = GameObject.Instantiate(goMarketDetailsItem);

                    item.transform.SetParent(goMarketDetailsGridParent.transform);
                    item.transform.localScale = Vector3.one;

                    item.SetActive(true);
                    item.name = amList[i].id.ToString();

                    item.transform.GetChild(1).GetComponent<Text>().text = amList[i].mapName;
                    GameEntry.ImageDownLoadHelper.DownLoadImage(amList[i].logeSprite, item.transform.GetChild(0).GetComponent<Image>());
                    detailnum++;
                }
            }

            SetMarketpDetailGridWeight(detailnum, goMarketDetailsGridParent);

            CommonTools.DestoryChild(goMarketVufImageGridParent);

            int imgNum = 0;

            foreach (DRMarketGuideScanImage dr in dtMarketGuideScanImage)
            {
                // Type is compared as text against typeId, so both must print the same way, for
                // example 3 and "3".
                if (dr.Type.ToString() == GameEntry.GameData.aCurrentMarketMap.typeId)
                {
                    GameObject vufImgItem = GameObject.Instantiate(goMarketVufImageItem);

                    ResourceUtility.LoadUISprite("Main/scantype/" + dr.ImageName, vufImgItem.transform.GetChild(1).GetComponent<Image>());

                    vufImgItem.transform.GetChild(2).GetComponent<Text>().text = dr.GuideIngo;


                    vufImgItem.transform.SetParent(goMarketVufImageGridParent.transform);
                    vufImgItem.transform.localScale = Vector3.one;

                    vufImgItem.SetActive(true);

                    imgNum++;
                }
            }

            SetMarketpVufImagesGridWeight(imgNum, goMarketVufImageGridParent);
        }

        /// <summary>
        /// Detail sub-tab switch by toggle name "1", "2" or "3": it shows the matching grid's
        /// parent and hides the other two. Switch-off events are ignored, since the toggle turning
        /// on does the switching.
        /// </summary>
        public void OnToggleDetPalItemValueChange(Toggle tg)
        {
            if (tg.isOn)
            {
                if (tg.name == "1")
                {
                    goMarketDetailsGridParent.transform.parent.gameObject.SetActive(true);
                    goMarketVufImageGridParent.transform.parent.gameObject.SetActive(false);
                    goMarketPackageGridParent.transform.parent.gameObject.SetActive(false);
                }
                else if (tg.name == "2")
                {
                    goMarketDetailsGridParent.transform.parent.gameObject.SetActive(false);
                    goMarketVufImageGridParent.transform.parent.gameObject.SetActive(true);
                    goMarketPackageGridParent.transform.parent.gameObject.SetActive(false);
                }
                else if (tg.name == "3")
                {
                    goMarketDetailsGridParent.transform.parent.gameObject.SetActive(false);
                    goMarketVufImageGridParent.transform.parent.gameObject.SetActive(false);
                    goMarketPackageGridParent.transform.parent.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Height = count * 135 + (count - 1) * 25, raised to at least 614, with width 885.
        /// Example: 3 items give 455, which becomes 614; 5 items give 775.
        /// </summary>
        private void SetMarketpDetailGridWeight(int count, GameObject gogridparent)
        {



            int height = count * 135 + (count - 1) * 25;

            if (height < 614)
            {
                height = 614;
            }

            gogridparent.GetComponent<RectTransform>().sizeDelta = new Vector2(885, height);
        }

        /// <summary>
        /// Height = count * 240 + (count - 1) * 15, raised to at least 614. Example: 2 images give
        /// 495, which becomes 614; 3 give 750; 0 give -15, which becomes 614.
        /// </summary>
        private void SetMarketpVufImagesGridWeight(int count, GameObject gogridparent)
        {


            int height = count * 240 + (count - 1) * 15;

            if (height < 614)
            {
                height = 614;
            }

            gogridparent.GetComponent<RectTransform>().sizeDelta = new Vector2(885, height);
        }

        /// <summary>
        /// Hides the panel and destroys the package rows, which ShowMarketDetail does not clear
        /// itself. Escape polling and the buy paths call it too.
        /// </summary>
        public void OnClickCloseMarketDetailBtn()
        {
            goMarketDetailsPanel.SetActive(false);
            CommonTools.DestoryChild(goMarketPackageGridParent);
        }

        /// <summary>
        /// Sub-market click; the item's name is the market id. It is ignored while the child
        /// request is pending or when the id matches neither the parent nor any child in
        /// currentMarketMaps. If the download button is showing, a dialog offers DoBundleDown
        /// instead of entering. Otherwise the market's first listed, payable package opens a buy
        /// dialog: confirm buys, cancel enters anyway. A market with no such package is entered at
        /// once.
        /// </summary>
        public void OnClickMarketDetailItemButton(GameObject go)
        {
            if (isGetMarketChild)
            {
                return;
            }

            string id = go.name;


            AMarkerInfo markInfo = null;
            if (id == GameEntry.GameData.aCurrentMarketMap.id.ToString())
            {
                markInfo = GameEntry.GameData.aCurrentMarketMap;
            }
            else
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMaps.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMaps[i].id.ToString() == id)
                    {
                        markInfo = GameEntry.GameData.currentMarketMaps[i];
                        break;
                    }
                }
            }

            if (markInfo == null)
            {
                return;
            }

            if (goAssetBundelDown.activeInHierarchy)
            {
                UIExtension.OpenDialog(GameEntry.UI, // 打开对话框
                new DialogParams()
                {
                    Mode = 2,
                    Message = GameEntry.Localization.GetString("MainForm.BundleDownTip"),
                    OnClickConfirm = DoBundleDown,
                    OnClickCancel = (object userData) =>
                    {
                    }
                });
            }
            else
            {

                // Only the first market entry with a matching id is examined; the break after its
                // inner loop ends the search when it has no buyable package.
                for (int i = 0; i < GameEntry.GameData.needBuyNavePackage.data.Count; i++)
                {
                    if (GameEntry.GameData.needBuyNavePackage.data[i].id == markInfo.id.ToString())
                    {
                        navigationPackageList np = null;
                        for (int i1 = 0; i1 < GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList.Count; i1++)
                        {
                            if (GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].shelfFlag == "Y" && GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].payFlag == "Y")
                            {

                                np = GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1];
                                np.landMarkName = GameEntry.GameData.needBuyNavePackage.data[i].mapName;

                                // The dialog callbacks DoEnterBuy and DoEnterMarker read these
                                // fields rather than their argument.
                                l_markerInfo = markInfo;
                                l_npackagg = np;
                                UIExtension.OpenDialog(GameEntry.UI, // 打开对话框
                new DialogParams()
                {
                    Mode = 2,
                    Message = GameEntry.Localization.GetString("MainForm.BuyPackageTip"),
                    OnClickConfirm = DoEnterBuy,
                    OnClickCancel = DoEnterMarker
                });

                                return;
                            }
                        }
                        break;
                    }
                }

                EnterMarket(markInfo);
            }
        }

        /// <summary>
        /// Confirm path of the buy dialog: closes the detail panel and opens DealForm with the
        /// saved package.
        /// </summary>
        void DoEnterBuy(object obj)
        {
            OnClickCloseMarketDetailBtn();
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.DealForm, l_npackagg);

        }

        /// <summary>
        /// Cancel path of the buy dialog: enters the saved market without buying.
        /// </summary>
        void DoEnterMarker(object obj)
        {
            EnterMarket(l_markerInfo);
        }
        /// <summary>
        /// Hides the sub-market item list; OnClickTextFlod shows it again, and ShowMarketDetail
        /// resets it to visible.
        /// </summary>
        public void OnClickShowMore()
        {
            goDtMarketItems.SetActive(false);
        }

        public void OnClickTextFlod()
        {
            goDtMarketItems.SetActive(true);
        }
        #endregion

        /// <summary>
        /// Package row click; the row's name is the package id. It searches every market's package
        /// list for the first package with that id, copies the market's mapName into it as
        /// landMarkName, closes the panel and opens DealForm. An unknown id does nothing.
        /// </summary>
        public void OnClickGetPackage(GameObject go)
        {
            navigationPackageList np = null;
            for (int i = 0; i < GameEntry.GameData.needBuyNavePackage.data.Count; i++)
            {
                for (int i1 = 0; i1 < GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList.Count; i1++)
                {

                    if (GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1].id == go.name)
                    {
                        np = GameEntry.GameData.needBuyNavePackage.data[i].navigationPackageList[i1];
                        np.landMarkName = GameEntry.GameData.needBuyNavePackage.data[i].mapName;
                        break;
                    }
                }
                // The inner break ends only the package loop; this stops the market loop once a
                // match is found.
                if (np != null)
                {
                    break;
                }
            }

            if (np != null)
            {
                OnClickCloseMarketDetailBtn();
                UIExtension.OpenUIForm(GameEntry.UI, UIFormId.DealForm, np);
            }
        }

        /// <summary>
        /// Input.GetKey is true on every frame the key is held, so the close runs repeatedly.
        /// Repeated calls just hide the panel again and destroy any rows present.
        /// </summary>
        public void OnClickEscape()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                OnClickCloseMarketDetailBtn();
            }
        }

        /// <summary>
        /// Fetches both package lists only while the need-to-buy list is missing. The owned list is
        /// not checked, so once needBuyNavePackage is set neither request is sent again.
        /// </summary>
        private void GetNavigationPackageCheck()
        {
            if (GameEntry.GameData.needBuyNavePackage == null)
            {
                GetAllNavigationPackageY();
                GetAllNavigationPackageN();
            }
        }
        /// <summary>
        /// Requests packages with buyFlag "Y"; the reply is stored as needOwnerNavePackage.
        /// </summary>
        private void GetAllNavigationPackageY()
        {
            m2s_get_navigationPackageAll msg = new m2s_get_navigationPackageAll();
            msg.postValues = new List<postValue>();
            msg.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
            msg.postValues.Add(new postValue("buyFlag", "Y"));
            M2SInfo m2sInfo = new M2SInfo(msg, GetOwnerNavigationPackageSuccess, GetOwnerNavigationPackageFailure);
            GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
        }

        /// <summary>
        /// Requests packages with buyFlag "N"; the reply is stored as needBuyNavePackage, the list
        /// behind buy prompts and package rows.
        /// </summary>
        private void GetAllNavigationPackageN()
        {
            m2s_get_navigationPackageAll msg = new m2s_get_navigationPackageAll();
            msg.postValues = new List<postValue>();
            msg.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
            msg.postValues.Add(new postValue("buyFlag", "N"));
            M2SInfo m2sInfo = new M2SInfo(msg, GetNeedBuyNavigationPackageSuccess, GetNeedBuyNavigationPackageFailure);
            GameEntry.WebRequestToServerComponent.SendGetMsg(m2sInfo);
        }

        /// <summary>
        /// The 'as' cast stores null when the reply is of another type.
        /// </summary>
        public void GetOwnerNavigationPackageSuccess(object obj)
        {
            m2c_get_navigationPackageAll ConRes = obj as m2c_get_navigationPackageAll;
            GameEntry.GameData.needOwnerNavePackage = ConRes;
        }

        /// <summary>
        /// Resends the same request at once, so each further failure sends another.
        /// </summary>
        public void GetOwnerNavigationPackageFailure(object obj)
        {
            GetAllNavigationPackageY();
            Debug.Log("comment failure");
        }

        public void GetNeedBuyNavigationPackageSuccess(object obj)
        {
            m2c_get_navigationPackageAll ConRes = obj as m2c_get_navigationPackageAll;
            GameEntry.GameData.needBuyNavePackage = ConRes;
        }

        /// <summary>
        /// Resends the need-to-buy request at once, as the owned-list failure does.
        /// </summary>
        public void GetNeedBuyNavigationPackageFailure(object obj)
        {
            GetAllNavigationPackageN();
            Debug.Log("comment failure");
        }

        /// <summary>
        /// Download button handler. It builds "market"+id names for the current market and each
        /// entry of currentMarketMaps, then starts the download. DoBundleDown builds the same list
        /// but tolerates a null currentMarketMaps and has the object parameter that dialog
        /// callbacks need.
        /// </summary>
        public void OnClickBundleDownButton()
        {
            List<string> marketBundleNames = new List<string>();

            marketBundleNames.Add("market" + GameEntry.GameData.aCurrentMarketMap.id);

            for (int i = 0; i < GameEntry.GameData.currentMarketMaps.Count; i++)
            {
                marketBundleNames.Add("market" + GameEntry.GameData.currentMarketMaps[i].id.ToString());
            }

            DownLoadMarketBundle(marketBundleNames);
        }

        private void DoBundleDown(object obj)
        {
            List<string> marketBundleNames = new List<string>();

            marketBundleNames.Add("market" + GameEntry.GameData.aCurrentMarketMap.id);

            if (GameEntry.GameData.currentMarketMaps != null)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMaps.Count; i++)
                {
                    marketBundleNames.Add("market" + GameEntry.GameData.currentMarketMaps[i].id.ToString());
                }
            }
            DownLoadMarketBundle(marketBundleNames);
        }

        /// <summary>
        /// Only starts the check with a new DownLoadAssetBundle; OnMarketAssetBundleStatueEvent
        /// shows or hides the download button.
        /// </summary>
        private void CheckMarketDownLoadStatue(List<string> marketSigns)
        {
            DownLoadAssetBundle downLoadAssetBundle = new DownLoadAssetBundle();
            downLoadAssetBundle.CheckFileListDownLoadStatue(marketSigns);
        }


        /// <summary>
        /// Shows the progress overlay before starting; OnMarketAssetBundleDownLoadEvent hides it
        /// when a finished event names the current market.
        /// </summary>
        private void DownLoadMarketBundle(List<string> marketSign)
        {
            goAssetBundelDownLoading.SetActive(true);
            DownLoadAssetBundle downLoadAssetBundle = new DownLoadAssetBundle();
            downLoadAssetBundle.DownLoadMainFileList(marketSign);
        }


        /// <summary>
        /// Status handler, ignored unless the names include the current market's bundle name, so
        /// results for a market the user has left do not touch the panel. When a download is
        /// needed, the button is reset to empty progress with its label and shown. Otherwise it is
        /// hidden, which lets item clicks enter directly.
        /// </summary>
        private void OnMarketAssetBundleStatueEvent(object sender, GameEventArgs e)
        {
            MarketAssetBundleStatueEventArgs ne = (MarketAssetBundleStatueEventArgs)e;
            bool ishave = false;

            for (int i = 0; i < ne.marketSign.Count; i++)
            {
                if (ne.marketSign[i] == "market" + GameEntry.GameData.aCurrentMarketMap.id.ToString())
                {
                    ishave = true;
                    break;
                }
            }

            if (ishave)
            {
                if (ne.needDownLoad)
                {
                    goAssetBundelDown.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
                    goAssetBundelDown.transform.GetChild(1).GetComponent<Text>().text = GameEntry.Localization.GetString("MainForm.BundleDown");
                    goAssetBundelDown.SetActive(true);
                }
                else
                {
                    goAssetBundelDown.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Progress handler for the current market only. When finished, it hides button and overlay
        /// and shows the success message. Otherwise fill = downNum / allNum, with the cast forcing
        /// float division, and the label becomes the base text plus "downNum/allNum". Example: 3 of
        /// 8 gives a fill of 0.375 and a label ending in "3/8".
        /// </summary>
        private void OnMarketAssetBundleDownLoadEvent(object sender, GameEventArgs e)
        {
            MarketAssetBundleDownLoadEventArgs ne = (MarketAssetBundleDownLoadEventArgs)e;

            bool ishave = false;

            for (int i = 0; i < ne.marketSign.Count; i++)
            {
                if (ne.marketSign[i] == "market" + GameEntry.GameData.aCurrentMarketMap.id.ToString())
                {
                    ishave = true;
                    break;
                }
            }

            if (ishave)
            {
                if (ne.downFinished)
                {
                    goAssetBundelDown.SetActive(false);
                    goAssetBundelDownLoading.SetActive(false);
                    UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MessageForm, GameEntry.Localization.GetString("MainForm.BundleDownSuccessTip"));
                    GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs(GameEntry.Localization.GetString("MainForm.BundleDownSuccessTip")));
                }
                else
                {
                    goAssetBundelDown.transform.GetChild(0).GetComponent<Image>().fillAmount = (float)ne.downNum / ne.allNum;
                    goAssetBundelDown.transform.GetChild(1).GetComponent<Text>().text = GameEntry.Localization.GetString("MainForm.BundleDown") + ne.downNum + "/" + ne.allNum;
                }
            }
        }

        private static GameFramework.GameFrameworkAction<object> fs;

    }
}
