/*
 * Shows an indoor market map as a UI form: a raw image sized from the grid, markers for
 * recognition images, things and area show points, and an A* route from the user's position to a
 * chosen target. The position arrives through AndroidImageCheckEventArgs, which sets startPoint.
 * InitWay then asks AStarHelper for the path, places the start, end and step markers, and can
 * recentre the map with AnchorStartPoint. Each marker stores its lookup key in its GameObject
 * name, either a five-character prefix plus an id or a bare recognition-image id, and click
 * handlers, the search list and the detail lookups read that name back. OnOpen loads the A* grid
 * and the map scale before any routing and subscribes to the image-check event, which OnClose
 * releases. Guide mode shrinks the main UI and loads an image-recognition prefab held in
 * GameEntityCompment.Instances, and SetGuideScaleCancle undoes both.
 */
using GameFramework;
using GameFramework.Event;
using GameFramework.Resource;
using GameFramework.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

namespace TeltaTix
{
    /// <summary>
    /// Each grid cell is 10 UI units on imgMap, whose origin is the image centre; throughout,
    /// StarPoint.x is the row (growing downward) and StarPoint.y the column.
    /// </summary>
    public class MapPlayForm : UGuiForm
    {
        /// <summary>
        /// Root panel that guide mode moves down and shortens; SetGuideScaleCancle puts it back at
        /// the origin with the full reference height.
        /// </summary>
        public GameObject goMainUI;
        /// <summary>
        /// Clicking it closes the form in the same way as btnClose; both handlers are wired once in
        /// OnInit.
        /// </summary>
        public GameObject closebg;
        /// <summary>
        /// Hidden while guide mode is on and shown again by SetGuideScaleCancle.
        /// </summary>
        public GameObject btnClose;

        /// <summary>
        /// Map picture. OnOpen sizes it to mapWidth*10 by mapHeight*10, and its local scale is set
        /// to 0.5, 1 or 2 by OnOpen and the zoom buttons.
        /// </summary>
        public RawImage imgMap;
        /// <summary>
        /// Button that recentres the map on startPoint.
        /// </summary>
        public GameObject btncenter;
        /// <summary>
        /// Parent of the per-step route markers; it is emptied before each new route.
        /// </summary>
        public GameObject goPointGroup;
        /// <summary>
        /// Start marker, placed at startPoint and rotated each frame by UpdateArrow.
        /// </summary>
        public GameObject goGStart;
        /// <summary>
        /// End marker, shown only when the route has more than one point.
        /// </summary>
        public GameObject goGEnd;
        /// <summary>
        /// Template cloned for each intermediate route step.
        /// </summary>
        public GameObject goPoint;
        /// <summary>
        /// Parent and template for the recognition-image markers built by InitVufImages; each clone
        /// is named with its image id.
        /// </summary>
        public GameObject goAnchorGroup;
        public GameObject goTempVufImage;
        /// <summary>
        /// Popup showing a recognition image. It is renamed to the clicked marker's id so that
        /// handlers receiving it can look the entry up by name.
        /// </summary>
        public GameObject goVufImagePanel;
        public Image goVufImage;
        public Text txtMarketName;

        /// <summary>
        /// Parent and template for thing and area markers; the template's first child holds the
        /// Text label.
        /// </summary>
        public GameObject goDetGroup;
        public GameObject goTempDetImage;
        public GameObject goDetImagePanel;
        /// <summary>
        /// Detail title; titles longer than eight characters scroll sideways through
        /// RollMarketTitle.
        /// </summary>
        public Text txtMarketDetName;
        public Text txtMarketDetInfo;

        /// <summary>
        /// Set from OnOpen's userData, which must be a GuideForm or null.
        /// </summary>
        private GuideForm guideForm;

        /// <summary>
        /// User's grid position. It stays null until an image-check event or a route sets it, and
        /// while it is null InitWay and AnchorStartPoint ask the user to start scanning.
        /// </summary>
        private StarPoint startPoint;
        /// <summary>
        /// Current route target; while it is set, each new image-check position redraws the route
        /// to it.
        /// </summary>
        private StarPoint endPoint;

        /// <summary>
        /// Factor applied in GetMapParentPosition. AnchorStartPoint divides by 2, so with the value
        /// 2 the two cancel.
        /// </summary>
        private float littleMapRate = 2;
        /// <summary>
        /// Base time in seconds that refreshRoadPointLeastTime is reset to.
        /// </summary>
        private float refreshRoadPointTime = 0.1f;
        /// <summary>
        /// Countdown lowered each frame by RefreshRoadWay; InitWay sets it to the base time plus
        /// one hundredth of a second per route point.
        /// </summary>
        private float refreshRoadPointLeastTime = 20;
        /// <summary>
        /// Map scale parsed in OnOpen; its inverse is passed to each spawned AR item as mapRate.
        /// </summary>
        private float maprated = 1;


        //AR
        private List<ThingInfoList> imageThings;

        /// <summary>
        /// Guide-mode buttons: outside guide mode the open button is shown and the cancel button
        /// hidden, and OnClickOpenGuide swaps them.
        /// </summary>
        public GameObject GoBtnOpenGuide;
        public GameObject GoBtnCancleGuide;

        /// <summary>
        /// Runs once per form instance, so the click handlers added here are not duplicated across
        /// opens. It also switches which of the two GameData camera backgrounds is active.
        /// </summary>
        protected internal override void OnInit(object userData)
        {
            closebg.AddClick(OnClickCloseBtn);
            btnClose.AddClick(OnClickCloseBtn);
            btncenter.AddClick(OnClickBtnCenter);
            base.OnInit(userData);
            GameEntry.GameData.goCameraBg01.SetActive(false);
            GameEntry.GameData.goCameraBg02.SetActive(true);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Clears the markers, route and guide mode left from the previous open before the new
            // map is laid out.
            InitMapSign();
            //AR
            GameEntry.Event.Subscribe(AndroidImageCheckEventArgs.EventId, OnAndroidImageCheckEvent);
            // Parsed with the invariant culture so that a value such as "0.5" reads the same on
            // devices whose locale uses a decimal comma; a malformed string throws here.
            maprated = float.Parse(GameEntry.GameData.aCurrentMarketMap.mapRate, CultureInfo.InvariantCulture);
            // The A* grid must be loaded before any InitWay call; height is passed before width.
            AStarHelper.Instances.InitMapInfo(GameEntry.GameData.aCurrentMarketMap.mapHeight, GameEntry.GameData.aCurrentMarketMap.mapWidth, GameEntry.GameData.aCurrentMarketMap.mapInfo);
            // A direct cast: a non-null userData of any other type throws InvalidCastException.
            guideForm = (GuideForm)userData;
            // Opens at the smallest zoom. Halving the position matches OnClickReduce and keeps the
            // same map point at the parent's origin.
            imgMap.transform.localScale = Vector3.one * 0.5f;
            imgMap.transform.localPosition = imgMap.transform.localPosition / 2;
            Input.compass.enabled = true;
            // Ten UI units per grid cell, the same factor the GetMap*Position helpers use, so the
            // markers line up with the picture.
            imgMap.GetComponent<RectTransform>().sizeDelta = new Vector2(GameEntry.GameData.aCurrentMarketMap.mapWidth * 10, GameEntry.GameData.aCurrentMarketMap.mapHeight * 10);
            // The picture is fetched from mapSprite, and the markers below are placed without
            // waiting for it.
            GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.aCurrentMarketMap.mapSprite, imgMap);
            goVufImagePanel.SetActive(false);
            InitVufImages();
            InitDetImages();
        }


        protected internal override void OnPause()
        {
            base.OnPause();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
        }


        /// <summary>
        /// Resets the route state: both points are cleared, both markers hidden, the step markers
        /// destroyed and guide mode left.
        /// </summary>
        void InitMapSign()
        {
            startPoint = null;
            endPoint = null;
            goGEnd.SetActive(false);
            goGStart.SetActive(false);
            DestoryPointGroupChild();
            SetGuideScaleCancle();
        }

        /// <summary>
        /// 绘制路径
        /// </summary>
        /// <param name="isinit">是否是初始化地图位置，为真时地图置于某点中心，为假时只更新路线</param>
        /// <param name="aimPoint"></param>
        public void InitWay(bool isinit, StarPoint aimPoint)
        {
            // No route can be drawn without a known position, so the user is asked to start
            // scanning instead.
            if (startPoint == null)
            {
                TipDialodSureOpenScanle();
                return;
            }
            // Stored so that later position events can redraw the route to this target.
            endPoint = aimPoint;
            goGEnd.SetActive(false);
            goGStart.SetActive(false);
            // The previous route's step markers are destroyed first; a DrawRoad that is still
            // running then reaches a destroyed object and stops.
            DestoryPointGroupChild();
            List<StarPoint> starPointList = GetWayPoint(aimPoint);
            // A null path from the A* search falls back to the start alone, so only the start
            // marker is shown.
            if (starPointList == null)
            {
                starPointList = new List<StarPoint> { startPoint };
            }

            goGStart.SetActive(true);
            // The first path point becomes the new start.
            startPoint = starPointList[0];
            goGStart.transform.localPosition = GetMapPosition(startPoint);
            // End and step markers exist only when the path has at least two points. With exactly
            // two there are no steps, because the loop runs from index 1 to Count-2.
            if (starPointList.Count > 1)
            {
                goGEnd.SetActive(true);
                goGEnd.transform.localPosition = GetMapPosition(starPointList[starPointList.Count - 1]);

                GameObject go;
                List<GameObject> goPoints = new List<GameObject>();
                //生成点级路线点
                for (int i = 1; i < starPointList.Count - 1; i++)
                {
                    go = Instantiate(goPoint);
                    go.transform.SetParent(goPointGroup.transform);
                    go.transform.localPosition = GetMapPosition(starPointList[i]);
                    // Half scale matches the other markers. The clones start hidden so that
                    // DrawRoad can reveal them in order.
                    go.transform.localScale = Vector3.one / 2;
                    go.SetActive(false);
                    goPoints.Add(go);
                }
                StartCoroutine(DrawRoad(goPoints));
            }

            refreshRoadPointLeastTime = refreshRoadPointTime;
            if (starPointList.Count > 1)
            {
                // Example: a 51-point path gives 0.1 + 51/100 = 0.61 seconds.
                refreshRoadPointLeastTime += starPointList.Count / 100f;
            }

            // The map moves onto the start only when isinit is true. Every call in this form
            // passes false, which leaves the view where it is.
            if (isinit)
            {
                AnchorStartPoint();
            }
        }

        /// <summary>
        /// Reveals one step marker every 0.01 seconds so the route appears to grow. It stops at the
        /// first destroyed marker, because Unity's == null is true for destroyed objects.
        /// </summary>
        IEnumerator DrawRoad(List<GameObject> goRoldPoints)
        {
            for (int i = 0; i < goRoldPoints.Count; i++)
            {
                yield return new WaitForSeconds(0.01f);
                if (goRoldPoints[i] != null)
                {
                    goRoldPoints[i].SetActive(true);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 获取A*路线点
        /// </summary>
        public List<StarPoint> GetWayPoint(StarPoint aimPoint)
        {
            List<StarPoint> starPointList = null;

            // With no target the path is just the start. Otherwise the A* helper searches from
            // startPoint, and its result may be null.
            if (aimPoint != null)
            {
                starPointList = AStarHelper.Instances.FindWayForAll(startPoint, aimPoint);
            }
            else
            {
                starPointList = new List<StarPoint>();
                starPointList.Add(startPoint);
            }
            return starPointList;
        }
        /// <summary>
        /// 初始化视觉识别引导点
        /// </summary>
        public void InitVufImages()
        {
            txtMarketName.text = GameEntry.GameData.aCurrentMarketMap.mapName;

            //////初始化视觉识别图像
            CommonTools.DestoryChild(goAnchorGroup);
            GameObject go;
            // One marker per recognition image, named by its id so that OnClickVuforiaImage can
            // find the entry again.
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count; i++)
            {
                go = Instantiate(goTempVufImage);
                go.transform.SetParent(goAnchorGroup.transform);
                go.transform.localPosition = GetMapPosition(GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i]);
                go.transform.localScale = Vector3.one / 2;
                go.name = GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].id;
                go.SetActive(true);
            }
        }
        /// <summary>
        /// 初始化介质识别点
        /// </summary>
        public void InitDetImages()
        {
            // Rebuilt from scratch on each open. Markers are named with a five-character prefix
            // plus an id: "thing" for area things, "showp" for an area's show point and "mthin"
            // for market-level things. This naming matches the Substring(5) in the lookups.
            CommonTools.DestoryChild(goDetGroup);
            GameObject go;
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
            {
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                {
                    go = Instantiate(goTempDetImage);
                    go.transform.SetParent(goDetGroup.transform);
                    go.transform.localPosition = GetMapThingPosition(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j]);
                    go.transform.localScale = Vector3.one / 2;
                    // Labels are cut to four characters by SplitStringWithPoint.
                    go.transform.GetChild(0).GetComponent<Text>().text = SplitStringWithPoint(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].thingName);
                    go.name = "thing" + GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id;
                    go.SetActive(true);
                }
                // An area gets a label marker only if it has a show point, and only the first
                // point is used; GetDestailInfoPos relies on this when it reads
                // areaShowPointList[0].
                if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList.Count > 0)
                {
                    go = Instantiate(goTempDetImage);
                    go.transform.SetParent(goDetGroup.transform);
                    go.transform.localPosition = GetMapShowPointPosition(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[0]);
                    go.transform.localScale = Vector3.one / 2;
                    go.transform.GetChild(0).GetComponent<Text>().text = SplitStringWithPoint(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName);
                    go.name = "showp" + GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id;
                    go.SetActive(true);
                }
            }
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; i++)
            {
                go = Instantiate(goTempDetImage);
                go.transform.SetParent(goDetGroup.transform);
                go.transform.localPosition = GetMapThingPosition(GameEntry.GameData.currentMarketMapInfo.thingInfoList[i]);
                go.transform.localScale = Vector3.one / 2;
                go.transform.GetChild(0).GetComponent<Text>().text = SplitStringWithPoint(GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].thingName);
                go.name = "mthin" + GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].id;
                go.SetActive(true);
            }
        }

        /// <summary>
        /// Example: "ABCDEFG" becomes "ABCD...", while "ABCD" is kept as it is; a null name throws
        /// on Length.
        /// </summary>
        string SplitStringWithPoint(string strValue)
        {
            string result;
            if (strValue.Length <= 4)
            {
                result = strValue;
            }
            else
            {
                result = strValue.Substring(0, 4) + "...";
            }
            return result;
        }

        /// <summary>
        /// Converts grid to map-image coordinates with the image centre as origin. Example: on a
        /// 40x30 map, sp(x=3, y=4) gives (-200+40, 150-30) = (-160, 120).
        /// </summary>
        public Vector3 GetMapPosition(StarPoint sp)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + sp.y * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - sp.x * 10;
            Vector3 v3 = new Vector3(x, y, 0);
            return v3;
        }

        /// <summary>
        /// Same formula for recognition images, using posX and posY; int.Parse throws on
        /// non-integer text.
        /// </summary>
        public Vector3 GetMapPosition(VuforiaImageInfoList vufimage)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + int.Parse(vufimage.posX) * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - int.Parse(vufimage.posY) * 10;
            Vector3 v3 = new Vector3(x, y, 0);
            return v3;
        }

        /// <summary>
        /// Same conversion for things, using mapX and mapY.
        /// </summary>
        public Vector3 GetMapThingPosition(ThingInfoList thinginfo)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + int.Parse(thinginfo.mapX) * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - int.Parse(thinginfo.mapY) * 10;
            Vector3 v3 = new Vector3(x, y, 0);
            return v3;
        }

        /// <summary>
        /// Same conversion for an area show point.
        /// </summary>
        public Vector3 GetMapShowPointPosition(AreaShowPointList showpoint)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + int.Parse(showpoint.mapX) * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - int.Parse(showpoint.mapY) * 10;
            Vector3 v3 = new Vector3(x, y, 0);
            return v3;
        }


        /// <summary>
        /// 获取地图位置父节点坐标
        /// </summary>
        public Vector3 GetMapParentPosition(StarPoint sp)
        {
            // Equals the negated GetMapPosition multiplied by littleMapRate, which is the offset
            // that brings that cell to the parent's origin. Example: on a 40x30 map, sp(3,4) gives
            // (320, -240).
            float x = GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 * littleMapRate - sp.y * 10 * littleMapRate;
            float y = -GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 * littleMapRate + sp.x * 10 * littleMapRate;
            Vector3 v3 = new Vector3(x, y, 0);
            return v3;
        }

        /// <summary>
        /// 锚定起始位置
        /// </summary>
        public void AnchorStartPoint()
        {
            if (startPoint != null)
            {
                // Dividing by 2 cancels littleMapRate, and multiplying by the current scale keeps
                // the start at the parent's origin at any zoom. Example: at scale 0.5, (320,-240)
                // becomes (80,-60), which is -(-160,120)*0.5.
                imgMap.transform.localPosition = GetMapParentPosition(startPoint) * imgMap.transform.localScale.x / 2;
            }
            else
            {
                TipDialodSureOpenScanle();
            }
        }

        /// <summary>
        ///  摧毁点组件下的所有孩子
        /// </summary>
        public void DestoryPointGroupChild()
        {
            GameObject goDes = null;
            // Each child is detached before Destroy because Destroy takes effect only at the end
            // of the frame. Without the detach, childCount would not drop and the loop would not
            // end.
            while (goPointGroup.transform.childCount > 0)
            {
                goDes = goPointGroup.transform.GetChild(0).gameObject;
                goDes.transform.SetParent(null);
                Destroy(goDes);
            }
        }


        public void OnClickVuforiaImage(GameObject go)
        {
            SetGuideScaleCancle();
            VuforiaImageInfoList vuforiaInfo = GetVufImageByID(go.name);
            // Only entries with a non-empty image address open the popup; unknown ids do nothing.
            if (vuforiaInfo != null && vuforiaInfo.vuforiaImage != string.Empty)
            {
                goVufImagePanel.SetActive(true);
                // The popup takes the marker's id as its name so that OnClickGoToVufImageAimPlace,
                // when handed the popup, can look the entry up.
                goVufImagePanel.name = go.name;
                GameEntry.ImageDownLoadHelper.DownLoadImage(vuforiaInfo.vuforiaImage, goVufImage);
            }
        }

        /// <summary>
        /// Linear search by id that returns the first match, or null when none matches.
        /// </summary>
        VuforiaImageInfoList GetVufImageByID(string vid)
        {
            VuforiaImageInfoList retInfo = null;
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count; i++)
            {
                if (GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].id == vid)
                {
                    retInfo = GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i];
                    break;
                }
            }
            return retInfo;

        }

        public void OnClickCloseVufPane()
        {
            // Replaces the downloaded picture with a fixed UI sprite before the popup is hidden.
            ResourceUtility.LoadUISprite("Common/bga001.png", goVufImage, false);
            goVufImagePanel.SetActive(false);
        }

        public void OnClickDetImage(GameObject go)
        {
            SetGuideScaleCancle();
            // The marker's name encodes its kind and id; a null result (no match) leaves the popup
            // closed.
            string[] marketInfo = GetDestailInfoList(go.name);
            if (marketInfo != null)
            {
                goDetImagePanel.SetActive(true);
                goDetImagePanel.name = go.name;
                txtMarketDetName.text = marketInfo[0];
                txtMarketDetInfo.text = marketInfo[1];
                // Title width is estimated at 55 units per character.
                txtMarketTitleLenth = marketInfo[0].Length * 55;
                // Titles over eight characters start at x=0 and scroll after a one-second pause;
                // shorter titles are centred in a 440-wide box. Example: a four-character title is
                // 220 wide and sits at (440-220)/2 = 110.
                if (marketInfo[0].Length > 8)
                {
                    txtMarketDetName.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    marketTitleNeedRoll = true;
                    marketRollwaitTime = 1;
                }
                else
                {
                    txtMarketDetName.gameObject.transform.localPosition = new Vector3((440 - txtMarketTitleLenth) / 2, 0, 0);
                    marketTitleNeedRoll = false;
                }


            }
        }

        /// <summary>
        /// Estimated title width, set by OnClickDetImage and used as the point where scrolling
        /// wraps.
        /// </summary>
        private float txtMarketTitleLenth = 0;
        private bool marketTitleNeedRoll = false;
        /// <summary>
        /// Seconds left before scrolling starts; it is reset to 1 only when a detail popup opens.
        /// </summary>
        private float marketRollwaitTime = 1;
        /// <summary>
        /// 滚动文字
        /// </summary>
        private void RollMarketTitle(float elapseSeconds, float realElapseSeconds)
        {
            if (marketTitleNeedRoll)
            {
                if (marketRollwaitTime > 0)
                {
                    marketRollwaitTime -= elapseSeconds;
                }
                else
                {
                    // Moves the title left by 100 units per second of game time.
                    txtMarketDetName.gameObject.transform.localPosition = new Vector3(txtMarketDetName.gameObject.transform.localPosition.x - 100 * elapseSeconds, 0, 0);
                    // Once the whole title has passed the left edge, it restarts at x=440 and the
                    // pause is not repeated. Example: a ten-character title is 550 wide, so it
                    // moves from 0 for 5.5 seconds before it jumps.
                    if (-txtMarketDetName.gameObject.transform.localPosition.x >=  txtMarketTitleLenth)
                    {
                        txtMarketDetName.gameObject.transform.localPosition = new Vector3(440, 0, 0);
                    }
                }
            }

        }

        string[] GetDestailInfoList(string vid)
        {
            // The kind is chosen by Contains, tested in the order "thing", "mthin", then any other
            // name, which is treated as an area. Every prefix is five characters, so Substring(5)
            // yields the id; a name shorter than five characters throws.
            bool bthing = vid.Contains("thing");
            string did = vid.Substring(5);

            string[] retInfo = null;
            if (bthing)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                    {
                        if (did == GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id)
                        {
                            string[] tempInfo = { GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].thingName,
                            GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].textIntroduction
                        };
                            retInfo = tempInfo;
                            return retInfo;
                        }
                    }
                }
            }
            else if (vid.Contains("mthin"))
            {
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; j++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].id == did)
                    {
                        string[] tempInfo = { GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].thingName,
                            GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].textIntroduction
                        };
                        retInfo = tempInfo;
                        return retInfo;
                    }
                }
            }
            else
            {
                // The area lookup returns the area name and its text introduction.
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id == did)
                    {
                        string[] tempInfo = { GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName,
                            GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].textIntroduction
                        };
                        retInfo = tempInfo;
                        return retInfo;
                    }
                }
            }

            // Null when no entry of the chosen kind has that id.
            return null;
        }

        /// <summary>
        /// Steps the zoom from 2 to 1 to 0.5, halving the position so the map point at the parent's
        /// origin stays in place; at 0.5 or any other scale nothing changes.
        /// </summary>
        public void OnClickReduce()
        {
            if (imgMap.transform.localScale.x == 2)
            {
                imgMap.transform.localScale = Vector3.one;
                imgMap.transform.localPosition = imgMap.transform.localPosition / 2;
            }
            else if (imgMap.transform.localScale.x == 1)
            {
                imgMap.transform.localScale = Vector3.one * 0.5f;
                imgMap.transform.localPosition = imgMap.transform.localPosition / 2;
            }
        }

        /// <summary>
        /// Steps the zoom from 0.5 to 1 to 2, doubling the position for the same reason; at 2
        /// nothing changes.
        /// </summary>
        public void OnClickAdd()
        {
            if (imgMap.transform.localScale.x == 0.5f)
            {
                imgMap.transform.localScale = Vector3.one;
                imgMap.transform.localPosition = imgMap.transform.localPosition * 2;
            }
            else if (imgMap.transform.localScale.x == 1)
            {
                imgMap.transform.localScale = Vector3.one * 2;
                imgMap.transform.localPosition = imgMap.transform.localPosition * 2;
            }
        }

        public void OnClickCloseDetPane()
        {
            goDetImagePanel.SetActive(false);
            txtMarketDetName.text = string.Empty;
            txtMarketDetInfo.text = string.Empty;
        }


        /// <summary>
        /// SetGuideScaleCancle runs after Close so that guide mode and the loaded recognition
        /// prefab are undone.
        /// </summary>
        public void OnClickCloseBtn()
        {
            Close();
            SetGuideScaleCancle();
        }

        public void OnClickBtnCenter()
        {
            AnchorStartPoint();
        }

        public void OnClickBtnCommend()
        {
            GameEntry.UI.OpenUIForm(UIFormId.CommendForm);
        }

        /// <summary>
        /// Counts refreshRoadPointLeastTime down by the frame time and resets it to the base time
        /// once it drops below zero.
        /// </summary>
        void RefreshRoadWay(float elapseSeconds, float realElapseSeconds)
        {
            refreshRoadPointLeastTime -= elapseSeconds;
            if (refreshRoadPointLeastTime < 0)
            {
                refreshRoadPointLeastTime = refreshRoadPointTime;
            }
        }

        void OnAndroidImageCheckEvent(object sender, GameEventArgs e)
        {
            // Events that arrive while the form is hidden are ignored.
            if (!base.gameObject.activeInHierarchy)
            {
                return;
            }
            AndroidImageCheckEventArgs ne = (AndroidImageCheckEventArgs)e;
            // Only positions for the market shown on the map are used; the ids are compared as
            // text.
            if (GameEntry.GameData.aCurrentMarketMap.id.ToString() == ne._marketId)
            {
                // The 3D position becomes a grid cell: z gives the row and x the column, and the
                // int cast truncates toward zero. Example: (12.7, 0, 4.2) gives StarPoint(4, 12).
                startPoint = new StarPoint((int)ne._postion.z, (int)ne._postion.x);
                // With no target, only the start marker moves; with a target, the route is redrawn
                // from the new position.
                if (endPoint == null)
                {
                    goGStart.SetActive(true);
                    goGStart.transform.localPosition = GetMapPosition(startPoint);
                }
                else
                {
                    InitWay(false, endPoint);
                }

                if (gameObject.activeInHierarchy)
                {
                    SetGuideScaleCancle();
                }
                //触发动作
                AnchorStartPoint();
                // Collects the AR content for the recognised sign into imageThings, which
                // ShowImageArContent spawns if the user confirms the dialog.
                InitSignByChange(ne._marketId, ne._signName);
                // Confirm shows the AR content; cancel runs the empty handler fu.
                GameEntry.UI.OpenDialog(new DialogParams
                {
                    Mode = 2,
                    Message = GameEntry.Localization.GetString("MapPlayForm.SeeArContent"),
                    ConfirmText = GameEntry.Localization.GetString("MapPlayForm.SeeArOK"),
                    OnClickConfirm = ShowImageArContent,
                    CancelText = GameEntry.Localization.GetString("MapPlayForm.SeeArCancle"),
                    OnClickCancel = fu
                });
            }
        }

        /// <summary>
        /// Empty cancel handler for the AR prompt.
        /// </summary>
        static GameFrameworkAction<object> fu = (obj) =>
        {

        };

        /// <summary>
        /// Asks the user to start scanning; confirm runs OnSureOpenCanle and cancel runs the empty
        /// fv.
        /// </summary>
        void TipDialodSureOpenScanle()
        {
            GameEntry.UI.OpenDialog(new DialogParams
            {
                Mode = 2,
                Message = GameEntry.Localization.GetString("MapPlayForm.OpenCanleTip"),
                ConfirmText = GameEntry.Localization.GetString("Dialog.ConfirmButton"),
                OnClickConfirm = OnSureOpenCanle,
                CancelText = GameEntry.Localization.GetString("Dialog.CancelButton"),
                OnClickCancel = fv
            });
        }

        static GameFrameworkAction<object> fv = (obj) =>
        {

        };

        public void ShowImageArContent(object obj)
        {
            // Content is shown only when the package check passes; otherwise CheckBuyShowTip has
            // already opened the purchase prompt.
            if (!CheckBuyShowTip())
            {
                return;
            }
            goDetImagePanel.SetActive(false);
            txtMarketDetName.text = string.Empty;
            txtMarketDetInfo.text = string.Empty;
            // With no sign recognised yet, nothing spawns and the AR form stays closed; an empty
            // list still opens it.
            if (imageThings != null)
            {
                for (int i = 0; i < imageThings.Count; i++)
                {
                    MapThingCommon mapthing = InitThing1001IOSByChange(imageThings[i]);
                }
                GameEntry.UI.OpenUIForm(UIFormId.ARContentPlayForm);
            }
        }

        static GameFrameworkAction<object> fw = (obj) =>
        {

        };

        /// <summary>
        /// Closes both popups and enters guide mode.
        /// </summary>
        public void OnSureOpenCanle(object obj)
        {
            goDetImagePanel.SetActive(false);
            goVufImagePanel.SetActive(false);
            OnClickOpenGuide();
        }

        /// <summary>
        /// 初始化一个引导点
        /// </summary>
        public void InitSignByChange(string currentMid, string currentLocName)
        {
            // The shared parent is reset to the world origin with no rotation before items are
            // spawned under it.
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            GameEntityCompment.Instances.tempSignParent.transform.position = Vector3.zero;
            // Three lookups are tried in order, each only when the one before found nothing; the
            // result is kept even when all three are empty.
            List<ThingInfoList> itemList = GameEntry.AugmentedRealityComponent.GetAimPlaceContentByChange(currentMid, currentLocName);
            if (itemList.Count == 0)
            {
                itemList = GameEntry.AugmentedRealityComponent.GetAimPlaceContentByMarketThingChange(currentMid, currentLocName);
            }
            if (itemList.Count == 0)
            {
                itemList = GameEntry.AugmentedRealityComponent.GetAimPlaceGroupContentByChange(currentMid, currentLocName);
            }
            imageThings = itemList;
        }

        public void OnClickGoToArContentAimPlace(GameObject go)
        {
            goDetImagePanel.SetActive(false);
            txtMarketDetName.text = string.Empty;
            txtMarketDetInfo.text = string.Empty;
            Debug.Log("AimPlace:" + go.name);
            // Positions come back as [mapX, mapY], and StarPoint takes the row (mapY) first.
            // Example: mapX "12" and mapY "7" give StarPoint(7, 12).
            string[] destailInfo = GetDestailInfoPos(go.name);
            Debug.Log(destailInfo[0] + "," + destailInfo[1]);
            InitWay(false, new StarPoint(int.Parse(destailInfo[1]), int.Parse(destailInfo[0])));
        }

        public void OnClickGoToVufImageAimPlace(GameObject go)
        {
            ResourceUtility.LoadUISprite("Common/bga001.png", goVufImage, false);
            goVufImagePanel.SetActive(false);
            Debug.Log("AimPlace:" + go.name);
            // The popup's name is the image id, so the clicked object's name finds the entry; posY
            // is the row and posX the column.
            VuforiaImageInfoList vuforiaInfo = GetVufImageByID(go.name);
            Debug.Log(vuforiaInfo.posX + "," + vuforiaInfo.posY);
            InitWay(false, new StarPoint(int.Parse(vuforiaInfo.posY), int.Parse(vuforiaInfo.posX)));
        }

        public void OnClickShowArContent(GameObject go)
        {
            if (!CheckBuyShowTip())
            {
                return;
            }
            goDetImagePanel.SetActive(false);
            txtMarketDetName.text = string.Empty;
            txtMarketDetInfo.text = string.Empty;
            Debug.Log("ShowAr:" + go.name);
            // For an area key, the list holds one item built from the area. Each item is spawned
            // before the AR form opens.
            var thinglist = GetThingInfoPos(go.name);
            for (int i = 0; i < thinglist.Count; i++)
            {
                MapThingCommon mapthing = InitThing1001IOSByChange(thinglist[i]);
            }
            GameEntry.UI.OpenUIForm(UIFormId.ARContentPlayForm);
        }

        public void OnClickOpenGuide()
        {
            GoBtnOpenGuide.SetActive(false);
            GoBtnCancleGuide.SetActive(true);
            btnClose.SetActive(false);
            // The main UI is moved 450 units down through AddLocalPositionY, and its height is
            // then reduced by 900.
            goMainUI.transform.GetComponent<RectTransform>().AddLocalPositionY(-450);
            // Converts the screen height to a 1080-wide reference. Example: 1440x2560 gives
            // 2560*1080/1440 = 1920, so guide mode leaves 1020.
            int screenh = Screen.height;
            if (Screen.width != 1080)
            {
                screenh = (int)(Screen.height * 1080f / Screen.width);
            }
            goMainUI.transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, screenh - 900);

            //加载视频识别数据集
            LoadVuf();
        }

        public void OnClickCancleGuide()
        {
            SetGuideScaleCancle();
        }


        /// <summary>
        /// Decodes the name the same way as GetDestailInfoList but returns [mapX, mapY] strings.
        /// For areas it reads the first show point, which exists for every "showp" marker that
        /// InitDetImages creates.
        /// </summary>
        string[] GetDestailInfoPos(string vid)
        {
            bool bthing = vid.Contains("thing");
            string did = vid.Substring(5);

            string[] retInfo = null;
            if (bthing)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                    {
                        if (did == GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id)
                        {
                            string[] tempInfo = { GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].mapX,
                            GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].mapY
                        };
                            retInfo = tempInfo;
                            return retInfo;
                        }
                    }
                }
            }
            else if (vid.Contains("mthin"))
            {
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; j++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].id == did)
                    {
                        string[] tempInfo = { GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].mapX,
                            GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].mapY
                        };
                        retInfo = tempInfo;
                        return retInfo;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id == did)
                    {
                        string[] tempInfo = { GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[0].mapX,
                            GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[0].mapY
                        };
                        retInfo = tempInfo;
                        return retInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 恢复地图比例关闭选择点操作
        /// </summary>
        void SetGuideScaleCancle()
        {
            // Reverses OnClickOpenGuide: the buttons, the origin position and the full reference
            // height are restored.
            btnClose.SetActive(true);
            GoBtnOpenGuide.SetActive(true);
            GoBtnCancleGuide.SetActive(false);
            goMainUI.transform.GetComponent<RectTransform>().localPosition = Vector3.zero;
            int screenh = Screen.height;
            if (Screen.width != 1080)
            {
                screenh = (int)(Screen.height * 1080f / Screen.width);
            }
            goMainUI.transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, screenh);
            //取消「主题游玩」视觉识别
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                // Detaching first removes the prefab from the hierarchy at once, because Destroy
                // completes only at the end of the frame.
                GameEntityCompment.Instances.goVuforiaParent.transform.SetParent(null);
                Destroy(GameEntityCompment.Instances.goVuforiaParent);
            }
        }

        /// <summary>
        /// 添加一个实境内容
        /// </summary>
        MapThingCommon InitThing1001IOSByChange(ThingInfoList item)
        {
            // Each call adds a new clone under tempSignParent; earlier clones are not removed
            // here.
            GameObject aimGameObject = Instantiate(GameEntityCompment.Instances.tempMapThingCommon);

            aimGameObject.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            // World position five units along the camera's forward direction, measured from the
            // world origin rather than from the camera.
            aimGameObject.transform.position = GameEntityCompment.Instances.androidCamera.transform.forward * 5;
            // Yaw in degrees taken from orientation and parsed with the invariant culture.
            aimGameObject.transform.Rotate(new Vector3(0, float.Parse(item.orientation, CultureInfo.InvariantCulture), 0));//设置角度
            MapThingCommon mapThingCommon = aimGameObject.GetComponent<MapThingCommon>();
            mapThingCommon.thingInfoList = item;
            // Inverse of the map scale. Example: a mapRate of "0.5" gives 2.
            mapThingCommon.mapRate = 1 / maprated;
            aimGameObject.SetActive(true);
            return mapThingCommon;
        }

        List<ThingInfoList> GetThingInfoPos(string vid)
        {
            bool bthing = vid.Contains("thing");
            string did = vid.Substring(5);
            List<ThingInfoList> retList = new List<ThingInfoList>();
            if (bthing)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                    {
                        if (did == GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id)
                        {
                            retList.Add(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j]);
                            return retList;
                        }
                    }
                }
            }
            else if (vid.Contains("mthin"))
            {
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; j++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[j].id == did)
                    {

                        retList.Add(GameEntry.GameData.currentMarketMapInfo.thingInfoList[j]);
                        return retList;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id == did)
                    {
                        // For an area, a new ThingInfoList is built with orientation "0", a fixed
                        // id and the area's aimGroupInfo, so InitThing1001IOSByChange can spawn it
                        // like a thing.
                        ThingInfoList aInfo = new ThingInfoList();
                        aInfo.orientation = "0";
                        aInfo.id = "00001";
                        aInfo.aimGroupInfo = GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].aimGroupInfo;
                        retList.Add(aInfo);
                        return retList;
                    }
                }
            }

            // Null when no entry matches; a returned list always holds exactly one item.
            return null;
        }

        void UpdateArrow()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // When the device is tilted (|x|+|y| of the attitude above 0.3), the heading is
                // the negated Y Euler angle of CameraRotation; otherwise the attitude's z times
                // 180 is used.
                if (Mathf.Abs(Input.gyro.attitude.x) + Mathf.Abs(Input.gyro.attitude.y) > 0.3f)
                {
                    Quaternion rot = CameraRotation();
                    // remark3 is parsed as an integer and added to the heading in degrees;
                    // non-integer text throws on every frame.
                    goGStart.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -Vector3.Dot(Vector3.up, rot.eulerAngles) + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
                }
                else
                {
                    goGStart.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Input.gyro.attitude.z * 180 + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone the compass true heading is negated and the same remark3 offset is
                // added.
                goGStart.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -Input.compass.trueHeading + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
            }
        }

        /// <summary>
        /// Android only: enables the gyroscope at 60 updates per second and keeps the screen awake.
        /// </summary>
        public void StartInitGyro()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Input.gyro.enabled = true;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                Input.gyro.updateInterval = 1f / 60;
            }
        }

        /// <summary>
        /// Unity calls this when focus changes. On regaining focus, the gyroscope and wake settings
        /// are restored on every platform, and the compass as well on iPhone.
        /// </summary>
        void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                Input.gyro.enabled = true;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                Input.gyro.updateInterval = 1f / 60;
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Input.compass.enabled = true;

                }
            }
        }

        /// <summary>
        /// Negates x and y of the gyro attitude and pre-rotates it 90 degrees about X, which gives
        /// the frame whose Y Euler angle UpdateArrow reads.
        /// </summary>
        private Quaternion CameraRotation()//获取陀螺仪的翻转方式
        {
            Quaternion origin = Input.gyro.attitude;
            origin = Quaternion.Euler(90, 0, 0) * new Quaternion(-origin.x, -origin.y, origin.z, origin.w);
            return origin;
        }

        /// <summary>
        /// Any previous prefab is destroyed first so that GameEntityCompment keeps only one. The
        /// new one is loaded by the name anchorImageGroupName and passed to LoadVuforiaTagget.
        /// </summary>
        public void LoadVuf()
        {
            if (GameEntityCompment.Instances.goVuforiaParent != null)
            {
                GameEntityCompment.Instances.goVuforiaParent.transform.SetParent(null);
                Destroy(GameEntityCompment.Instances.goVuforiaParent);
            }
            //加载vuf
            ResourceUtility.LoadUIItem(GameEntry.GameData.aCurrentMarketMap.anchorImageGroupName, LoadVuforiaTagget);
        }


        /// <summary>
        /// Relies on the prefab's child order: child 0 holds a Camera, which is disabled, and
        /// children 3 and 4 are the cloud and local targets.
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

        void StarVuforia()
        {
            // Resets the camera child's local pose.
            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).transform.localPosition = Vector3.zero;
            GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).transform.localRotation = Quaternion.identity;

            // The first child under the cloud target, and under each local target, is raised by
            // 0.3 and scaled to 0.6.
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localPosition = new Vector3(0, 0.3f, 0);
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localRotation = Quaternion.identity;
            GameEntityCompment.Instances.goCloudImageTarget.transform.GetChild(0).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

            for (int i = 0; i < GameEntityCompment.Instances.goLocalImageTarger.transform.childCount; i++)
            {
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localPosition = new Vector3(0, 0.3f, 0);
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.identity;
                GameEntityCompment.Instances.goLocalImageTarger.transform.GetChild(i).GetChild(0).transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }

            GameEntityCompment.Instances.goVuforiaParent.SetActive(true);
            // The data set named by vuforiaDataName is loaded only once the parent is active.
            if (GameEntityCompment.Instances.goVuforiaParent.activeInHierarchy)
            {
                GameEntityCompment.Instances.goVuforiaParent.GetComponent<LoadVuforiaDataSet>().LoadDataSetByName(GameEntry.GameData.aCurrentMarketMap.vuforiaDataName);
            }
        }

        /// <summary>
        /// Returns true when the current market's package is held. Otherwise it opens a purchase
        /// prompt, whose confirm opens GuidePackagesMainForm, and returns false.
        /// </summary>
        public bool CheckBuyShowTip()
        {
            var ret = true;
            if (!GameEntry.GameData.GetMarketPackage(GameEntry.GameData.aCurrentMarketMap.id.ToString()))
            {
                ret = false;
                GameEntry.UI.OpenDialog(new DialogParams
                {
                    Mode = 2,
                    Message = GameEntry.Localization.GetString("MapPlayForm.BuyPackageTip"),
                    ConfirmText = GameEntry.Localization.GetString("Dialog.ConfirmButton"),
                    OnClickConfirm = OnSureGoToBuy,
                    CancelText = GameEntry.Localization.GetString("Dialog.CancelButton"),
                    OnClickCancel = fx
                });
            }
            return ret;
        }

        /// <summary>
        /// Empty cancel handler for the purchase prompt.
        /// </summary>
        static void fx(object userData)
        {
        }

        static void fz(object userData)
        {
        }

        public void OnSureGoToBuy(object obj)
        {
            GameEntry.UI.OpenUIForm(UIFormId.GuidePackagesMainForm);
        }

        public void OnClickButtonScannWhat()
        {
            GameEntry.UI.OpenUIForm(UIFormId.ScanningWhatForm);
        }

        #region 搜索模块

        /// <summary>
        /// Search results panel, item template, item parent and input field.
        /// </summary>
        public GameObject goSearchPanel;
        public GameObject goSearchItem;
        public GameObject goSearchItemParent;
        public InputField goSearchInput;

        public void OnSearchValueChange()
        {
            string searchValue = goSearchInput.text;
            // Input that is empty or only whitespace hides the panel.
            if (searchValue.Trim() == string.Empty)
            {
                goSearchPanel.SetActive(false);
            }
            else
            {
                List<string[]> searchList = GetValueBySearchValue(searchValue.Trim());
                if (searchList.Count > 0)
                {
                    // Old items are cleared only when there are new matches; with no matches the
                    // panel is only hidden.
                    CommonTools.DestoryChild(goSearchItemParent);
                    goSearchPanel.SetActive(true);
                    for (int i = 0; i < searchList.Count; i++)
                    {
                        GameObject go = Instantiate(goSearchItem);
                        go.transform.SetParent(goSearchItemParent.transform);
                        // Child 1 shows the display name, and the object name keeps the prefixed
                        // key that OnClickFindPlace passes to GetDestailInfoPos.
                        go.transform.GetChild(1).GetComponent<Text>().text = searchList[i][1];
                        go.transform.localScale = Vector3.one;
                        go.name = searchList[i][0];
                        go.SetActive(true);
                    }
                }
                else
                {
                    goSearchPanel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Case-sensitive substring match over the same sources and prefixes as InitDetImages, in
        /// this order: area things, then an area's name when it has a show point, then market-level
        /// things. Each hit is [key, name].
        /// </summary>
        List<string[]> GetValueBySearchValue(string value)
        {
            List<string[]> retInfo = new List<string[]>();

            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
            {
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].thingName.Contains(value))
                    {
                        string[] tempInfo = { "thing" + GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id,
                            GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].thingName
                        };
                        retInfo.Add(tempInfo);
                    }
                }
                if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList.Count > 0 && GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName.Contains(value))
                {
                    string[] tempInfo = { "showp" + GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id,
                        GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName
                    };
                    retInfo.Add(tempInfo);
                }
            }

            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; i++)
            {
                if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].thingName.Contains(value))
                {
                    string[] tempInfo = { "mthin" + GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].id,
                            GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].thingName
                        };
                    retInfo.Add(tempInfo);
                }
            }

            return retInfo;
        }

        public void OnClickFindPlace(GameObject go)
        {
            string aname = go.name;
            // Clears the search text, then routes to the hit's position without moving the map.
            goSearchInput.text = string.Empty;
            string[] destailInfo = GetDestailInfoPos(aname);
            Debug.Log(destailInfo[0] + "," + destailInfo[1]);
            InitWay(false, new StarPoint(int.Parse(destailInfo[1]), int.Parse(destailInfo[0])));
            Debug.Log(aname);
        }


        /// <summary>
        /// 每帧检测返回键的按键情况
        /// </summary>
        public void OnClickEscape()
        {
            // Input.GetKey is true on every frame the key is held, so the three popups are closed
            // on each such frame; on Android the back button reports as Escape.
            if (!Input.GetKey(KeyCode.Escape))
            {
                // 直接return表示返回键没有被按下  
                return;
            }
            else
            {
                goDetImagePanel.SetActive(false);
                goSearchPanel.SetActive(false);
                goVufImagePanel.SetActive(false);
            }
        }

        #endregion

        #region 程序
        /// <summary>
        /// Each frame runs Escape handling, the route countdown, the start-arrow rotation and then
        /// the title scrolling.
        /// </summary>
        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            OnClickEscape();
            RefreshRoadWay(elapseSeconds, realElapseSeconds);

            UpdateArrow();
            RollMarketTitle(elapseSeconds, realElapseSeconds);
        }

        /// <summary>
        /// Releases the subscription made in OnOpen so that a closed form receives no image-check
        /// events and a later open does not add a second handler.
        /// </summary>
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
            //AR
            GameEntry.Event.Unsubscribe(AndroidImageCheckEventArgs.EventId, OnAndroidImageCheckEvent);
        }
        #endregion
    }
}
