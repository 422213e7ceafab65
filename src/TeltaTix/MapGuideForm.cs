/*
 * Shows a zoomable map of the current market with a route, image anchors and labelled detail
 * markers, and a heading arrow on the start marker. OnOpen downloads the map image, sizes it at
 * ten units per map cell, builds all markers from GameData and centres the view on the route's
 * start. Each frame OnUpdate counts down to a route rebuild from the GuideForm passed as userData,
 * rotates the start marker from gyro or compass, and scrolls a long detail title. Clicks on
 * markers find their data again by the GameObject name given when the marker was created.
 */
using GameFramework.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class MapGuideForm : UGuiForm
    {
        public GameObject closebg;
        public RawImage imgMap;
        public GameObject btncenter;
        public GameObject goPointGroup;
        public GameObject goGStart;
        public GameObject goGEnd;
        public GameObject goPoint;
        public GameObject goAnchorGroup;
        public GameObject goTempVufImage;
        public GameObject goVufImagePanel;
        public Image goVufImage;
        public Text txtMarketName;
        public GameObject goDetGroup;
        public GameObject goTempDetImage;
        public GameObject goDetImagePanel;
        public Text txtMarketDetName;
        public Text txtMarketDetInfo;
        /// <summary>
        /// Taken from userData in OnOpen and asked for waypoints on every rebuild; a userData that
        /// is not a GuideForm makes the cast in OnOpen throw.
        /// </summary>
        GuideForm guideForm;
        /// <summary>
        /// First waypoint of the last InitWay call; AnchorStartPoint and the centre button centre
        /// the map on it.
        /// </summary>
        StarPoint startPoint;
        /// <summary>
        /// GetMapParentPosition multiplies by this and AnchorStartPoint divides by 2 again, so with
        /// the value 2 the two cancel.
        /// </summary>
        float littleMapRate = 2f;
        float refreshRoadPointTime = 0.1f;
        /// <summary>
        /// Countdown to the next route rebuild; the starting 20 is replaced by InitWay during
        /// OnOpen before the first update.
        /// </summary>
        float refreshRoadPointLeastTime = 20f;
        /// <summary>
        /// Estimated pixel width of the detail title, 55 per character, used both to centre it and
        /// to know when a scroll has passed.
        /// </summary>
        float txtMarketTitleLenth;
        bool marketTitleNeedRoll;
        /// <summary>
        /// Delay before a long title starts scrolling; reset to one second on each detail click.
        /// </summary>
        float marketRollwaitTime = 1f;

        protected internal override void OnInit(object userData)
        {
            // Hooks the background close area and the centre button once, at form creation, not on
            // each open.
            ListenerExtensions.AddClick(closebg, OnClickCloseBtn);
            ListenerExtensions.AddClick(btncenter, OnClickBtnCenter);
            base.OnInit(userData);
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            guideForm = (GuideForm)userData;
            // The map opens at the smallest zoom step, 0.5; the position set here is replaced by
            // AnchorStartPoint through InitWay(true) below.
            imgMap.transform.localScale = Vector3.one * 0.5f;
            imgMap.transform.localPosition /= 2f;
            // The compass gives the heading UpdateArrow uses on iPhone.
            Input.compass.enabled = true;
            // Ten UI units per map unit, the same factor every position helper uses, so markers
            // line up with the image.
            imgMap.GetComponent<RectTransform>().sizeDelta = new Vector2(GameEntry.GameData.aCurrentMarketMap.mapWidth * 10, GameEntry.GameData.aCurrentMarketMap.mapHeight * 10);
            GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.aCurrentMarketMap.mapSprite, imgMap);
            goVufImagePanel.SetActive(false);
            InitWay(true);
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

        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            // Route rebuild runs before the arrow update so the arrow is turned on the start
            // marker placed this frame.
            RefreshRoadWay(elapseSeconds, realElapseSeconds);
            UpdateArrow();
            RollMarketTitle(elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
        }

        public void InitWay(bool isinit)
        {
            // The end marker and the old intermediate points are cleared first, so a rebuild with
            // fewer points leaves no stale markers.
            goGEnd.SetActive(false);
            DestoryPointGroupChild();
            List<StarPoint> aWayPoint = guideForm.GetWayPoint();
            // With no route only the start point is shown; a non-null but empty list would throw
            // on aWayPoint[0].
            if (aWayPoint == null)
            {
                aWayPoint = new List<StarPoint> { guideForm.GetStartPoint() };
            }
            goGStart.SetActive(true);
            startPoint = aWayPoint[0];
            goGStart.transform.localPosition = GetMapPosition(startPoint);
            if (aWayPoint.Count > 1)
            {
                goGEnd.SetActive(true);
                goGEnd.transform.localPosition = GetMapPosition(aWayPoint[aWayPoint.Count - 1]);
                // The first and last points have their own markers, so only the ones between are
                // instantiated: four waypoints give two point markers.
                for (int i = 1; i < aWayPoint.Count - 1; i++)
                {
                    GameObject go = Instantiate(goPoint);
                    go.transform.SetParent(goPointGroup.transform);
                    go.transform.localPosition = GetMapPosition(aWayPoint[i]);
                    go.transform.localScale = Vector3.one / 2f;
                    go.SetActive(true);
                }
            }
            // Rebuild interval grows with route length: 30 waypoints give 0.1 + 0.3 = 0.4 seconds
            // between rebuilds.
            refreshRoadPointLeastTime = refreshRoadPointTime;
            if (aWayPoint.Count > 1)
            {
                refreshRoadPointLeastTime += aWayPoint.Count / 100f;
            }
            // Only the first build recentres; periodic rebuilds leave the map where the user
            // dragged or zoomed it.
            if (isinit)
            {
                AnchorStartPoint();
            }
        }
        public void InitVufImages()
        {
            txtMarketName.text = GameEntry.GameData.aCurrentMarketMap.mapName;
            // Clears anchors from an earlier open before new ones are added.
            CommonTools.DestoryChild(goAnchorGroup);
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count; i++)
            {
                // A position of exactly "0","0" is treated as unset and gets no marker; the test
                // is a string compare, so "00" still counts as placed.
                if (GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].posX == "0" && GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].posY == "0")
                {
                }
                else
                {
                    GameObject go = Instantiate(goTempVufImage);
                    go.transform.SetParent(goAnchorGroup.transform);
                    go.transform.localPosition = GetMapPosition(GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i]);
                    go.transform.localScale = Vector3.one / 2f;
                    // The id becomes the object name, which OnClickVuforiaImage later passes to
                    // GetVufImageByID.
                    go.name = GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].id;
                    go.SetActive(true);
                }

            }
        }
        public void InitDetImages()
        {
            CommonTools.DestoryChild(goDetGroup);
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
            {
                GameObject go;
                for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                {
                    // Same string test for an unset position as for the image anchors.
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].mapX == "0" && GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].mapY == "0")
                    {
                    }
                    else
                    {
                        go = Instantiate(goTempDetImage);
                        go.transform.SetParent(goDetGroup.transform);
                        go.transform.localPosition = GetMapThingPosition(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j]);
                        go.transform.localScale = Vector3.one / 2f;
                        go.transform.GetChild(0).GetComponent<Text>().text = SplitStringWithPoint(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].thingName);
                        // Both prefixes, "thing" and "showp", are five characters long, so
                        // GetDestailInfoList can strip either with Substring(5).
                        go.name = "thing" + GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id;
                        go.SetActive(true);
                    }
                }
                // Only the first show point of an area gets a label, and only when its position is
                // set.
                if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList.Count > 0)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[0].mapX == "0" && GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[0].mapY == "0")
                    {
                    }
                    else
                    {
                        go = Instantiate(goTempDetImage);
                        go.transform.SetParent(goDetGroup.transform);
                        go.transform.localPosition = GetMapShowPointPosition(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaShowPointList[0]);
                        go.transform.localScale = Vector3.one / 2f;
                        go.transform.GetChild(0).GetComponent<Text>().text = SplitStringWithPoint(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName);
                        go.name = "showp" + GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id;
                        go.SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps labels to four characters: "ABCDEFG" becomes "ABCD...", while "ABCD" stays as is.
        /// </summary>
        string SplitStringWithPoint(string strValue)
        {
            string newstr;
            if (strValue.Length <= 4)
            {
                newstr = strValue;
            }
            else
            {
                newstr = strValue.Substring(0, 4) + "...";
            }
            return newstr;
        }
        /// <summary>
        /// Puts the map centre at the origin, with sp.y running right and sp.x running down: for a
        /// 100 by 80 map, x 10 and y 20 give (-500 + 200, 400 - 100) = (-300, 300).
        /// </summary>
        public Vector3 GetMapPosition(StarPoint sp)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + sp.y * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - sp.x * 10;
            Vector3 v3 = new Vector3(x, y, 0f);
            return v3;
        }
        /// <summary>
        /// Unlike StarPoint, posX drives the horizontal axis here; int.Parse throws FormatException
        /// if a coordinate is not a whole number.
        /// </summary>
        public Vector3 GetMapPosition(VuforiaImageInfoList vufimage)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + int.Parse(vufimage.posX) * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - int.Parse(vufimage.posY) * 10;
            Vector3 v3 = new Vector3(x, y, 0f);
            return v3;
        }
        public Vector3 GetMapThingPosition(ThingInfoList thinginfo)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + int.Parse(thinginfo.mapX) * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - int.Parse(thinginfo.mapY) * 10;
            Vector3 v3 = new Vector3(x, y, 0f);
            return v3;
        }
        public Vector3 GetMapShowPointPosition(AreaShowPointList showpoint)
        {
            float x = -GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 + int.Parse(showpoint.mapX) * 10;
            float y = GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 - int.Parse(showpoint.mapY) * 10;
            Vector3 v3 = new Vector3(x, y, 0f);
            return v3;
        }
        /// <summary>
        /// Gives the negated GetMapPosition times littleMapRate: the 100 by 80 example point gives
        /// (600, -600).
        /// </summary>
        public Vector3 GetMapParentPosition(StarPoint sp)
        {
            float x = GameEntry.GameData.aCurrentMarketMap.mapWidth * 5 * littleMapRate - sp.y * 10 * littleMapRate;
            float y = -GameEntry.GameData.aCurrentMarketMap.mapHeight * 5 * littleMapRate + sp.x * 10 * littleMapRate;
            Vector3 v3 = new Vector3(x, y, 0f);
            return v3;
        }
        public void AnchorStartPoint()
        {
            // After the divide by 2 the result is the negated marker position times the current
            // zoom: (300, -300) at scale 1 and (150, -150) at scale 0.5 for the example point.
            imgMap.transform.localPosition = GetMapParentPosition(startPoint) * imgMap.transform.localScale.x / 2f;
        }
        /// <summary>
        /// Each child is detached before Destroy because Destroy only takes effect at the end of
        /// the frame; without SetParent(null) childCount would stay the same and the loop would
        /// never end.
        /// </summary>
        public void DestoryPointGroupChild()
        {
            GameObject go = null;
            while (goPointGroup.transform.childCount > 0)
            {
                go = goPointGroup.transform.GetChild(0).gameObject;
                go.transform.SetParent(null);
                Destroy(go);
            }
        }
        /// <summary>
        /// Looks up the anchor by its object name; an unknown id or an empty image path leaves the
        /// panel closed.
        /// </summary>
        public void OnClickVuforiaImage(GameObject go)
        {
            VuforiaImageInfoList vuforiaImageInfoList = GetVufImageByID(go.name);
            if (vuforiaImageInfoList != null)
            {
                if (vuforiaImageInfoList.vuforiaImage != string.Empty)
                {
                    goVufImagePanel.SetActive(true);
                    GameEntry.ImageDownLoadHelper.DownLoadImage(vuforiaImageInfoList.vuforiaImage, goVufImage);
                }
            }
        }
        /// <summary>
        /// Linear search that returns the first entry with a matching id, or null when none
        /// matches.
        /// </summary>
        VuforiaImageInfoList GetVufImageByID(string vid)
        {
            VuforiaImageInfoList vif = null;
            for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count; i++)
            {
                if (GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].id == vid)
                {
                    vif = GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i];
                    break;
                }
            }
            return vif;
        }
        public void OnClickCloseVufPane()
        {
            // A bundled sprite replaces the downloaded picture before the panel hides, so the
            // panel does not keep the last downloaded image.
            ResourceUtility.LoadUISprite("Common/bga001.png", goVufImage, false);
            goVufImagePanel.SetActive(false);
        }

        /// <summary>
        /// Fills the detail panel for a clicked label and sets whether its title must scroll.
        /// </summary>
        public void OnClickDetImage(GameObject go)
        {
            string[] strMarketDetInfo = GetDestailInfoList(go.name);
            if (strMarketDetInfo != null)
            {
                goDetImagePanel.SetActive(true);
                txtMarketDetName.text = strMarketDetInfo[0];
                txtMarketDetInfo.text = strMarketDetInfo[1];
                txtMarketTitleLenth = strMarketDetInfo[0].Length * 55;
                // Titles over eight characters scroll from x = 0; shorter ones are centred in a
                // 440-wide area: five characters give 275, placed at (440 - 275) / 2 = 82.5.
                if (strMarketDetInfo[0].Length > 8)
                {
                    txtMarketDetName.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    marketTitleNeedRoll = true;
                    marketRollwaitTime = 1f;
                }
                else
                {
                    txtMarketDetName.gameObject.transform.localPosition = new Vector3((440 - txtMarketTitleLenth) / 2, 0, 0);
                    marketTitleNeedRoll = false;
                }
            }
        }
        /// <summary>
        /// After the one-second wait the title moves left 100 units per second; once it has moved
        /// its whole estimated width it jumps to x = 440 and scrolls in again, and the wait is not
        /// repeated.
        /// </summary>
        void RollMarketTitle(float elapseSeconds, float realElapseSeconds)
        {
            if (marketTitleNeedRoll)
            {
                if (marketRollwaitTime > 0f)
                {
                    marketRollwaitTime -= elapseSeconds;
                }
                else
                {
                    txtMarketDetName.gameObject.transform.localPosition = new Vector3(txtMarketDetName.gameObject.transform.localPosition.x - 100f * elapseSeconds, 0, 0);
                    // With ten characters the width is 550, so the first pass from x = 0 ends
                    // after 5.5 seconds of scrolling.
                    if (-txtMarketDetName.gameObject.transform.localPosition.x >= txtMarketTitleLenth)
                    {
                        txtMarketDetName.gameObject.transform.localPosition = new Vector3(440f, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the name and introduction of the thing or area named by a marker, or null when
        /// no id matches; names shorter than five characters make Substring throw.
        /// </summary>
        string[] GetDestailInfoList(string vid)
        {
            // Names holding "thing" are searched as things, all others as areas.
            bool isthing = vid.Contains("thing");
            string strID = vid.Substring(5);
            string[] strList = null;
            if (isthing)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; j++)
                    {
                        if (strID == GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].id)
                        {
                            strList = new string[] { GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].thingName, GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[j].textIntroduction };
                            return strList;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].id == strID)
                    {
                        strList = new string[] { GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].areaName, GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].textIntroduction };
                        return strList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Steps down the zoom 2 to 1 to 0.5 and does nothing at 0.5; the position is halved with
        /// the scale, since the centred point's offset is proportional to scale. The exact float
        /// tests hold because the scale is only ever set to these three values here.
        /// </summary>
        public void OnClickReduce()
        {
            if (imgMap.transform.localScale.x == 2f)
            {
                imgMap.transform.localScale = Vector3.one;
                imgMap.transform.localPosition /= 2f;
            }
            else if (imgMap.transform.localScale.x == 1f)
            {
                imgMap.transform.localScale = Vector3.one * 0.5f;
                imgMap.transform.localPosition /= 2f;
            }
        }
        /// <summary>
        /// Mirror of OnClickReduce, stepping 0.5 to 1 to 2 and doubling the position with the
        /// scale.
        /// </summary>
        public void OnClickAdd()
        {
            if (imgMap.transform.localScale.x == 0.5f)
            {
                imgMap.transform.localScale = Vector3.one;
                imgMap.transform.localPosition *= 2f;
            }
            else if (imgMap.transform.localScale.x == 1f)
            {
                imgMap.transform.localScale = Vector3.one * 2f;
                imgMap.transform.localPosition *= 2f;
            }
        }

        /// <summary>
        /// Clears both texts so a later click starts with empty fields.
        /// </summary>
        public void OnClickCloseDetPane()
        {
            goDetImagePanel.SetActive(false);
            txtMarketDetName.text = string.Empty;
            txtMarketDetInfo.text = string.Empty;
        }

        public void OnClickCloseBtn()
        {
            Close();
        }

        public void OnClickBtnCenter()
        {
            AnchorStartPoint();
        }
        /// <summary>
        /// Opens the CommendForm with no user data.
        /// </summary>
        public void OnClickBtnCommend()
        {
            GameEntry.UI.OpenUIForm(UIFormId.CommendForm, null);
        }

        /// <summary>
        /// When the countdown expires the route is rebuilt without recentring; InitWay then
        /// replaces the 0.1 reset with its own length-based interval.
        /// </summary>
        void RefreshRoadWay(float elapseSeconds, float realElapseSeconds)
        {
            refreshRoadPointLeastTime -= elapseSeconds;
            if (refreshRoadPointLeastTime < 0f)
            {
                refreshRoadPointLeastTime = refreshRoadPointTime;
                InitWay(false);
            }
        }
        /// <summary>
        /// Only Android and iPhone turn the start marker; on other platforms its rotation is left
        /// unchanged. remark3 is parsed every frame and added as an angle in degrees.
        /// </summary>
        void UpdateArrow()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // When the device is tilted enough that the attitude's |x| + |y| exceeds 0.3, the
                // corrected rotation is used; otherwise the attitude's z component times 180 is
                // used.
                if (Mathf.Abs(Input.gyro.attitude.x) + Mathf.Abs(Input.gyro.attitude.y) > 0.3f)
                {
                    // The dot product with Vector3.up takes just the y component of the Euler
                    // angles, the turn about the vertical axis.
                    Quaternion quate = CameraRotation();
                    goGStart.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -Vector3.Dot(Vector3.up, quate.eulerAngles) + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
                }
                else
                {
                    goGStart.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Input.gyro.attitude.z * 180f + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // trueHeading is in degrees clockwise from true north, while a positive UI z
                // rotation turns counter-clockwise, hence the minus sign.
                goGStart.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -Input.compass.trueHeading + int.Parse(GameEntry.GameData.currentMarketMapInfo.remark3)));
            }
        }
        //在开始游戏的时候将陀螺仪初始化
        public void StartInitGyro()
        {
            // Turns on the gyro at 60 updates per second and sets sleepTimeout to -1, the
            // never-sleep value, on Android only.
            if (Application.platform == RuntimePlatform.Android)
            {
                Input.gyro.enabled = true;
                Screen.sleepTimeout = -1;
                Input.gyro.updateInterval = 1f / 60f;
            }
        }
        //当程序重新示意对焦的时候将陀螺仪初始化
        void OnApplicationFocus(bool focus)
        {
            // On regaining focus the gyro is turned on again on every platform, but the compass
            // only on iPhone.
            if (focus)
            {
                Input.gyro.enabled = true;
                Screen.sleepTimeout = -1;
                Input.gyro.updateInterval = 1f / 60f;
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Input.compass.enabled = true;
                }
            }
        }
        //陀螺仪矫正方程
        private Quaternion CameraRotation()
        {
            Quaternion quaternion = Input.gyro.attitude;
            // Negating x and y and turning 90 degrees about x is the common conversion of the
            // device attitude into Unity's left-handed frame, with the phone held upright.
            quaternion = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(-quaternion.x, -quaternion.y, quaternion.z, quaternion.w);
            return quaternion;
        }
    }
}
