/*
 * Builds and tears down the scene objects for the AR content attached to a market map. As the
 * camera moves between areas, it also decides which labels and which AR content are shown, and
 * which item the guide points to. On the ARKit path, StartAugmentedRealityWorld stores the map
 * scale and anchor image position, spawns signs, things and area show points under tempSignParent
 * through InitSign, and subscribes OnAreaIdEvent; each area-id event then recomputes label cubes,
 * the open content and the guide target. On the Android path, StartAugmentedRealityWorldAndroid
 * spawns content matched to one recognised image name, while Update and SetCurrentSignNull run a
 * cooldown that clears the current image so it can be recognised again. Lookups read the market
 * map data in GameEntry.GameData, preferring currentMarketMapInfo when its id matches and
 * otherwise the marketMapInfos cache.
 */
using System.Collections.Generic;
using CybeRoGame;
using GameFramework.Event;
using UnityEngine.XR.iOS;
using GameFramework.DataTable;
using UnityEngine.Rendering;
using GameFramework;
using UnityGameFramework.Runtime;
using LitJson;
using UnityEngine;
using System.Globalization;

namespace TeltaTix
{
    /// <summary>
    /// A framework component reached through GameEntry.AugmentedRealityComponent. Everything it
    /// spawns is parented under GameEntityCompment.Instances.tempSignParent, which InitSign,
    /// InitSingAndroid, the load callbacks and DestorySignChild all share, so each of them resets
    /// or restores that parent's rotation and position around its own placements.
    /// </summary>
    public class AugmentedRealityComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Cooldown in seconds that Update counts down while canCheckAndroidImage is false;
        /// SetCurrentSignNull sets it to 3.
        /// </summary>
        public float androidCheckTime = 0f;

        /// <summary>
        /// Seconds since the last StartAugmentedRealityWorldAndroid that spawned content; Update
        /// adds Time.deltaTime every frame, and SetCurrentSignNull starts a cooldown only once this
        /// passes 0.5.
        /// </summary>
        public float newCuceTime = 0f;

        /// <summary>
        /// Map scale passed to StartAugmentedRealityWorld; placements use its reciprocal, so a rate
        /// of 2 gives spawned objects a mapRate of 0.5 and halves converted offsets.
        /// </summary>
        private float maprated = 1f;

        /// <summary>
        /// Anchor image position in map units; the coordinate conversions subtract its x and add
        /// its z, and never read its y.
        /// </summary>
        private Vector3 arAnchorImagePosition = new Vector3(0f, 0f, 0f);

        [HideInInspector]
        public List<int> spriteTip = new List<int>();

        /// <summary>
        /// Things attached directly to the market map, spawned by InitSign; ShowLabelCube measures
        /// them only when the area id is "0".
        /// </summary>
        public List<MapThingCommon> marketMapThingCommons = new List<MapThingCommon>();

        /// <summary>
        /// Things belonging to map areas; each event's area id is compared with their
        /// thingInfoList.areaId.
        /// </summary>
        public List<MapThingCommon> areaMapThingCommons = new List<MapThingCommon>();

        /// <summary>
        /// Area show points, spawned for every area in InitSign and measured together with the
        /// market things when the area id is "0".
        /// </summary>
        public List<MapAreaShowPointCommon> mapAreaShowPointCommons = new List<MapAreaShowPointCommon>();

        /// <summary>
        /// The three current* fields identify the image whose content is on screen on the Android
        /// path. StartAugmentedRealityWorldAndroid ignores a call that repeats all three, and
        /// Update clears them when the cooldown ends; InitSign also writes currentMid.
        /// </summary>
        public string currentHeadsign = string.Empty;

        public string currentMid = string.Empty;

        public string currentLocName = string.Empty;

        public string recurrentHeadsign = string.Empty;

        public string recurrentMid = string.Empty;

        public string recurrentLocName = string.Empty;

        /// <summary>
        /// False while the cooldown runs; Update sets it back to true once androidCheckTime drops
        /// below zero.
        /// </summary>
        public bool canCheckAndroidImage = true;

        /// <summary>
        /// Entry point for the ARKit path. The scale and anchor must be stored before InitSign,
        /// because every placement inside it reads maprated and arAnchorImagePosition.
        /// </summary>
        public void StartAugmentedRealityWorld(float rate, Vector3 aimgpos)
        {
            this.maprated = rate;
            this.arAnchorImagePosition = aimgpos;
            this.InitSign();
            // Subscribed after InitSign, so area events only arrive once the tracked lists have
            // been filled.
            GameEntry.Event.Subscribe(GetAreaIdEventArgs.EventId, this.OnAreaIdEvent);
        }

        /// <summary>
        /// Tears down the content of both paths: hides the AR camera, resets the current camera and
        /// goMapCube to the origin with identity rotation, destroys every child of both parents,
        /// starts the Android cooldown and empties the three tracked lists, so area events no
        /// longer reach destroyed objects.
        /// </summary>
        public void StopAugmentedRealityWorld()
        {
            UnityARCameraManager component = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>();
            // m_camera may be unset, so it is deactivated only when present.
            if (component.m_camera != null)
            {
                component.m_camera.gameObject.SetActive(false);
            }
            // Because the current camera and goMapCube are reset here, a later InitSign that
            // copies goMapCube's rotation starts from identity unless that rotation is changed in
            // between.
            GameEntityCompment.Instances.GetCurrentCamera().transform.position = Vector3.zero;
            GameEntityCompment.Instances.GetCurrentCamera().transform.rotation = Quaternion.identity;

            GameEntityCompment.Instances.aRCameraManager.SetActive(false);
            // Children are destroyed before the lists are cleared; the lists only hold references
            // to components on those children.
            this.DestorySignChild();
            this.DestoryCubeChild();
            // Goes through GameEntry rather than this; it starts the cooldown only if more than
            // 0.5 s have passed since the last Android start.
            GameEntry.AugmentedRealityComponent.SetCurrentSignNull();

            GameEntityCompment.Instances.goMapCube.transform.position = Vector3.zero;
            GameEntityCompment.Instances.goMapCube.transform.rotation = Quaternion.identity;

            marketMapThingCommons.Clear();
            this.areaMapThingCommons.Clear();
            this.mapAreaShowPointCommons.Clear();
            if (GameEntry.Event.Check(GetAreaIdEventArgs.EventId, this.OnAreaIdEvent)) // only the ARKit world subscribed it
                GameEntry.Event.Unsubscribe(GetAreaIdEventArgs.EventId, this.OnAreaIdEvent);
            Debug.Log("------------StopAugmentedRealityWorld");
        }


        //初始化图层上的AR标牌
        public void InitSign()
        {
            // Rebuilds all ARKit content for the current market map. Existing signs are destroyed
            // even when GetMarketPackage reports the package missing and nothing new is spawned.
            // Before spawning, the parent gets identity rotation at camera height, so the world
            // positions from ChangeSignPointToVector3 are taken in an unrotated frame; at the end,
            // the parent takes goMapCube's rotation and turns all children about that point
            // together.
            DestorySignChild();
            // The id is turned into a string by concatenation because the market map lookups are
            // keyed by string.
            if (!GameEntry.GameData.GetMarketPackage(GameEntry.GameData.aCurrentMarketMap.id + ""))
            {
                return;
            }

            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            // The height comes from the AR camera, so m_camera must be set when this runs;
            // converted positions add this parent position.
            GameEntityCompment.Instances.tempSignParent.transform.position = new Vector3(0, GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position.y, 0); ;

            // Cleared before spawning so that each tracked list holds only objects created by this
            // call.
            marketMapThingCommons.Clear();
            areaMapThingCommons.Clear();
            mapAreaShowPointCommons.Clear();
            // Stored in currentMid, the same field the Android path compares against.
            currentMid = GameEntry.GameData.aCurrentMarketMap.id + "";
            // Returns the live aim place list of the first thing whose thingType is "13", or an
            // empty list.
            List<AimPlaceInfoList> results = GetAimPlaceContent(currentMid);
            for (int i = 0; i < results.Count; i++)
            {
                AimPlaceInfoList aimPlaceInfoList = results[i];
                if (aimPlaceInfoList != null)
                {
                    ARMarketMapBox aRMarketMapBox = new ARMarketMapBox();
                    // int.Parse throws FormatException on values such as "1.5" or an empty string;
                    // that aborts the whole rebuild and leaves later entries unspawned.
                    aRMarketMapBox.PosX = int.Parse(aimPlaceInfoList.arKitPosX);
                    aRMarketMapBox.PosY = int.Parse(aimPlaceInfoList.arKitPosY);
                    aRMarketMapBox.PosZ = int.Parse(aimPlaceInfoList.arKitPosZ);
                    aRMarketMapBox.Angle = int.Parse(aimPlaceInfoList.arKitAngle);
                    aRMarketMapBox.Scale = int.Parse(aimPlaceInfoList.arKitScale);
                    aRMarketMapBox.TypeName = aimPlaceInfoList.name;
                    aRMarketMapBox.showLenth = int.Parse(aimPlaceInfoList.arKitShowLenth);

                    // The type string selects how an entry is spawned; an entry whose type matches
                    // none of the branches is skipped without notice.
                    if (aimPlaceInfoList.type == "1")
                    {
                        GameObject go = Object.Instantiate(GameEntityCompment.Instances.tempSign);
                        go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                        // Uses the AimPlaceInfoList overload, which parses the arKit strings again
                        // and sets the height to -arKitPosZ without scaling.
                        go.transform.position = ChangeSignPointToVector3(aimPlaceInfoList, GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
                        SignShow aShow = go.GetComponent<SignShow>();
                        aShow.showId = int.Parse(aimPlaceInfoList.id);
                        aShow.showName = aimPlaceInfoList.name;
                        aShow.showLenth = int.Parse(aimPlaceInfoList.arKitShowLenth);
                        aShow.mapRate = 1.0f / maprated;
                        go.SetActive(true);
                    }
                    else if (aimPlaceInfoList.type == "5")
                    {
                        // Types "5", "6" and "7" load a prefab by name and finish in a callback,
                        // so their objects may appear after InitSign has returned and the parent
                        // has been rotated; each callback handles that rotation itself.
                        ResourceUtility.LoadMediaPlayerItem("RoomMeidaPlayer", LoadRoomMediaPlayer, aRMarketMapBox);
                    }
                    else if (aimPlaceInfoList.type == "6")
                    {
                        // Type "6" loads a prefab named after the entry itself instead of a fixed
                        // player prefab.
                        ResourceUtility.LoadMediaPlayerItem(aimPlaceInfoList.name, LoadModel, aRMarketMapBox);
                    }
                    else if (aimPlaceInfoList.type == "7")
                    {
                        ResourceUtility.LoadMediaPlayerItem("SoundMeidaPlayer", LoadSoundMediaPlayer, aRMarketMapBox);
                    }
                    else if (aimPlaceInfoList.type == "8")
                    {
                        GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempSignImage);
                        go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                        go.transform.position = ChangeSignPointToVector3(aimPlaceInfoList, GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
                        ImageShow aShow = go.GetComponent<ImageShow>();
                        aShow.showId = int.Parse(aimPlaceInfoList.id);
                        aShow.showName = aimPlaceInfoList.name;
                        // 1 / maprated is float division because maprated is a float, matching
                        // 1.0f / maprated elsewhere.
                        aShow.mapRate = 1 / maprated;
                        aShow.showLenth = int.Parse(aimPlaceInfoList.arKitShowLenth);
                        go.SetActive(true);
                    }
                    else if (aimPlaceInfoList.type == "10" || aimPlaceInfoList.type == "11")
                    {
                        // The id is recorded before the sign is spawned; an id that cannot be
                        // parsed throws before anything is created for this entry.
                        spriteTip.Add(int.Parse(aimPlaceInfoList.id));
                        GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapSignCommon);
                        go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                        // Unlike the other types, the raw arKit integers are used as the world
                        // position, with no scaling, anchor offset or parent offset.
                        go.transform.position = new Vector3(aRMarketMapBox.PosX, aRMarketMapBox.PosY, aRMarketMapBox.PosZ);
                        mapSignCommon aShow = go.GetComponent<mapSignCommon>();
                        aShow.marketMapBox = aimPlaceInfoList;
                        aShow.mapRate = 1.0f / maprated;
                        go.SetActive(true);
                    }
                    else if (aimPlaceInfoList.type == "100")
                    {
                        // Types "100" and "101" share one builder that does apply the coordinate
                        // conversion; the component it returns is not tracked.
                        mapSignCommon aShow1 = this.InitType1001IOS(aRMarketMapBox, aimPlaceInfoList);
                    }
                    else if (aimPlaceInfoList.type == "101")
                    {
                        mapSignCommon aShow1 = this.InitType1001IOS(aRMarketMapBox, aimPlaceInfoList);
                    }
                }
            }

            // Market-level things are tracked in marketMapThingCommons so that ShowLabelCube can
            // measure them for area "0".
            List<ThingInfoList> thingResults = GetMarketThing(currentMid);
            for (int ti = 0; ti < thingResults.Count; ti++)
            {
                MapThingCommon aShow1 = this.InitThing1001IOS(thingResults[ti]);
                marketMapThingCommons.Add(aShow1);
            }

            // GetAreaListInfo returns null when mid matches neither the current map nor a cached
            // one, and the loop below reads Count on the result.
            List<AreaInfoList> areaResults = GetAreaListInfo(currentMid);
            for (int j = 0; j < areaResults.Count; j++)
            {
                for (int k = 0; k < areaResults[j].thingInfoList.Count; k++)
                {
                    MapThingCommon aShow1 = this.InitThing1001IOS(areaResults[j].thingInfoList[k]);
                    areaMapThingCommons.Add(aShow1);
                }

                // An area's aim group is handed to its show points only when it holds at least one
                // aim place; otherwise they receive null.
                AimGroupInfo aimGroupInfo = null;
                if (areaResults[j].aimGroupInfo != null && areaResults[j].aimGroupInfo.aimPlaceInfoList != null && areaResults[j].aimGroupInfo.aimPlaceInfoList.Count != 0)
                {
                    aimGroupInfo = areaResults[j].aimGroupInfo;
                }

                for (int k = 0; k < areaResults[j].areaShowPointList.Count; k++)
                {
                    // Every show point of an area gets the same aim group reference and the area
                    // itself.
                    MapAreaShowPointCommon aShow1 = this.InitShowPoint1001IOS(areaResults[j].areaShowPointList[k], aimGroupInfo, areaResults[j]);
                    mapAreaShowPointCommons.Add(aShow1);
                }
            }

            // Applied after all synchronous spawns, so the children rotate together about the
            // parent, which sits at camera height on the vertical axis through the origin.
            GameEntityCompment.Instances.tempSignParent.transform.rotation = GameEntityCompment.Instances.goMapCube.transform.rotation;
            // Sets the same position as before spawning, keeping the parent at the current camera
            // height.
            GameEntityCompment.Instances.tempSignParent.transform.position = new Vector3(0, GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform.position.y, 0); ;

        }

        //销毁图层上的AR标牌
        public void DestorySignChild()
        {
            // Empties tempSignParent. Each child is detached before Destroy because Destroy takes
            // effect at the end of the frame; without SetParent(null), childCount would not drop
            // and the loop would never end. Before destruction, cleanup runs only for the first
            // component found in the order SignShow, mapSignCommon, MapThingCommon,
            // MapAreaShowPointCommon; other children, such as ImageShow signs or media players,
            // are simply destroyed.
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
                else if (go.GetComponent<MapThingCommon>() != null)
                {
                    go.GetComponent<MapThingCommon>().DestorySelf();
                }
                else if (go.GetComponent<MapAreaShowPointCommon>() != null)
                {
                    go.GetComponent<MapAreaShowPointCommon>().DestorySelf();
                }
                go.transform.SetParent(null);
                GameObject.Destroy(go);
            }
        }

        public void DestoryCubeChild()
        {
            // Same detach-then-destroy loop as DestorySignChild, applied to tempCubeParent and
            // with no per-component cleanup.
            GameObject go = null;
            while (GameEntityCompment.Instances.tempCubeParent.transform.childCount > 0)
            {
                go = GameEntityCompment.Instances.tempCubeParent.transform.GetChild(0).gameObject;
                go.transform.SetParent(null);
                GameObject.Destroy(go);
            }
        }

        /// <summary>
        /// Callback for a loaded room media player prefab. The parent is set to identity rotation
        /// first, so the world position from ChangeSignPointToVector3 is taken in the unrotated
        /// frame, and is then given goMapCube's rotation again; with EditorResourceMode set, the
        /// parent is left unrotated. On Android the Vector3 overload returns the point unchanged,
        /// so gyro positions from InitSingAndroid pass straight through.
        /// </summary>
        public void LoadRoomMediaPlayer(GameObject target, ARMarketMapBox item)
        {
            Vector3 points = new Vector3(item.PosX, item.PosY, item.PosZ);
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            GameObject go = Object.Instantiate(target);
            // The player component sits on the first child, and the file it plays is named by the
            // entry name.
            go.transform.GetChild(0).GetComponent<MediaPlayerCtrl>().m_strFileName = item.TypeName;
            go.GetComponent<CheckSignAndShow>().mapRate = 1.0f / maprated;
            go.GetComponent<CheckSignAndShow>().showLenth = item.showLenth;
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            go.transform.position = ChangeSignPointToVector3(points, GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
            // Scale is a uniform multiplier; a Scale of 0 collapses the object to nothing.
            go.transform.localScale = Vector3.one * item.Scale;
            // Transform.Rotate with a bare Vector3 turns the object in degrees about its own Y
            // axis, after it has been placed.
            go.transform.Rotate(new Vector3(0, item.Angle, 0));
            go.SetActive(true);
            if (!GameEntry.Base.EditorResourceMode)
            {
                GameEntityCompment.Instances.tempSignParent.transform.rotation = GameEntityCompment.Instances.goMapCube.transform.rotation;
            }
        }

        /// <summary>
        /// Same placement steps as LoadRoomMediaPlayer, for a model prefab named after the entry;
        /// no media file name is set.
        /// </summary>
        public void LoadModel(GameObject target, ARMarketMapBox item)
        {
            Vector3 points = new Vector3(item.PosX, item.PosY, item.PosZ);
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            GameObject go = Object.Instantiate(target);
            go.GetComponent<CheckSignAndShow>().mapRate = 1.0f / maprated;
            go.GetComponent<CheckSignAndShow>().showLenth = item.showLenth;
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            go.transform.position = ChangeSignPointToVector3(points, GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
            go.transform.localScale = Vector3.one * item.Scale;
            go.transform.Rotate(new Vector3(0, item.Angle, 0));
            go.SetActive(true);
            if (!GameEntry.Base.EditorResourceMode)
            {
                GameEntityCompment.Instances.tempSignParent.transform.rotation = GameEntityCompment.Instances.goMapCube.transform.rotation;
            }
        }

        /// <summary>
        /// Same placement steps for the sound player prefab, but the entry's scale and angle are
        /// not applied; only the position and the sound file name on the first child are set.
        /// </summary>
        public void LoadSoundMediaPlayer(GameObject target, ARMarketMapBox item)
        {
            Vector3 points = new Vector3(item.PosX, item.PosY, item.PosZ);
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            GameObject go = Object.Instantiate(target);
            go.transform.GetChild(0).GetComponent<SingleSoundPlay>().m_strFileName = item.TypeName;
            go.GetComponent<CheckSignAndShow>().mapRate = 1.0f / maprated;
            go.GetComponent<CheckSignAndShow>().showLenth = item.showLenth;
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            go.transform.position = ChangeSignPointToVector3(points, GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
            go.SetActive(true);
            if (!GameEntry.Base.EditorResourceMode)
            {
                GameEntityCompment.Instances.tempSignParent.transform.rotation = GameEntityCompment.Instances.goMapCube.transform.rotation;
            }
        }

        /// <summary>
        /// Spawns a map sign at the converted position of the already parsed arKit integers in the
        /// box, and attaches the AimPlaceInfoList to the sign as its data.
        /// </summary>
        private mapSignCommon InitType1001IOS(ARMarketMapBox aitem, AimPlaceInfoList item)
        {
            GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapSignCommon);
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            go.transform.position = ChangeSignPointToVector3(new Vector3(aitem.PosX, aitem.PosY, aitem.PosZ), GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
            mapSignCommon aShow = go.GetComponent<mapSignCommon>();
            aShow.marketMapBox = item;
            aShow.mapRate = 1.0f / maprated;
            go.SetActive(true);
            return aShow;
        }

        /// <summary>
        /// Places a thing from its map coordinates. Off Android, the vector (mapY, mapX, -1-remark)
        /// becomes (mapX·r - anchor.x·r, 1 + remark, -mapY·r + anchor.z·r) plus the parent
        /// position, with r = 1/maprated. For example, mapX 40, mapY 20, remark "0.5", maprated 10
        /// and a zero anchor give (4, 1.5, -2) relative to the parent. On Android the vector is
        /// used unchanged.
        /// </summary>
        private MapThingCommon InitThing1001IOS(ThingInfoList item)
        {
            GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapThingCommon);
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);

            float remark = 0;

            if (item.aimGroupInfo != null && item.aimGroupInfo.remark != null)
            {
                // TryParse leaves remark at 0 when the text is not a number, so a bad remark only
                // removes the height offset.
                float.TryParse(item.aimGroupInfo.remark, NumberStyles.Float, CultureInfo.InvariantCulture, out remark);
            }
            
            // mapX and mapY must be integer strings; int.Parse throws otherwise.
            go.transform.position = ChangeSignPointToVector3(new Vector3(int.Parse(item.mapY), int.Parse(item.mapX), -1- remark), GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
            // orientation is parsed with the invariant culture, so a "." decimal separator works
            // on any device locale; a null or non-numeric value throws.
            go.transform.Rotate(new Vector3(0, float.Parse(item.orientation, CultureInfo.InvariantCulture), 0));
            MapThingCommon aShow = go.GetComponent<MapThingCommon>();
            aShow.thingInfoList = item;
            aShow.mapRate = 1.0f / maprated;
            go.SetActive(true);
            // The name carries the id, which the nearest-content log messages print.
            go.name = "ThingInfoList" + item.id;
            return aShow;
        }

        /// <summary>
        /// Android variant that ignores map coordinates, the remark height and the anchor, and
        /// keeps only the orientation rotation.
        /// </summary>
        private MapThingCommon InitThing1001IOSByChange(ThingInfoList item)
        {
            GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapThingCommon);
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            // The forward vector has unit length, so the thing sits 5 units from the world origin
            // in the camera's facing direction, not 5 units from the camera's position.
            go.transform.position = GameEntityCompment.Instances.androidCamera.transform.forward * 5;
            go.transform.Rotate(new Vector3(0, float.Parse(item.orientation, CultureInfo.InvariantCulture), 0));
            MapThingCommon aShow = go.GetComponent<MapThingCommon>();
            aShow.thingInfoList = item;
            aShow.mapRate = 1.0f / maprated;
            go.SetActive(true);
            return aShow;
        }

        /// <summary>
        /// Places an area show point with the same coordinate mapping as InitThing1001IOS. The
        /// height offset comes from the area's aim group remark and the Y rotation from the show
        /// point's own remark. The aim group argument, possibly null, is stored as thingInfoList,
        /// and SetInfoByArea receives the whole area before the object is activated.
        /// </summary>
        private MapAreaShowPointCommon InitShowPoint1001IOS(AreaShowPointList item, AimGroupInfo api, AreaInfoList areaInfoList)
        {
            GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapAreaShowPointCommon);
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);


            float remark = 0;

            if (areaInfoList.aimGroupInfo != null && areaInfoList.aimGroupInfo.remark != null)
            {
                float.TryParse(areaInfoList.aimGroupInfo.remark, NumberStyles.Float, CultureInfo.InvariantCulture, out remark);
            }

            go.transform.position = ChangeSignPointToVector3(new Vector3(int.Parse(item.mapY), int.Parse(item.mapX), -1- remark), GameEntityCompment.Instances.tempSignParent.transform.position, arAnchorImagePosition, 1.0f / maprated);
            // The show point's remark is used as an angle, parsed with the invariant culture; null
            // or non-numeric text throws.
            go.transform.Rotate(new Vector3(0, float.Parse(item.remark, CultureInfo.InvariantCulture), 0));
            MapAreaShowPointCommon aShow = go.GetComponent<MapAreaShowPointCommon>();
            aShow.areaShowPointList = item;
            aShow.mapRate = 1.0f / maprated;
            aShow.thingInfoList = api;
            aShow.SetInfoByArea(areaInfoList);
            go.SetActive(true);
            go.name = "AreaShowPointList" + item.id;
            return aShow;
        }

        /// <summary>
        /// Handles each area id event in a fixed order. ShowLabelCube passes each item's enable
        /// flag and distance to SetLableCubeEnbale, and the two steps after it choose items by
        /// isLableCubeShow and lableCuleLenth. An id of "0" evaluates the market things and show
        /// points; any other id restricts the work to the area things with that areaId.
        /// </summary>
        private void OnAreaIdEvent(System.Object sender, GameEventArgs e)
        {
            GetAreaIdEventArgs arg = (GetAreaIdEventArgs)e;
            ShowLabelCube(arg._areaId);
            ShowNeedShowNearly(arg._areaId);
            SetNeedGuideLableCube(arg._areaId);
        }

        //显示标签立方体
        private void ShowLabelCube(string areaId)
        {
            // Distances are measured on the horizontal plane only, between the item and the AR
            // camera, and scaled by 1/maprated into map units. For example, a horizontal gap of 3
            // units with maprated 0.1 gives 30, so the label cube is enabled only if the item is
            // visible and its showLenth is at least 30. Items outside the evaluated set are
            // disabled with a length of 100.
            Camera mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
            float lenthAdd = 1.0f / maprated;
            // Area "0": every area thing is switched off, while show points and market things are
            // measured.
            if (areaId == "0")
            {
                for (int i = 0; i < areaMapThingCommons.Count; i++)
                {
                    areaMapThingCommons[i].SetLableCubeEnbale(false, 100);
                }
                for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
                {
                    bool enbale = false;
                    // y is zeroed on both points, so height differences such as the 1 + remark
                    // placement height do not count.
                    float lenth = Vector3.Distance(new Vector3(this.mapAreaShowPointCommons[i].transform.position.x, 0, this.mapAreaShowPointCommons[i].transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * lenthAdd;
                    if (this.mapAreaShowPointCommons[i].isVisible && lenth <= this.mapAreaShowPointCommons[i].showLenth)
                    {
                        enbale = true;
                    }
                    this.mapAreaShowPointCommons[i].SetLableCubeEnbale(enbale, lenth);
                }

                for (int i = 0; i < marketMapThingCommons.Count; i++)
                {
                    bool enbale = false;
                    float lenth = Vector3.Distance(new Vector3(marketMapThingCommons[i].transform.position.x, 0, marketMapThingCommons[i].transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * lenthAdd;
                    if (marketMapThingCommons[i].isVisible && lenth <= marketMapThingCommons[i].showLenth)
                    {
                        enbale = true;
                    }
                    marketMapThingCommons[i].SetLableCubeEnbale(enbale, lenth);
                }
            }
            else
            {
                // Non-zero area: only area things whose areaId matches are measured; the rest of
                // this list keep length 100 and are disabled.
                for (int i = 0; i < areaMapThingCommons.Count; i++)
                {
                    bool enbale = false;
                    float lenth = 100;
                    if (areaMapThingCommons[i].thingInfoList.areaId == areaId)
                    {
                        lenth = Vector3.Distance(new Vector3(areaMapThingCommons[i].transform.position.x, 0, areaMapThingCommons[i].transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * lenthAdd;
                        if (areaMapThingCommons[i].isVisible && lenth <= areaMapThingCommons[i].showLenth)
                        {
                            enbale = true;
                        }
                    }
                    else
                    {
                        enbale = false;
                    }
                    areaMapThingCommons[i].SetLableCubeEnbale(enbale, lenth);
                }

                // Inside an area, show points and market things never show a label cube.
                for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
                {
                    this.mapAreaShowPointCommons[i].SetLableCubeEnbale(false, 100);
                }

                for (int i = 0; i < marketMapThingCommons.Count; i++)
                {
                    marketMapThingCommons[i].SetLableCubeEnbale(false, 100);
                }
            }
        }

        //指引距离玩家最近的AR内容
        private void ShowNeedShowNearly(string areaId)
        {
            // Chooses which single item's AR content should be open. Among items whose label cube
            // is showing, nearly holds the closest market thing and nearlyNeed the closest show
            // point. If any showing item is marked isNeedStay and already shows its content,
            // everything except stay items is hidden and nothing else changes.
            if (areaId == "0")
            {
                MapThingCommon nearly = null;
                MapThingCommon need = null;
                MapAreaShowPointCommon nearlyNeed = null;
                MapAreaShowPointCommon needNeed = null;

                for (int i = 0; i < marketMapThingCommons.Count; i++)
                {
                    if (marketMapThingCommons[i].isLableCubeShow)
                    {
                        if (nearly == null)
                        {
                            nearly = marketMapThingCommons[i];
                        }
                        else
                        {
                            // Strict greater-than keeps the first of equally close items.
                            if (nearly.lableCuleLenth > marketMapThingCommons[i].lableCuleLenth)
                            {
                                nearly = marketMapThingCommons[i];
                            }
                        }

                        // need ends up as the last matching stay item; only whether one exists is
                        // used.
                        if (marketMapThingCommons[i].isNeedStay && marketMapThingCommons[i].isShowArContent)
                        {
                            need = marketMapThingCommons[i];
                        }
                    }
                }
                for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
                {
                    if (this.mapAreaShowPointCommons[i].isLableCubeShow)
                    {
                        if (nearlyNeed == null)
                        {
                            nearlyNeed = this.mapAreaShowPointCommons[i];
                        }
                        else
                        {
                            if (nearlyNeed.lableCuleLenth > this.mapAreaShowPointCommons[i].lableCuleLenth)
                            {
                                nearlyNeed = this.mapAreaShowPointCommons[i];
                            }
                        }

                        if (this.mapAreaShowPointCommons[i].isNeedStay && this.mapAreaShowPointCommons[i].isShowArContent)
                        {
                            needNeed = this.mapAreaShowPointCommons[i];
                        }
                    }
                }

                if (need != null || needNeed != null)
                {
                    this.HideAllLabelArContentExceptStay();
                    return;
                }

                // When both candidates exist, the closer one wins, and equal lengths go to the
                // show point. A refresh happens only if the winner is not already showing its
                // content, and the loser is then nulled so it is not opened.
                bool isRefrshAll = false;
                if (nearly != null && nearlyNeed != null)
                {
                    if (nearly.lableCuleLenth < nearlyNeed.lableCuleLenth)
                    {
                        if (!nearly.isShowArContent)
                        {
                            isRefrshAll = true;
                            nearlyNeed = null;
                        }
                    }
                    else
                    {
                        if (!nearlyNeed.isShowArContent)
                        {
                            isRefrshAll = true;
                            nearly = null;
                        }
                    }
                }
                else if (nearly != null)
                {
                    if (!nearly.isShowArContent)
                    {
                        isRefrshAll = true;
                    }
                }
                else if (nearlyNeed != null)
                {
                    if (!nearlyNeed.isShowArContent)
                    {
                        isRefrshAll = true;
                    }
                }



                // A refresh hides the content of all three lists before opening the winner, so at
                // most one item shows content afterwards. Without a refresh, only items beyond
                // their showLenth, or outside the area, are hidden, and the content already open
                // stays open.
                if (isRefrshAll)
                {
                    this.HideAllLabelArContent();
                    // nearly is checked first; when both were present the loser has been nulled,
                    // so this still opens the winner.
                    if (nearly != null)
                    {
                        nearly.ShowLableArContent();
                        Debug.LogWarning("需要显示的AR内容：" + nearly.name);
                    }
                    else if (nearlyNeed != null)
                    {
                        nearlyNeed.ShowLableArContent();
                        Debug.LogWarning("需要显示的AR内容：" + nearlyNeed.name);
                    }
                }
                else
                {
                    this.HideOutAreaAndLenthLabelArContent(areaId);
                }
            }
            else
            {
                // Only areaMapThingCommons are candidates here, filtered by isLableCubeShow alone
                // rather than by comparing areaId.
                MapThingCommon nearly = null;
                MapThingCommon need = null;
                for (int i = 0; i < areaMapThingCommons.Count; i++)
                {
                    if (areaMapThingCommons[i].isLableCubeShow)
                    {
                        if (nearly == null)
                        {
                            nearly = areaMapThingCommons[i];
                        }
                        else
                        {
                            if (nearly.lableCuleLenth > areaMapThingCommons[i].lableCuleLenth)
                            {
                                nearly = areaMapThingCommons[i];
                            }
                        }

                        if (areaMapThingCommons[i].isNeedStay && areaMapThingCommons[i].isShowArContent)
                        {
                            need = areaMapThingCommons[i];
                        }
                    }
                }

                if (need != null)
                {
                    this.HideAllLabelArContentExceptStay();
                    return;
                }

                bool isRefrshAll = false;
                if (nearly != null)
                {
                    if (!nearly.isShowArContent)
                    {
                        isRefrshAll = true;
                    }
                }



                // isRefrshAll can only be true when nearly is non-null.
                if (isRefrshAll)
                {
                    this.HideAllLabelArContent();
                    nearly.ShowLableArContent();
                    Debug.LogWarning("需要显示的AR内容：" + nearly.name);
                }
                else
                {
                    this.HideOutAreaAndLenthLabelArContent(areaId);
                }
            }
        }

        /// <summary>
        /// Picks the guide target and fires MapGuideARContentEventArgs with it. An item qualifies
        /// when its lableCuleLenth is strictly below its showLenth; visibility and isLableCubeShow
        /// are not checked. When there is both a nearest market thing and a nearest show point, the
        /// thing wins only if it is strictly closer; ties go to the show point.
        /// </summary>
        private void SetNeedGuideLableCube(string areaId)
        {
            System.Object needGuideObj = null;
            if (areaId == "0")
            {
                MapThingCommon nearly = null;
                MapAreaShowPointCommon nearlyNeed = null;
                for (int i = 0; i < marketMapThingCommons.Count; i++)
                {
                    // An item exactly at its showLenth does not qualify here, although
                    // ShowLabelCube still enables its label cube at that distance.
                    if (marketMapThingCommons[i].lableCuleLenth < marketMapThingCommons[i].showLenth)
                    {
                        if (nearly == null)
                        {
                            nearly = marketMapThingCommons[i];
                        }
                        else
                        {
                            if (nearly.lableCuleLenth > marketMapThingCommons[i].lableCuleLenth)
                            {
                                nearly = marketMapThingCommons[i];
                            }
                        }
                    }
                }
                for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
                {
                    if (this.mapAreaShowPointCommons[i].lableCuleLenth < this.mapAreaShowPointCommons[i].showLenth)
                    {
                        if (nearlyNeed == null)
                        {
                            nearlyNeed = this.mapAreaShowPointCommons[i];
                        }
                        else
                        {
                            if (nearlyNeed.lableCuleLenth > this.mapAreaShowPointCommons[i].lableCuleLenth)
                            {
                                nearlyNeed = this.mapAreaShowPointCommons[i];
                            }
                        }
                    }
                }

                if (nearly != null && nearlyNeed != null)
                {
                    if (nearly.lableCuleLenth < nearlyNeed.lableCuleLenth)
                    {
                        needGuideObj = nearly;
                    }
                    else
                    {
                        needGuideObj = nearlyNeed;
                    }
                }
                else if (nearly != null)
                {
                    needGuideObj = nearly;
                }
                else if (nearlyNeed != null)
                {
                    needGuideObj = nearlyNeed;
                }
            }
            else
            {
                MapThingCommon nearly = null;
                for (int i = 0; i < areaMapThingCommons.Count; i++)
                {
                    // Inside an area, only things of that area qualify, and here the areaId test
                    // is made explicitly.
                    if (areaMapThingCommons[i].thingInfoList.areaId == areaId)
                    {
                        if (areaMapThingCommons[i].lableCuleLenth < areaMapThingCommons[i].showLenth)
                        {
                            if (nearly == null)
                            {
                                nearly = areaMapThingCommons[i];
                            }
                            else if (nearly.lableCuleLenth > areaMapThingCommons[i].lableCuleLenth)
                            {
                                nearly = areaMapThingCommons[i];
                            }
                        }
                    }
                }
                if (nearly != null)
                {
                    needGuideObj = nearly;
                }
            }

            if (needGuideObj != null)
            {
                Debug.Log("需要指引的标牌：" + (needGuideObj as MonoBehaviour).name);
            }
            // Fired on every area event, including when the target is unchanged or null.
            GameEntry.Event.Fire(MapGuideARContentEventArgs.EventId, new MapGuideARContentEventArgs(needGuideObj));
        }

        /// <summary>
        /// Closes the content of every tracked item in all three lists; things spawned by the
        /// Android path are in none of the lists and are left alone.
        /// </summary>
        private void HideAllLabelArContent()
        {
            for (int i = 0; i < marketMapThingCommons.Count; i++)
            {
                marketMapThingCommons[i].HideLableArContent();
            }
            for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
            {
                this.mapAreaShowPointCommons[i].HideLableArContent();
            }
            for (int i = 0; i < areaMapThingCommons.Count; i++)
            {
                areaMapThingCommons[i].HideLableArContent();
            }
        }

        /// <summary>
        /// Same sweep over all three lists, but items marked isNeedStay keep their content open.
        /// </summary>
        private void HideAllLabelArContentExceptStay()
        {
            for (int i = 0; i < marketMapThingCommons.Count; i++)
            {
                if (!marketMapThingCommons[i].isNeedStay)
                {
                    marketMapThingCommons[i].HideLableArContent();
                }
            }
            for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
            {
                if (!this.mapAreaShowPointCommons[i].isNeedStay)
                {
                    this.mapAreaShowPointCommons[i].HideLableArContent();
                }
            }
            for (int i = 0; i < areaMapThingCommons.Count; i++)
            {
                if (!areaMapThingCommons[i].isNeedStay)
                {
                    areaMapThingCommons[i].HideLableArContent();
                }
            }
        }

        /// <summary>
        /// Closes content that should no longer be open for the given area. In area "0", it closes
        /// market things and show points whose lableCuleLenth exceeds showLenth, plus every area
        /// thing. In any other area, it closes every market thing and show point, plus area things
        /// of other areas or beyond range. Items exactly at showLenth stay open.
        /// </summary>
        private void HideOutAreaAndLenthLabelArContent(string areaId)
        {
            if (areaId == "0")
            {
                for (int i = 0; i < marketMapThingCommons.Count; i++)
                {
                    if (marketMapThingCommons[i].showLenth < marketMapThingCommons[i].lableCuleLenth)
                    {
                        marketMapThingCommons[i].HideLableArContent();
                    }
                }
                for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
                {
                    if (this.mapAreaShowPointCommons[i].showLenth < this.mapAreaShowPointCommons[i].lableCuleLenth)
                    {
                        this.mapAreaShowPointCommons[i].HideLableArContent();
                    }
                }
                for (int i = 0; i < areaMapThingCommons.Count; i++)
                {
                    areaMapThingCommons[i].HideLableArContent();
                }
            }
            else
            {
                for (int i = 0; i < marketMapThingCommons.Count; i++)
                {
                    marketMapThingCommons[i].HideLableArContent();
                }
                for (int i = 0; i < this.mapAreaShowPointCommons.Count; i++)
                {
                    this.mapAreaShowPointCommons[i].HideLableArContent();
                }
                for (int i = 0; i < areaMapThingCommons.Count; i++)
                {
                    if (areaMapThingCommons[i].thingInfoList.areaId == areaId)
                    {
                        if (areaMapThingCommons[i].showLenth < areaMapThingCommons[i].lableCuleLenth)
                        {
                            areaMapThingCommons[i].HideLableArContent();
                        }
                    }
                    else
                    {
                        areaMapThingCommons[i].HideLableArContent();
                    }
                }
            }
        }

        //换算标牌里的坐标(尤其是信令标牌的坐标)
        public static Vector3 ChangeSignPointToVector3(Vector3 points, Vector3 orgPoint, Vector3 anchorPos, float maprate)
        {
            // Converts a map point to a world position under the sign parent; on Android the point
            // is returned unchanged. Otherwise the axes become (y, z, -x) scaled by maprate, the
            // scaled anchor x is subtracted and the scaled anchor z added, the height is replaced
            // by -points.z unscaled, and orgPoint is added. For example, points (10, 20, 5),
            // maprate 0.5, anchor (2, 0, 4) and orgPoint (0, 1.5, 0) give (10, 2.5, -5), then (9,
            // -5, -3), then (9, -3.5, -3).
            Vector3 pos = Vector3.zero;
            if (GameConfig.plantform == PlantForm.android)
            {
                pos = points;
            }
            else
            {
                pos = new Vector3(points.y, points.z, -points.x) * maprate;
                pos = new Vector3(pos.x - anchorPos.x * maprate, -points.z, pos.z + anchorPos.z * maprate) + orgPoint;
            }
            return pos;
        }

        //换算标牌里的坐标(尤其是信令标牌的坐标)
        public Vector3 ChangeSignPointToVector3(Vector3 points)
        {
            // Instance form using the stored scale, anchor and current parent position. It matches
            // the static form called with 1/maprated, except that the anchor offset here is not
            // scaled.
            Vector3 pos = Vector3.zero;
            if (GameConfig.plantform == PlantForm.android)
            {
                pos = points;
            }
            else
            {
                // The multiplication by 1 happens first, so the whole vector is divided by
                // maprated; with maprated 2 and points (10, 20, 5) this gives (10, 2.5, -5).
                pos = new Vector3(points.y, points.z, -points.x) * 1 / maprated;
                pos = new Vector3(pos.x - arAnchorImagePosition.x, -points.z, pos.z + arAnchorImagePosition.z) + GameEntityCompment.Instances.tempSignParent.transform.position;
            }
            return pos;
        }

        /// <summary>
        /// Returns the camera that drives the view on the current platform: the Android camera's
        /// Camera component, or the ARKit manager's m_camera, which can be unset.
        /// </summary>
        public Camera GetMainCamera()
        {
            Camera mainCamera;
            if (GameConfig.plantform == PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
            }
            else
            {
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
            }

            return mainCamera;
        }

        /// <summary>
        /// Same mapping as the static Vector3 form, but it parses the arKit strings itself and
        /// applies the mapping even on Android; the middle component is dropped before scaling, and
        /// the height is -arKitPosZ. All three values must be integer strings.
        /// </summary>
        public static Vector3 ChangeSignPointToVector3(AimPlaceInfoList points, Vector3 orgPoint, Vector3 anchorPos, float maprate)
        {
            Vector3 pos = Vector3.zero;
            pos = new Vector3(int.Parse(points.arKitPosY), 0, -int.Parse(points.arKitPosX)) * maprate;
            pos = new Vector3(pos.x - anchorPos.x * maprate, -int.Parse(points.arKitPosZ), pos.z + anchorPos.z * maprate) + orgPoint;
            return pos;
        }

        /// <summary>
        /// Android entry point, called with an image's headsign, market id and image name. A call
        /// that repeats the current triple returns at once, so an image that is reported again does
        /// not respawn its content; once Update clears the triple, the same image starts again.
        /// InitSingAndroid must run first because it destroys all existing children;
        /// InitSignByChange only adds, so reversing the two would destroy the things it had just
        /// placed.
        /// </summary>
        public void StartAugmentedRealityWorldAndroid(string headsign, string marketerid, string locimagename)
        {
            if (marketerid == this.currentMid && locimagename == this.currentLocName && this.currentHeadsign == headsign)
            {
                return;
            }
            GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(Constant.MissionOrigionArgsType.SignJingToolVuforia, headsign));
            GameEntry.Event.Fire(GuideNewImageEventArgs.EventId, new GuideNewImageEventArgs());

            // Resetting the timer means a SetCurrentSignNull within the next 0.5 s does nothing.
            this.newCuceTime = 0;
            this.currentHeadsign = headsign;
            this.currentMid = marketerid;
            this.currentLocName = locimagename;
            this.InitSingAndroid();
            this.InitSignByChange();
        }

        /// <summary>
        /// Starts a 3-second cooldown when the current Android content has existed for more than
        /// 0.5 s. Earlier calls are ignored, and a call during a running cooldown restarts it at 3.
        /// </summary>
        public void SetCurrentSignNull(bool setdelaytime = true)
        {
            if (this.newCuceTime > 0.5f)
            {
                this.androidCheckTime = 3f;
                this.canCheckAndroidImage = false;
            }
        }

        /// <summary>
        /// Runs every frame: newCuceTime always grows, and while the cooldown is active
        /// androidCheckTime counts down. Once it is below zero, checks are re-enabled and the
        /// current triple is cleared. At 60 frames per second, a 3-second cooldown ends after about
        /// 180 frames.
        /// </summary>
        void Update()
        {
            this.newCuceTime += Time.deltaTime;
            if (!this.canCheckAndroidImage)
            {
                this.androidCheckTime -= Time.deltaTime;

                if (this.androidCheckTime < 0f)
                {
                    this.canCheckAndroidImage = true;
                    this.currentHeadsign = string.Empty;
                    this.currentMid = string.Empty;
                    this.currentLocName = string.Empty;
                }
            }
        }

        /// <summary>
        /// Rebuilds the Android content for the image named by currentLocName: clears spriteTip,
        /// destroys all children, resets the parent to the origin with no rotation, and spawns at
        /// most one aim place whose vuforiaImageInfoAreaMarking matches. Gyro values become world
        /// positions as they are, parsed as invariant-culture floats, except angle and show length,
        /// which must be integer strings.
        /// </summary>
        public void InitSingAndroid()
        {
            spriteTip.Clear();
            this.DestorySignChild();
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            GameEntityCompment.Instances.tempSignParent.transform.position = Vector3.zero;


            List<AimPlaceInfoList> results = GetAimPlaceContent(currentMid, currentLocName);
            for (int i = 0; i < results.Count; i++)
            {
                AimPlaceInfoList aimPlaceInfoList = results[i];
                if (aimPlaceInfoList != null)
                {
                    ARMarketMapBox aRMarketMapBox = new ARMarketMapBox();
                    aRMarketMapBox.PosX = float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture);
                    aRMarketMapBox.PosY = float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture);
                    aRMarketMapBox.PosZ = float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture);
                    // remark4 "1" replaces the stored position with a point 3 units along the
                    // Android camera's current forward direction, measured from the origin.
                    if (aimPlaceInfoList.remark4 == "1")
                    {
                        Vector3 pos = GameEntityCompment.Instances.androidCamera.transform.forward * 3;
                        aRMarketMapBox.PosX = pos.x;
                        aRMarketMapBox.PosY = pos.y;
                        aRMarketMapBox.PosZ = pos.z;
                    }
                    aRMarketMapBox.Angle = int.Parse(aimPlaceInfoList.gyroPosAngle);
                    aRMarketMapBox.Scale = float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
                    aRMarketMapBox.TypeName = aimPlaceInfoList.name;
                    aRMarketMapBox.showLenth = int.Parse(aimPlaceInfoList.gyroPosShowLenth);

                    if (aimPlaceInfoList.type == "1")
                    {
                        GameObject go = Object.Instantiate(GameEntityCompment.Instances.tempSign);
                        go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                        go.transform.position = new Vector3(aRMarketMapBox.PosX, aRMarketMapBox.PosY, aRMarketMapBox.PosZ);
                        SignShow aShow = go.GetComponent<SignShow>();
                        aShow.showId = int.Parse(aimPlaceInfoList.id);
                        aShow.showName = aimPlaceInfoList.name;
                        // Type "1" signs on this path use a fixed show length of 200 and a mapRate
                        // of 2 instead of values from the entry.
                        aShow.showLenth = 200;
                        aShow.mapRate = 2;
                        go.SetActive(true);
                    }
                    else if (aimPlaceInfoList.type == "5")
                    {
                        ResourceUtility.LoadMediaPlayerItem("RoomMeidaPlayer", LoadRoomMediaPlayer, aRMarketMapBox);
                    }
                    else if (aimPlaceInfoList.type == "6")
                    {
                        ResourceUtility.LoadMediaPlayerItem(aimPlaceInfoList.name, LoadModel, aRMarketMapBox);
                    }
                    else if (aimPlaceInfoList.type == "7")
                    {
                        ResourceUtility.LoadMediaPlayerItem("SoundMeidaPlayer", LoadSoundMediaPlayer, aRMarketMapBox);
                    }
                    else if (aimPlaceInfoList.type == "8")
                    {
                        // On this path only type "8" ids are collected, whereas InitSign collects
                        // types "10" and "11".
                        spriteTip.Add(int.Parse(aimPlaceInfoList.id));
                        GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempSignImage);
                        go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                        go.transform.position = new Vector3(aRMarketMapBox.PosX, aRMarketMapBox.PosY, aRMarketMapBox.PosZ);
                        ImageShow aShow = go.GetComponent<ImageShow>();
                        aShow.showId = int.Parse(aimPlaceInfoList.id);
                        aShow.showName = aimPlaceInfoList.name;
                        // maprated keeps whatever the last ARKit start stored, or 1 if none has
                        // run.
                        aShow.mapRate = 1 / maprated;
                        aShow.showLenth = 200;
                        go.SetActive(true);
                    }
                    else if (aimPlaceInfoList.type == "10" || aimPlaceInfoList.type == "11")
                    {
                        GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapSignCommon);
                        go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                        go.transform.position = new Vector3(aRMarketMapBox.PosX, aRMarketMapBox.PosY, aRMarketMapBox.PosZ);
                        mapSignCommon aShow = go.GetComponent<mapSignCommon>();
                        aShow.marketMapBox = aimPlaceInfoList;
                        aShow.mapRate = 1.0f / maprated;
                        go.SetActive(true);
                    }
                    else if (aimPlaceInfoList.type == "100")
                    {
                        mapSignCommon aShow = this.InitType1001(aRMarketMapBox, aimPlaceInfoList);
                    }
                    else if (aimPlaceInfoList.type == "101")
                    {
                        // Type "101" becomes two signs from the same entry: the first clone drops
                        // AR contents in group "1001", the second drops group "1002". The second
                        // starts inactive and is handed to the first as goNextMapSign.
                        AimPlaceInfoList l1 = this.CloneNewList(aimPlaceInfoList, "1001");
                        mapSignCommon aShow1 = this.InitType1001(aRMarketMapBox, l1);

                        AimPlaceInfoList l2 = this.CloneNewList(aimPlaceInfoList, "1002");
                        mapSignCommon aShow2 = this.InitType1001(aRMarketMapBox, l2);
                        aShow2.gameObject.SetActive(false);

                        aShow1.goNextMapSign = aShow2.gameObject;
                    }
                    else if (aimPlaceInfoList.type == string.Empty)
                    {
                        // An entry with an empty type is built in the same way as type "100".
                        mapSignCommon aShow = this.InitType1001(aRMarketMapBox, aimPlaceInfoList);
                    }
                }
            }

        }

        /// <summary>
        /// Adds things for the current image without clearing first, trying three sources in order
        /// and stopping at the first that returns anything. The order is an area thing whose aim
        /// places match the image name, then a market-level thing, then an area's own aim group
        /// wrapped in a placeholder thing. Each lookup returns at most one item, and the spawned
        /// things are added to no tracked list, so area events never evaluate them.
        /// </summary>
        public void InitSignByChange()
        {
            // The parent is reset so that the camera-forward positions set by
            // InitThing1001IOSByChange stay world positions from the origin.
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            GameEntityCompment.Instances.tempSignParent.transform.position = Vector3.zero;
            List<ThingInfoList> thingResults = GetAimPlaceContentByChange(currentMid, currentLocName);
            for (int i = 0; i < thingResults.Count; i++)
            {
                MapThingCommon aShow = InitThing1001IOSByChange(thingResults[i]);
            }

            if (thingResults.Count == 0)
            {
                thingResults = GetAimPlaceContentByMarketThingChange(currentMid, currentLocName);
                for (int i = 0; i < thingResults.Count; i++)
                {
                    MapThingCommon aShow = InitThing1001IOSByChange(thingResults[i]);
                }
            }

            if (thingResults.Count == 0)
            {
                thingResults = GetAimPlaceGroupContentByChange(currentMid, currentLocName);
                for (int i = 0; i < thingResults.Count; i++)
                {
                    MapThingCommon aShow = InitThing1001IOSByChange(thingResults[i]);
                }
            }
        }

        /// <summary>
        /// Copies every listed field of an aim place into a new object, and builds a new
        /// arContentList with the same ArContentList objects except those whose groupId equals
        /// exceptGid. The content objects are shared, not copied, so a change to one shows in both
        /// lists.
        /// </summary>
        public AimPlaceInfoList CloneNewList(AimPlaceInfoList orgList, string exceptGid)
        {
            AimPlaceInfoList list = new AimPlaceInfoList();
            list.id = orgList.id;
            list.delFlag = orgList.delFlag;
            list.updateTime = orgList.updateTime;
            list.createTime = orgList.createTime;
            list.name = orgList.name;
            list.type = orgList.type;
            list.ownedLandMarkId = orgList.ownedLandMarkId;
            list.arContentGroupId = orgList.arContentGroupId;
            list.arKitPosX = orgList.arKitPosX;
            list.arKitPosY = orgList.arKitPosY;
            list.arKitPosZ = orgList.arKitPosZ;
            list.arKitScale = orgList.arKitScale;
            list.arKitAngle = orgList.arKitAngle;
            list.arKitShowLenth = orgList.arKitShowLenth;
            list.gyroPosX = orgList.gyroPosX;
            list.gyroPosY = orgList.gyroPosY;
            list.gyroPosZ = orgList.gyroPosZ;
            list.gyroPosScale = orgList.gyroPosScale;
            list.gyroPosAngle = orgList.gyroPosAngle;
            list.gyroPosShowLenth = orgList.gyroPosShowLenth;
            list.vuforiaImageInfoAreaMarking = orgList.vuforiaImageInfoAreaMarking;
            list.remark1 = orgList.remark1;
            list.remark2 = orgList.remark2;
            list.remark3 = orgList.remark3;
            list.remark4 = orgList.remark4;
            list.remark5 = orgList.remark5;
            list.remark6 = orgList.remark6;
            list.mapIndex = orgList.mapIndex;
            list.posX = orgList.posX;
            list.posY = orgList.posY;
            list.posZ = orgList.posZ;
            list.remark7 = orgList.remark7;
            list.remark8 = orgList.remark8;
            list.remark9 = orgList.remark9;
            list.frontLevelId = orgList.frontLevelId;
            list.icon = orgList.icon;
            list.iconRank = orgList.iconRank;
            list.aloneFlag = orgList.aloneFlag;
            list.autoPlay = orgList.autoPlay;
            list.autoDisplay = orgList.autoDisplay;
            list.showLevel = orgList.showLevel;
            list.templateId = orgList.templateId;
            list.areaId = orgList.areaId;
            list.thingId = orgList.thingId;
            list.aimGroupId = orgList.aimGroupId;
            list.templateAimId = orgList.templateAimId;
            list.arContentList = new List<ArContentList>();
            for (int i = 0; i < orgList.arContentList.Count; i++)
            {
                // Compared as string values; contents with a null groupId are always kept.
                if (orgList.arContentList[i].groupId != exceptGid)
                {
                    list.arContentList.Add(orgList.arContentList[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the aim place list of the first thing whose thingType is "13" in the map with
        /// this id, checking currentMarketMapInfo before the marketMapInfos cache. The result is
        /// the list stored in game data itself, so modifying it changes that data; when nothing
        /// matches, a new empty list is returned.
        /// </summary>
        public List<AimPlaceInfoList> GetAimPlaceContent(string mid)
        {
            List<AimPlaceInfoList> lsArList = new List<AimPlaceInfoList>();
            // When mid is the current map's id, the cache is not consulted even if it also holds
            // that id.
            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].thingType == "13")
                    {
                        lsArList = GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo.aimPlaceInfoList;
                        break;
                    }
                }
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                for (int i = 0; i < GameEntry.GameData.marketMapInfos[mid].thingInfoList.Count; i++)
                {
                    if (GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].thingType == "13")
                    {
                        lsArList = GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].aimGroupInfo.aimPlaceInfoList;
                        break;
                    }
                }
            }
            return lsArList;
        }

        /// <summary>
        /// Same search, then keeps only the first aim place whose vuforiaImageInfoAreaMarking
        /// equals areaName, so the result is a new list with zero or one entry. In the current-map
        /// branch, a thing with a null aim place list is skipped.
        /// </summary>
        public List<AimPlaceInfoList> GetAimPlaceContent(string mid, string areaName)
        {
            List<AimPlaceInfoList> lsArList = new List<AimPlaceInfoList>();
            List<AimPlaceInfoList> lsList = new List<AimPlaceInfoList>();
            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].thingType == "13" && GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo.aimPlaceInfoList != null)
                    {
                        lsArList = GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo.aimPlaceInfoList;
                        break;
                    }
                }
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                for (int i = 0; i < GameEntry.GameData.marketMapInfos[mid].thingInfoList.Count; i++)
                {
                    if (GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].thingType == "13")
                    {
                        lsArList = GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].aimGroupInfo.aimPlaceInfoList;
                        break;
                    }
                }
            }
            if (lsArList != null)
            {
                for (int i = 0; i < lsArList.Count; i++)
                {
                    if (lsArList[i].vuforiaImageInfoAreaMarking == areaName)
                    {
                        lsList.Add(lsArList[i]);
                        break;
                    }
                }
            }
            return lsList;

        }

        /// <summary>
        /// Searches the things inside each area of the map and returns, in a new list, the first
        /// thing that owns an aim place matching areaName; it returns on the first hit. Every area
        /// thing is expected to carry an aimGroupInfo, since it is read without a null test.
        /// </summary>
        public List<ThingInfoList> GetAimPlaceContentByChange(string mid, string areaName)
        {
            List<ThingInfoList> lsArList = new List<ThingInfoList>();

            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    for (int k = 0; k < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList.Count; k++)
                    {
                        if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[k].aimGroupInfo.aimPlaceInfoList != null)
                        {
                            for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[k].aimGroupInfo.aimPlaceInfoList.Count; j++)
                            {
                                if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[k].aimGroupInfo.aimPlaceInfoList[j].vuforiaImageInfoAreaMarking == areaName)
                                {
                                    lsArList.Add(GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].thingInfoList[k]);
                                    return lsArList;
                                }
                            }
                        }
                    }
                }
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                for (int i = 0; i < GameEntry.GameData.marketMapInfos[mid].areaInfoList.Count; i++)
                {
                    for (int k = 0; k < GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].thingInfoList.Count; k++)
                    {
                        if (GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].thingInfoList[k].aimGroupInfo.aimPlaceInfoList != null)
                        {
                            for (int j = 0; j < GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].thingInfoList[k].aimGroupInfo.aimPlaceInfoList.Count; j++)
                            {
                                if (GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].thingInfoList[k].aimGroupInfo.aimPlaceInfoList[j].vuforiaImageInfoAreaMarking == areaName)
                                {
                                    lsArList.Add(GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].thingInfoList[k]);
                                    return lsArList;
                                }
                            }
                        }
                    }
                }
            }
            return lsArList;
        }

        /// <summary>
        /// Checks each area's own aim group instead of its things. On a match, it returns a new
        /// placeholder ThingInfoList that carries that aim group, an orientation of "0", so its
        /// rotation parses to zero, and the id "00001".
        /// </summary>
        public List<ThingInfoList> GetAimPlaceGroupContentByChange(string mid, string areaName)
        {
            List<ThingInfoList> lsArList = new List<ThingInfoList>();

            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.areaInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].aimGroupInfo != null && GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].aimGroupInfo.aimPlaceInfoList != null)
                    {
                        for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].aimGroupInfo.aimPlaceInfoList.Count; j++)
                        {
                            if (GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].aimGroupInfo.aimPlaceInfoList[j].vuforiaImageInfoAreaMarking == areaName)
                            {
                                ThingInfoList tinfo = new ThingInfoList();
                                tinfo.orientation = "0";
                                tinfo.id = "00001";
                                tinfo.aimGroupInfo = GameEntry.GameData.currentMarketMapInfo.areaInfoList[i].aimGroupInfo;
                                lsArList.Add(tinfo);
                                return lsArList;
                            }
                        }
                    }
                }
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                for (int i = 0; i < GameEntry.GameData.marketMapInfos[mid].areaInfoList.Count; i++)
                {
                    if (GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].aimGroupInfo != null && GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].aimGroupInfo.aimPlaceInfoList != null)
                    {
                        for (int j = 0; j < GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].aimGroupInfo.aimPlaceInfoList.Count; j++)
                        {
                            if (GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].aimGroupInfo.aimPlaceInfoList[j].vuforiaImageInfoAreaMarking == areaName)
                            {
                                ThingInfoList tinfo = new ThingInfoList();
                                tinfo.orientation = "0";
                                tinfo.id = "00001";
                                tinfo.aimGroupInfo = GameEntry.GameData.marketMapInfos[mid].areaInfoList[i].aimGroupInfo;
                                lsArList.Add(tinfo);
                                return lsArList;
                            }
                        }
                    }
                }
            }
            return lsArList;
        }

        /// <summary>
        /// Same first-match search over the map's market-level things, skipping any thing without
        /// an aim group or aim place list.
        /// </summary>
        public List<ThingInfoList> GetAimPlaceContentByMarketThingChange(string mid, string areaName)
        {
            List<ThingInfoList> lsArList = new List<ThingInfoList>();

            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                for (int i = 0; i < GameEntry.GameData.currentMarketMapInfo.thingInfoList.Count; i++)
                {
                    if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo != null && GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo.aimPlaceInfoList != null)
                    {
                        for (int j = 0; j < GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo.aimPlaceInfoList.Count; j++)
                        {
                            if (GameEntry.GameData.currentMarketMapInfo.thingInfoList[i].aimGroupInfo.aimPlaceInfoList[j].vuforiaImageInfoAreaMarking == areaName)
                            {
                                lsArList.Add(GameEntry.GameData.currentMarketMapInfo.thingInfoList[i]);
                                return lsArList;
                            }
                        }
                    }
                }
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                for (int i = 0; i < GameEntry.GameData.marketMapInfos[mid].thingInfoList.Count; i++)
                {
                    if (GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].aimGroupInfo != null && GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].aimGroupInfo.aimPlaceInfoList != null)
                    {
                        for (int j = 0; j < GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].aimGroupInfo.aimPlaceInfoList.Count; j++)
                        {
                            if (GameEntry.GameData.marketMapInfos[mid].thingInfoList[i].aimGroupInfo.aimPlaceInfoList[j].vuforiaImageInfoAreaMarking == areaName)
                            {
                                lsArList.Add(GameEntry.GameData.marketMapInfos[mid].thingInfoList[i]);
                                return lsArList;
                            }
                        }
                    }
                }
            }
            return lsArList;
        }

        /// <summary>
        /// Returns the map's own thingInfoList by reference, or a new empty list when the id is
        /// unknown.
        /// </summary>
        public List<ThingInfoList> GetMarketThing(string mid)
        {
            List<ThingInfoList> lsArList = new List<ThingInfoList>();

            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                lsArList = GameEntry.GameData.currentMarketMapInfo.thingInfoList;
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                lsArList = GameEntry.GameData.marketMapInfos[mid].thingInfoList;
            }

            return lsArList;
        }

        /// <summary>
        /// Returns the map's areaInfoList by reference; unlike the other lookups, it returns null
        /// when the id matches neither the current map nor a cached one.
        /// </summary>
        public List<AreaInfoList> GetAreaListInfo(string mid)
        {
            List<AreaInfoList> lsArList = null;
            if (mid == GameEntry.GameData.currentMarketMapInfo.id)
            {
                lsArList = GameEntry.GameData.currentMarketMapInfo.areaInfoList;
            }
            else if (GameEntry.GameData.marketMapInfos.ContainsKey(mid))
            {
                lsArList = GameEntry.GameData.marketMapInfos[mid].areaInfoList;
            }

            return lsArList;
        }

        /// <summary>
        /// Android sign builder: places the sign at the box position as given, with no coordinate
        /// conversion, and attaches the entry as its data.
        /// </summary>
        private mapSignCommon InitType1001(ARMarketMapBox aitem, AimPlaceInfoList item)
        {
            GameObject go = UnityEngine.Object.Instantiate(GameEntityCompment.Instances.tempMapSignCommon);
            go.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            go.transform.position = new Vector3(aitem.PosX, aitem.PosY, aitem.PosZ);
            mapSignCommon aShow = go.GetComponent<mapSignCommon>();
            aShow.marketMapBox = item;
            aShow.mapRate = 1.0f / maprated;
            go.SetActive(true);
            return aShow;
        }

        /// <summary>
        /// Scans the whole DRARContent data table and returns, in table order, the rows whose
        /// GroupID equals groupid, or an empty list when none do.
        /// </summary>
        public List<DRARContent> GetArGroupContent(int groupid)
        {
            IDataTable<DRARContent> dtARContent = GameEntry.DataTable.GetDataTable<DRARContent>();
            List<DRARContent> list = new List<DRARContent>();
            foreach (DRARContent item in dtARContent)
            {
                if (item.GroupID == groupid)
                {
                    list.Add(item);
                }
            }
            return list;
        }
    }
}
