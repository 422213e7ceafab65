/*
 * Runs a four-runner race and declares the event messages passed through Game Framework's event
 * component. RacingLogic listens for prepare, start and form-close events. Prepare puts every
 * runner back at x = 0 with its animator set to 0. Start picks a weighted-random winner and fills
 * per-segment speeds so that runner crosses first. Update then moves the runners and ranks them as
 * they pass x = 30, and the fourth finisher fires MatchOverEventArgs with the winner's 1-based
 * number. Each args class pairs a type-derived EventId with the data fields its publisher fills in
 * through the constructor.
 */
using UnityEngine;
using GameFramework.Event;
using GameFramework.Resource;

namespace TeltaTix
{
    /// <summary>
    /// Subscribes in Start and unsubscribes in OnDestroy, so its handlers are registered only while
    /// this component exists.
    /// </summary>
    public class RacingLogic : MonoBehaviour
    {

        /// <summary>
        /// Runner objects, each moving along its local x axis; each needs a child at index 0 with
        /// an Animator. playerRanking and playerSpeed are fixed at four entries, so this array is
        /// expected to hold four runners.
        /// </summary>
        public GameObject[] goPlayers;
        /// <summary>
        /// Finish place per runner: 0 while still running, then 1 to 4 once it crosses x = 30. A
        /// non-zero entry stops that runner from moving or being ranked again.
        /// </summary>
        public int[] playerRanking;
        /// <summary>
        /// Speed rows for the chosen winner, one value per 10-unit segment. Their times over 30
        /// units range from 5.0 s ({6,6,6}: 10/6 × 3) to about 5.33 s ({5,6,6}: 2 + 1.67 + 1.67).
        /// </summary>
        public int[,] firstRanking = { { 5, 6, 6 }, { 6, 6, 5 }, { 6, 6, 6 }, { 6, 5, 6 } };
        /// <summary>
        /// Speed rows for the other runners. The quickest, {6,5,5} at 1.67 + 2 + 2 ≈ 5.67 s, is
        /// still slower than the slowest winner row, so the chosen runner finishes first. The
        /// others' order comes from the rows they drew.
        /// </summary>
        public int[,] otherRanking = { { 6, 6, 4 }, { 5, 4, 6 }, { 4, 5, 6 }, { 6, 5, 4 }, { 5, 5, 5 }, { 4, 5, 5 }, { 6, 5, 5 } };
        /// <summary>
        /// Speeds in units per second, indexed [runner, segment]. Start fills defaults and
        /// RacingStart overwrites all four rows from the tables above.
        /// </summary>
        public int[,] playerSpeed;
        /// <summary>
        /// Zero-based index of the first finisher; it is reported as firstPlayer + 1 in
        /// MatchOverEventArgs.
        /// </summary>
        public int firstPlayer;
        /// <summary>
        /// Gates both the movement in Update and a second RacingStart while a race is on.
        /// </summary>
        bool isRunning = false;
        /// <summary>
        /// Number of runners that have finished so far; the value after incrementing becomes that
        /// runner's place.
        /// </summary>
        int ranking = 0;

        private void Start()
        {
            // The arrays are allocated here, before any match event can arrive through the
            // subscriptions that follow.
            playerRanking = new int[4];
            playerSpeed = new int[,] { { 5, 6, 6 }, { 6, 6, 4 }, { 5, 6, 5 }, { 4, 5, 6 } };
            GameEntry.Event.Subscribe(MatchStartEventArgs.EventId, OnMatchStartEvent);
            GameEntry.Event.Subscribe(MatchFormCloseEventArgs.EventId, OnMatchFormCloseEvent);
            GameEntry.Event.Subscribe(MatchPrepareEventArgs.EventId, OnMatchPrepareEvent);
        }

        // Update is called once per frame
        void Update()
        {
            // While no race is running, runners stay where they are.
            if (isRunning)
            {
                for (int i = 0; i < goPlayers.Length; i++)
                {
                    if (playerRanking[i] == 0)
                    {
                        // The segment index is the integer part of x / 10: x in [0,10) reads speed
                        // column 0, [10,20) column 1 and [20,30) column 2. For example, x = 14.2
                        // reads playerSpeed[i,1]. The step is speed × Time.deltaTime, so progress
                        // does not depend on frame rate.
                        goPlayers[i].transform.transform.localPosition += new Vector3(playerSpeed[i, (int)(goPlayers[i].transform.transform.localPosition.x / 10)] * Time.deltaTime, 0, 0);
                    }
                }
                // Ranking is a separate pass after every runner has moved, so runners that cross
                // in the same frame are ranked in index order.
                for (int i = 0; i < goPlayers.Length; i++)
                {
                    if (playerRanking[i] == 0)
                    {
                        // Crossing x > 30 takes the runner out of play: its place is stored and
                        // its animator "statue" value goes back to 0.
                        if (goPlayers[i].transform.transform.localPosition.x > 30)
                        {
                            ranking++;
                            // Only the first finisher of the race sets firstPlayer.
                            if (ranking == 1)
                            {
                                firstPlayer = i;
                            }
                            playerRanking[i] = ranking;
                            goPlayers[i].transform.GetChild(0).GetComponent<Animator>().SetInteger("statue", 0);
                            // The fourth finisher ends the race; the count must reach exactly 4,
                            // so this relies on four runners.
                            if (ranking == 4)
                            {
                                RacingEnd();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once while a race runs, so a repeated start event cannot restart it mid-race.
        /// Otherwise it puts runners at x = 0 (keeping y and z) and sets "statue" to 1 on each. It
        /// then clears places, picks the winner and assigns a speed row to every runner.
        /// </summary>
        public void RacingStart()
        {

            if (isRunning)
            {
                return;
            }

            for (int i = 0; i < goPlayers.Length; i++)
            {
                goPlayers[i].transform.transform.localPosition = new Vector3(0, goPlayers[i].transform.transform.localPosition.y, goPlayers[i].transform.transform.localPosition.z);

            }

            for (int i = 0; i < goPlayers.Length; i++)
            {
                goPlayers[i].transform.GetChild(0).GetComponent<Animator>().SetInteger("statue", 1);
            }
            playerRanking = new int[4];

            // GetRankIndex gives the zero-based index of the runner who will win; the log prints
            // it 1-based.
            int firstRankIndex = GetRankIndex();
            Debug.Log("第一名是：" + (firstRankIndex + 1));



            int rankingTemp = 0;
            // The chosen runner draws a random row from firstRanking; every other runner draws
            // independently from otherRanking, so two of them may get the same row. Random.Range
            // with int bounds excludes the upper bound, so rankingTemp is 0 to 3 for firstRanking
            // and 0 to 6 for otherRanking.
            for (int i = 0; i < 4; i++)
            {
                if (firstRankIndex == i)
                {
                    rankingTemp = Random.Range(0, firstRanking.GetLength(0));
                    for (int j = 0; j < 3; j++)
                    {
                        playerSpeed[i, j] = firstRanking[rankingTemp, j];
                    }
                }
                else
                {
                    rankingTemp = Random.Range(0, otherRanking.GetLength(0));
                    for (int j = 0; j < 3; j++)
                    {
                        playerSpeed[i, j] = otherRanking[rankingTemp, j];
                    }

                }
            }

            // Counters are reset after the speeds are set, and isRunning turns on last, so the
            // next Update starts moving runners with the new rows.
            ranking = 0;
            isRunning = true;
            firstPlayer = 0;
        }
        /// <summary>
        /// Stops movement and broadcasts the result. _id is the winner's 1-based number and
        /// _resultId is always 1 from this caller.
        /// </summary>
        public void RacingEnd()
        {

            isRunning = false;
            GameEntry.Event.Fire(MatchOverEventArgs.EventId, new MatchOverEventArgs(firstPlayer+1,1));
        }

        /// <summary>
        /// Returns the race to its idle state without starting it: animators go to 0, counters are
        /// cleared and runners go back to x = 0. It has no isRunning guard, so a prepare event also
        /// halts a race in progress.
        /// </summary>
        public void PrepareRacing()
        {
            for (int i = 0; i < goPlayers.Length; i++)
            {
                goPlayers[i].transform.GetChild(0).GetComponent<Animator>().SetInteger("statue", 0);
            }
            firstPlayer = 0;
            isRunning = false;
            ranking = 0;
            playerRanking = new int[4];
            for (int i = 0; i < goPlayers.Length; i++)
            {
                goPlayers[i].transform.transform.localPosition = new Vector3(0, goPlayers[i].transform.transform.localPosition.y, goPlayers[i].transform.transform.localPosition.z);

            }

        }
        /// <summary>
        /// Draws an integer from 0 to 99 and maps it by cumulative thresholds: 0 to 49 gives 0, 50
        /// to 74 gives 1, 75 to 89 gives 2, and 90 to 99 gives 3. For example, a draw of 80 fails
        /// &lt; 50 and &lt; 75 but passes &lt; 90, giving runner index 2.
        /// </summary>
        public int GetRankIndex()
        {
            int rankIndex = 1;
            int rankNum = Random.Range(0, 100);
            // 选手一，50，选手二，25，选手三15，选手四10
            if (rankNum < 50)
            {
                rankIndex = 0;
            }
            else if (rankNum < 75)
            {
                rankIndex = 1;
            }
            else if (rankNum < 90)
            {
                rankIndex = 2;
            }
            else
            {
                rankIndex = 3;
            }
            return rankIndex;
        }

        private void OnMatchStartEvent(object sender, GameEventArgs args)
        {
            RacingStart();
        }

        /// <summary>
        /// The object is detached from its parent at once, since Destroy only takes effect at the
        /// end of the frame. OnDestroy then removes the subscriptions.
        /// </summary>
        private void OnMatchFormCloseEvent(object sender, GameEventArgs args)
        {

            gameObject.transform.parent = null;
            Destroy(gameObject);
        }
        private void OnMatchPrepareEvent(object sender, GameEventArgs args)
        {
            PrepareRacing();
        }
        /// <summary>
        /// Removes the same three handlers registered in Start, so the event component keeps no
        /// references to this destroyed component.
        /// </summary>
        private void OnDestroy()
        {

            GameEntry.Event.Unsubscribe(MatchStartEventArgs.EventId, OnMatchStartEvent);
            GameEntry.Event.Unsubscribe(MatchFormCloseEventArgs.EventId, OnMatchFormCloseEvent);
            GameEntry.Event.Unsubscribe(MatchPrepareEventArgs.EventId, OnMatchPrepareEvent);
        }

    }


}

namespace TeltaTix
{   
    /// <summary>
    /// Carries a single message string, stored as given.
    /// </summary>
    public class ShowMessageEventArgs : GameEventArgs
    {
        private string _message;
        /// <summary>
        /// Every args class here uses typeof(T).GetHashCode() as its id and returns it from Id.
        /// Game Framework dispatches each fired event to the handlers subscribed under that id, so
        /// publishers and subscribers of one class agree on it within a run.
        /// </summary>
        public static readonly int EventId = typeof(ShowMessageEventArgs).GetHashCode();
        public ShowMessageEventArgs(string str)
        {
            _message = str;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public string Message
        {
            get
            {
                return _message;
            }
        }
        /// <summary>
        /// Clear resets nothing; the fields keep the values set by the constructor.
        /// </summary>
        public override void Clear()
        {

        }

    }
    /// <summary>
    /// Same shape as ShowMessageEventArgs, but as a separate type it gets its own EventId and
    /// reaches a different set of handlers.
    /// </summary>
    public class RewardMessageEventArgs : GameEventArgs
    {
        private string _message;
        public static readonly int EventId = typeof(RewardMessageEventArgs).GetHashCode();
        public RewardMessageEventArgs(string str)
        {
            _message = str;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public string Message
        {
            get
            {
                return _message;
            }
        }
        public override void Clear()
        {

        }

    }
    //锚点图片更改 位置，名称，图片
    public class AnchorChangeEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(AnchorChangeEventArgs).GetHashCode();
        public string _imagename;
        public Vector3 _postion;
        public Quaternion _rotation;
        /// <summary>
        /// Arguments are stored in the order image name, position, rotation.
        /// </summary>
        public AnchorChangeEventArgs(string imgName, Vector3 pos, Quaternion rotation)
        {
            _imagename = imgName;
            _postion = pos;
            _rotation = rotation;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    public class VuforiaImageChangeEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(VuforiaImageChangeEventArgs).GetHashCode();
        public int _mapId;
        public Vector3 _postion;
        /// <summary>
        /// The constructor takes the position first and the map id second.
        /// </summary>
        public VuforiaImageChangeEventArgs(Vector3 imagePos, int mapid)
        {
            _postion = imagePos;
            _mapId = mapid;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    //安卓aam 图片名称改变位置改变 
    public class AndroidImageCheckEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(AndroidImageCheckEventArgs).GetHashCode();
        public string _headName;
        public string _marketId;
        public string _signName;
        public Vector3 _postion;
        /// <summary>
        /// The arguments fill _headName, _marketId, _signName and _postion in that order, with no
        /// checks.
        /// </summary>
        public AndroidImageCheckEventArgs(string hname, string mid, string sname, Vector3 imgPos)
        {
            _headName = hname;
            _marketId = mid;
            _signName = sname;
            _postion = imgPos;

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    //打开物品详情 传递物品id

    public class ItemIDEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ItemIDEventArgs).GetHashCode();
        //物品的id
        public int _itemId;
        /// <summary>
        /// Uses int.Parse, so the event is never built from bad input. A null string throws
        /// ArgumentNullException, non-numeric text throws FormatException, and a value outside the
        /// int range throws OverflowException.
        /// </summary>
        public ItemIDEventArgs(string itemid)
        {
            _itemId = int.Parse(itemid);
   
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    public class GetPointEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(GetPointEventArgs).GetHashCode();
      
        public StarPoint _pointstart;
        public StarPoint _pointend;

        /// <summary>
        /// Carries a start and end StarPoint pair; GuideNextPointEventArgs below carries only the
        /// end point.
        /// </summary>
        public GetPointEventArgs(StarPoint pointstart, StarPoint pointend)
        {
            _pointstart = pointstart;
            _pointend = pointend;

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }



    public class SoundPlayerEndEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(SoundPlayerEndEventArgs).GetHashCode();

        public string _voicename;  //录音名称
        public SoundPlayerEndEventArgs(string voiceName)
        {
            _voicename = voiceName;

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }



    //下一个点通知 
    public class GuideNextPointEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(GuideNextPointEventArgs).GetHashCode();

        public StarPoint _pointend;

        public GuideNextPointEventArgs(StarPoint pointend)
        {
            _pointend = pointend;

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    //导航切换

    public class MissionOriginEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MissionOriginEventArgs).GetHashCode();

        public int _missionOriginType;
        public string _missionOriginName;
        /// <summary>
        /// Stores an integer type and a name exactly as passed.
        /// </summary>
        public MissionOriginEventArgs(int mtype,string mname)
        {
            _missionOriginType = mtype;
            _missionOriginName = mname;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }

    }

    //导航切换

    public class GuideNewImageEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(GuideNewImageEventArgs).GetHashCode();

        /// <summary>
        /// Carries no data; firing the id alone is the message.
        /// </summary>
        public GuideNewImageEventArgs()
        {
   
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }

    }

    //小游戏中事件通知
    public class MatchStartEventArgs : GameEventArgs
    {
        /// <summary>
        /// MatchStartEventArgs, MatchPrepareEventArgs and MatchFormCloseEventArgs carry no data.
        /// RacingLogic subscribes to all three and maps them to RacingStart, PrepareRacing and
        /// destroying its own object.
        /// </summary>
        public static readonly int EventId = typeof(MatchStartEventArgs).GetHashCode();

        public MatchStartEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }
    //小游戏中事件通知2
    public class MatchOverEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MatchOverEventArgs).GetHashCode();
        /// <summary>
        /// Filled by RacingLogic.RacingEnd with the winner's 1-based number, 1 to 4.
        /// </summary>
        public int _id;
        /// <summary>
        /// RacingLogic always passes 1 here.
        /// </summary>
        public int _resultId;

        public MatchOverEventArgs(int id, int resultId)
        {
            _id = id;
            _resultId = resultId;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    //小游戏中事件通知3
    public class MatchFormCloseEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MatchFormCloseEventArgs).GetHashCode();

        public MatchFormCloseEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    //小游戏中事件通知4
    public class MatchPrepareEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MatchPrepareEventArgs).GetHashCode();

        public MatchPrepareEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    //点击找到了模型
    public class CameraCatchModelEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(CameraCatchModelEventArgs).GetHashCode();
        public string _modelName;
        public bool _isCatch;

        /// <summary>
        /// Pairs a model name with a flag telling whether it was caught.
        /// </summary>
        public CameraCatchModelEventArgs(string modelName,bool iscatch)
        {
            _modelName = modelName;
            _isCatch = iscatch;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }
    }

    public class CatchModelOkEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(CatchModelOkEventArgs).GetHashCode();

        /// <summary>
        /// Carries no data, like ArContentCloseEventArgs, PhotoEventArgs and
        /// VuforiaDataLoadEventArgs below.
        /// </summary>
        public CatchModelOkEventArgs()
        {
        
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    // 关闭AR导航事件
    public class ArContentCloseEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ArContentCloseEventArgs).GetHashCode();

        public ArContentCloseEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    // 照相触发的事件
    public class PhotoEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(PhotoEventArgs).GetHashCode();

        public PhotoEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    public class PhotoSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(PhotoSuccessEventArgs).GetHashCode();

        public string _imgname;

        /// <summary>
        /// Carries the image name given by the publisher.
        /// </summary>
        public PhotoSuccessEventArgs(string imgName)
        {
            _imgname = imgName;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    public class VuforiaDataLoadEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(VuforiaDataLoadEventArgs).GetHashCode();

        public VuforiaDataLoadEventArgs()
        {
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    //定位成功的事件
    public class LocationSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(LocationSuccessEventArgs).GetHashCode();
        public string _locationInfo;

        public LocationSuccessEventArgs(string locationInfo)
        {
            _locationInfo = locationInfo;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    // 定位选择通用事件
    public class ChooseCommonEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ChooseCommonEventArgs).GetHashCode();
        public string _locationInfo;
        public double _longitude;
        public double _latitude;
        public string _city;

        /// <summary>
        /// The constructor takes city before the coordinates and longitude before latitude, so
        /// callers must pass them in that order.
        /// </summary>
        public ChooseCommonEventArgs(string locationInfo, string city, double longitude, double latitude)
        {

            _locationInfo = locationInfo;
            _city = city;
            _longitude = longitude;
            _latitude = latitude;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    // 获取当前场馆ID
    public class GetAreaIdEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(GetAreaIdEventArgs).GetHashCode();

        public string _areaId;

        /// <summary>
        /// The area id stays a string as given; no parsing is done.
        /// </summary>
        public GetAreaIdEventArgs(string areaid)
        {
            _areaId = areaid;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }


    public class MapAreaThingARInfoClick : GameEventArgs
    {
        public static readonly int EventId = typeof(MapAreaThingARInfoClick).GetHashCode();
        public MapThingCommon _maacommon;

        /// <summary>
        /// Holds the passed MapThingCommon reference, so handlers see the same object the publisher
        /// has.
        /// </summary>
        public MapAreaThingARInfoClick(MapThingCommon maacommon)
        {
            _maacommon = maacommon;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    public class MapGuideARContentEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MapGuideARContentEventArgs).GetHashCode();
        /// <summary>
        /// Typed System.Object, so handlers must cast it to whatever the publisher put in; a
        /// mismatched cast fails only at the receiving handler.
        /// </summary>
        public System.Object _obj;

        public MapGuideARContentEventArgs(System.Object objAr)
        {
            _obj = objAr;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }

    }

    //图片可见
    public class VuforiaImageOnBecameVisibleEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(VuforiaImageOnBecameVisibleEventArgs).GetHashCode();

        /// <summary>
        /// This and VuforiaImageOnBecameInvisibleEventArgs form a payload-less pair.
        /// </summary>
        public VuforiaImageOnBecameVisibleEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }


    }


    //图片不可见

    public class VuforiaImageOnBecameInvisibleEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(VuforiaImageOnBecameInvisibleEventArgs).GetHashCode();

        public VuforiaImageOnBecameInvisibleEventArgs()
        {

        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }

    }




    //检测是否需要更新        获取market标志  
    public class MarketAssetBundleStatueEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MarketAssetBundleStatueEventArgs).GetHashCode();
        public bool needDownLoad;
        public System.Collections.Generic.List<string> marketSign;

        /// <summary>
        /// The list reference is stored, not copied, so later changes to it by the publisher are
        /// visible to handlers.
        /// </summary>
        public MarketAssetBundleStatueEventArgs(System.Collections.Generic.List<string> marketsign, bool needdown)
        {
            needDownLoad = needdown;
            marketSign = marketsign;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }

    }
    //下载 需要更新的market    获取market打标志
    public class MarketAssetBundleDownLoadEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(MarketAssetBundleDownLoadEventArgs).GetHashCode();
        public int downNum;
        public int allNum;
        public bool downFinished;
        public System.Collections.Generic.List<string> marketSign;

        /// <summary>
        /// downNum and allNum are stored as given. Nothing here checks that downNum ≤ allNum or
        /// that allNum is non-zero, so a handler computing a ratio must guard against zero.
        /// </summary>
        public MarketAssetBundleDownLoadEventArgs(System.Collections.Generic.List<string> marketsign, bool isfinish, int downnum, int allnum)
        {
            downFinished = isfinish;
            marketSign = marketsign;
            downNum = downnum;
            allNum = allnum;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }
        public override void Clear()
        {
        }

    }
}
