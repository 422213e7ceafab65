/*
 * Shows the place text passed in on open, up to five saved common-place rows, and a search over
 * GameData.cityMarketMaps. OnClickReLocationBtn starts a platform-specific location lookup whose
 * result comes back as a LocationSuccessEventArgs. locationSuccess, subscribed only between OnOpen
 * and OnClose, writes that result into placeText. Each change of searchInput runs ValueChange,
 * which swaps the two panels and rebuilds the result rows by substring match. Closing
 * unsubscribes, destroys both row sets and clears the input.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework;
using GameFramework.Event;
using System;
using TeltaTix;
using System.Globalization;

    public class PlaceForm : UGuiForm
    {
        public Text placeText;
        /// <summary>
        /// Set by locationSuccess to "latitude,longitude" as text.
        /// </summary>
        string libs = string.Empty;
        public GameObject itemParent;
        public GameObject item;

        public InputField searchInput;
        public GameObject NosearchPanel;//没搜索
        public GameObject searchPanel;//搜索
        public GameObject searchItem;
        public GameObject searchParent;//搜索结果
        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
        }
        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            searchInput.text = string.Empty;
            InitItemData();
            // userData must not be null, since its ToString result becomes the shown place.
            placeText.text = userData.ToString();
            // Paired with the Unsubscribe in OnClose, so location events are handled only while
            // the form is open.
            GameEntry.Event.Subscribe(LocationSuccessEventArgs.EventId, locationSuccess);

        }
        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            OnClickEscape();
        }
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
            GameEntry.Event.Unsubscribe(LocationSuccessEventArgs.EventId, locationSuccess);
            destroyChild();
            destroySearchItem();
            searchInput.text = string.Empty;
        }
        protected internal override void OnResume()
        {
            base.OnResume();
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        public void OnClickCloseBtn()
        {
            Close();

        }
        /// <summary>
        /// 重新定位
        /// </summary>
        public void OnClickReLocationBtn()
        {
            placeText.text = GameEntry.Localization.GetString("MainForm.Loading");
            // On platforms other than Android and iPhone, only the loading text is shown and no
            // lookup starts.
            if (Application.platform == RuntimePlatform.Android)
            {
                AMapLocation.Instance.Init();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                LocationTest._instance.getIosLocation();
              
            }

        }
        private void locationSuccess(object sender, GameEventArgs e)
        {
            LocationSuccessEventArgs ne = e as LocationSuccessEventArgs;
            string cityLibs = AMapLocation.Instance.GetCity();
            // Without AOI info, the text after the street number is shown: for an address "North
            // Road 12 Tower B" with street number "12", placeText becomes " Tower B". If the
            // number is not found, the whole address is kept. If the street number is empty,
            // IndexOf returns 0, so the whole address is also kept.
            if (AMapLocation.Instance.GetAoiInfo() == string.Empty)
            {
                string cuts = ne._locationInfo;
                string streetNum = AMapLocation.Instance.GetStreetNum();
                int numIndex = cuts.IndexOf(streetNum);
                string c = numIndex >= 0 ? cuts.Substring(numIndex + streetNum.Length) : cuts;
                placeText.text = c;


            }
            else
            {
                placeText.text = AMapLocation.Instance.GetAoiInfo();

            }
            placeText.SetTextWithEllipsis(placeText.text);
            libs = AMapLocation.Instance.GetLatitude() + "," + AMapLocation.Instance.GetLongitude();
        }
        /// <summary>
        /// The row is named after its PlayerPrefs key, and clicking it closes the form.
        /// </summary>
        void CreateChangYongItem(string itemName)
        {
            GameObject go = GameObject.Instantiate(item);
            go.transform.SetParent(itemParent.transform);
            go.transform.localScale = Vector3.one;
            go.name = itemName;
            go.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClickCloseBtn();
            });
        }
        /// <summary>
        /// 全部
        /// </summary>
        void InitItemData()
        {
            NosearchPanel.SetActive(true);
            searchPanel.SetActive(false);
            // Checks the fixed keys Common_1 to Common_5 in order; missing keys are skipped, so up
            // to five rows appear.
            if (PlayerPrefs.HasKey("Common_1"))
            {
                CreateChangYongItem("Common_1");
            }
            if (PlayerPrefs.HasKey("Common_2"))
            {
                CreateChangYongItem("Common_2");
            }
            if (PlayerPrefs.HasKey("Common_3"))
            {
                CreateChangYongItem("Common_3");
            }
            if (PlayerPrefs.HasKey("Common_4"))
            {
                CreateChangYongItem("Common_4");
            }
            if (PlayerPrefs.HasKey("Common_5"))
            {
                CreateChangYongItem("Common_5");
            }
        }

        void destroyChild()
        {
            for (int i = 0; i < itemParent.transform.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount and the indexes stay
                // stable while this loop runs.
                Destroy(itemParent.transform.GetChild(i).gameObject);
            }

        }
        /// <summary>
        /// 搜索数据改变
        /// </summary>
        public void ValueChange()
        {
            // Non-empty text shows the search panel and empty text shows the common-place panel.
            if (searchInput.text != string.Empty)
            {
                NosearchPanel.SetActive(false);
                searchPanel.SetActive(true);

            }
            else
            {
                NosearchPanel.SetActive(true);
                searchPanel.SetActive(false);
            }
            // Results are rebuilt from scratch on every change; empty text leaves no rows.
            destroySearchItem();
            for (int i = 0; i < GameEntry.GameData.cityMarketMaps.Count; i++)
            {

                if (searchInput.text != string.Empty)
                {
                    // string.Contains is an ordinal, case-sensitive match: "Park" matches "Central
                    // Park" but not "central park".
                    if(GameEntry.GameData.cityMarketMaps[i].mapName.Contains(searchInput.text))
                   {
                        CreateSearchItem(GameEntry.GameData.cityMarketMaps[i].mapName, GameEntry.GameData.cityMarketMaps[i].markDescribe, GameEntry.GameData.cityMarketMaps[i]);
                    }
                   
                   
                }

            }
        }
        void destroySearchItem()
        {
            Debug.Log("删除子物体");
            for (int i = 0; i < searchParent.transform.childCount; i++)
            {
                Destroy(searchParent.transform.GetChild(i).gameObject);
            }

        }
        void CreateSearchItem(string name,string locationInf, AMarkerInfo market)
        {
            GameObject go = GameObject.Instantiate(searchItem);
            go.transform.SetParent(searchParent.transform);
            go.transform.localScale = Vector3.one;
            go.GetComponent<searchItem>().nameText.text = name;
            go.GetComponent<searchItem>().locationInfo.text = locationInf;
            // Requires a city in GameData.cityInfos whose id equals the market's ownedCityId.
            go.GetComponent<searchItem>().city = GameEntry.GameData.cityInfos.Find(c => c.id == market.ownedCityId).cityName;
            // Parsed with the invariant culture, so "." is the decimal separator whatever the
            // device locale; text that is not a number throws a FormatException.
            go.GetComponent<searchItem>().longitude = double.Parse(market.longitude, CultureInfo.InvariantCulture);
            go.GetComponent<searchItem>().latitude = double.Parse(market.latitude, CultureInfo.InvariantCulture);
            // The row stores the place data on its searchItem component, and clicking it closes
            // the form.
            go.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClickCloseBtn();
            });

        }
        public void OnClickEscape()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Close();
            }
        }
    }
