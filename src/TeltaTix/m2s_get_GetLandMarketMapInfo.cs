/*
 * Turns the server's reply to the "landMark/mapInfo" message into an m2c_GetMapInfo object and
 * passes it to a callback supplied by the caller. The constructor sets the message name, and
 * MsgAnalysis does all the work in one synchronous pass: it reads the "success" flag and, only
 * when that reads as "True", walks the "data" object into a tree of map, Vuforia image, aim-place,
 * area, thing and AR-content records. Areas and things share the same aimGroupInfo →
 * aimPlaceInfoList → arContentList → arContentChildList chain. Things appear both inside each area
 * and in a top-level list, so the same block of reads repeats three times. On failure only the
 * "error" text is copied, and the callback, if given, runs once at the end on either path.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
    /// <summary>
    /// 获取导览市场地图包信息 消息类
    /// </summary>
    public class m2s_get_GetLandMarketMapInfo : IMsgBase
    {
        /// <summary>
        /// Each new instance gets msgName set to the string "landMark/mapInfo" and nothing else.
        /// The other auto-properties (uid, rid, gid, session and postValues) keep the language
        /// default of null until something outside this class assigns them.
        /// </summary>
        public m2s_get_GetLandMarketMapInfo()
        {
            msgName = "landMark/mapInfo";

        }

        public string uid { get; set; }

        public string rid { get; set; }

        public string gid { get; set; }

        public string session { get; set; }

        /// <summary>
        /// The constructor assigns this once, but the public setter lets any holder of the instance
        /// replace it later. Whatever reads msgName sees the value as it stands at that moment, not
        /// necessarily "landMark/mapInfo".
        /// </summary>
        public string msgName { get; set; }

        public List<postValue> postValues { get; set; }

        /// <summary>
        /// Builds the reply object from res and hands it to action. Some sections read the JSON by
        /// direct indexing and ToString; the rest go through JsonValueHelper.CheckJsonValue,
        /// passing a per-field third argument such as string.Empty, "0" or "1". Direct reads need
        /// their key present with a non-null value. Nothing here catches exceptions, so a failed
        /// lookup anywhere in the tree leaves the method early and the callback is never called.
        /// res itself must not be null, because the log line calls its ToJson before any parsing
        /// starts.
        /// </summary>
        public void MsgAnalysis(JsonData res, Action<object> action)
        {
            // ToJson serializes the whole response again, including every nested area, thing and
            // AR-content list, each time a reply is parsed. The cost of this log line therefore
            // grows with the size of the map package, on top of the parsing that follows.
            Debug.Log("解析[获取导航包信息]消息.........." + res.ToJson());
            // A fresh result object is made for every call. This method fills only resultCode and
            // then either mapInfoData (success) or resultDesc (failure). Whichever of those two is
            // not assigned keeps whatever value the m2c_GetMapInfo constructor gives it.
            m2c_GetMapInfo msgBase = new m2c_GetMapInfo();

            // LitJson's JsonData.ToString on a boolean node returns the .NET Boolean text. A JSON
            // true therefore becomes "True" and false becomes "False", and that exact text is what
            // callers later see in resultCode. A missing "success" key fails in the indexer before
            // this assignment.
            msgBase.resultCode = res["success"].ToString();//返回结果代码
            // The string comparison is exact and case-sensitive. Only a genuine JSON boolean true,
            // rendered as "True", enters the parsing branch. A JSON string "true" stays lowercase
            // and a number 1 renders as "1", so both go to the error branch.
            if (msgBase.resultCode == "True")
            {
                // mapInfoData is created only on this success path. Each list below is assigned a
                // new empty List before its loop. Where a section is guarded against null, the
                // caller therefore still gets an empty list rather than a null one when the server
                // sends null for that section.
                msgBase.mapInfoData = new mapInfoData(); //获取信息列表
                // id, updateTime and createTime are read with the plain indexer and ToString, with
                // no fallback. res["data"] and these three keys must all exist with non-null
                // values. Otherwise the indexer or the ToString call throws before any later field
                // is filled.
                msgBase.mapInfoData.id = res["data"]["id"].ToString();
                msgBase.mapInfoData.updateTime = res["data"]["updateTime"].ToString();
                msgBase.mapInfoData.createTime = res["data"]["createTime"].ToString();
                // From here on, the map-level scalars go through CheckJsonValue instead of direct
                // indexing. The third argument for text and id fields is string.Empty, so these
                // keys can be left out by the server without stopping the parse.
                msgBase.mapInfoData.mapName = JsonValueHelper.CheckJsonValue(res["data"], "mapName", string.Empty);
                msgBase.mapInfoData.ownedCityId = JsonValueHelper.CheckJsonValue(res["data"], "ownedCityId", string.Empty);
                msgBase.mapInfoData.openDescribe = JsonValueHelper.CheckJsonValue(res["data"], "openDescribe", string.Empty);
                msgBase.mapInfoData.defaultMode = JsonValueHelper.CheckJsonValue(res["data"], "defaultMode", string.Empty);
                msgBase.mapInfoData.vuforiaImageGroupId = JsonValueHelper.CheckJsonValue(res["data"], "vuforiaImageGroupId", string.Empty);
                // Coordinates are kept as strings and given an empty fallback, not "0". A map with
                // no coordinates can therefore still be told apart from one placed at longitude 0,
                // latitude 0, which the show-point records below cannot do.
                msgBase.mapInfoData.longitude = JsonValueHelper.CheckJsonValue(res["data"], "longitude", string.Empty);
                msgBase.mapInfoData.latitude = JsonValueHelper.CheckJsonValue(res["data"], "latitude", string.Empty);
                msgBase.mapInfoData.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"], "frontLevelId", string.Empty);
                msgBase.mapInfoData.keyword = JsonValueHelper.CheckJsonValue(res["data"], "keyword", string.Empty);

                msgBase.mapInfoData.areaMapInfo = JsonValueHelper.CheckJsonValue(res["data"], "areaMapInfo", string.Empty);
                // mapRate, areaMapInfo and the other values are stored exactly as CheckJsonValue
                // returns them. Nothing in this method converts them to numbers or checks their
                // range, so any parsing and validation is left to the code that reads mapInfoData.
                msgBase.mapInfoData.mapRate = JsonValueHelper.CheckJsonValue(res["data"], "mapRate", string.Empty);
                msgBase.mapInfoData.markDescribe = JsonValueHelper.CheckJsonValue(res["data"], "markDescribe", string.Empty);
                msgBase.mapInfoData.showInPanel = JsonValueHelper.CheckJsonValue(res["data"], "showInPanel", string.Empty);

                // These three offset values use "0" as the fallback rather than an empty string.
                // If a consumer parses them as numbers, a missing offset then reads as no shift
                // instead of an empty string that would not parse.
                msgBase.mapInfoData.remark1 = JsonValueHelper.CheckJsonValue(res["data"], "remark1", "0"); //地图偏移量反偏x
                msgBase.mapInfoData.remark2 = JsonValueHelper.CheckJsonValue(res["data"], "remark2", "0"); //地图偏移量反偏y
                msgBase.mapInfoData.remark3 = JsonValueHelper.CheckJsonValue(res["data"], "remark3", "0"); //地图经过偏移后的偏移角度差

                // mapAngle likewise falls back to "0", so an absent angle behaves as no rotation
                // if it is parsed numerically. The value is still a string here, and no unit
                // conversion takes place in this method.
                msgBase.mapInfoData.mapAngle = JsonValueHelper.CheckJsonValue(res["data"], "mapAngle", "0");



                // The group object is always created, even when the reply has no Vuforia data.
                // Each of the six reads below indexes res["data"]["vuforiaImageGroup"] directly
                // before CheckJsonValue sees it, so the vuforiaImageGroup key itself must exist
                // inside data.
                msgBase.mapInfoData.vuforiaImageGroup = new VuforiaImageGroup(); //Vufori 图片组
                msgBase.mapInfoData.vuforiaImageGroup.id = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageGroup"], "id", string.Empty);
                msgBase.mapInfoData.vuforiaImageGroup.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageGroup"], "updateTime", string.Empty);
                msgBase.mapInfoData.vuforiaImageGroup.createTime = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageGroup"], "createTime", string.Empty);
                msgBase.mapInfoData.vuforiaImageGroup.vuforiaDataName = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageGroup"], "vuforiaDataName", string.Empty);
                msgBase.mapInfoData.vuforiaImageGroup.vuforiaName = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageGroup"], "vuforiaName", string.Empty);
                // This is the same key name as the map-level remark1 above, but it is read from
                // the group node and falls back to string.Empty instead of "0". The two remark1
                // values are unrelated fields on different objects.
                msgBase.mapInfoData.vuforiaImageGroup.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageGroup"], "remark1", string.Empty);

                /// <summary>
                /// vufora 图片列表信息
                /// </summary>
                msgBase.mapInfoData.vuforiaImageInfoList = new List<VuforiaImageInfoList>();
                // Count is read again on every pass, and each field below indexes the same path
                // anew. The vuforiaImageInfoList key must be present and must hold an array, since
                // its Count is read without a null guard. An empty array [] simply leaves the list
                // empty.
                for (int j = 0; j < res["data"]["vuforiaImageInfoList"].Count; j++)
                {
                    var vfInfoList = new VuforiaImageInfoList();
                    // Every field of a Vuforia entry goes through CheckJsonValue, so an entry may
                    // omit any key. For example, an entry carrying only "name" still yields a
                    // complete VuforiaImageInfoList with empty ids and "0" positions.
                    vfInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "id", string.Empty);
                    vfInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "updateTime", string.Empty);
                    vfInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "createTime", string.Empty);
                    vfInfoList.vuforiaImageGroupId = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "vuforiaImageGroupId", string.Empty);
                    vfInfoList.name = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "name", string.Empty);
                    vfInfoList.vuforiaImageTypeId = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "vuforiaImageTypeId", string.Empty);
                    vfInfoList.areaMarking = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "areaMarking", string.Empty);
                    vfInfoList.landMarkId = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "landMarkId", string.Empty);
                    // Position and angle fall back to "0" while the text fields fall back to
                    // empty. An entry that sends posX but not posY or posZ ends up with posY = "0"
                    // and posZ = "0", so a partial position still produces three values.
                    vfInfoList.posX = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "posX", "0");
                    vfInfoList.posY = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "posY", "0");
                    vfInfoList.posZ = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "posZ", "0");
                    vfInfoList.angle = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "angle", "0");
                    vfInfoList.vuforiaImage = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "vuforiaImage", string.Empty);
                    vfInfoList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "remark1", string.Empty);
                    vfInfoList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "remark2", string.Empty);
                    vfInfoList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["vuforiaImageInfoList"][j], "remark3", string.Empty);
                    // Entries are appended in array order. Index j in this list therefore matches
                    // index j in the JSON array, and any code that relies on server ordering sees
                    // the same order here.
                    msgBase.mapInfoData.vuforiaImageInfoList.Add(vfInfoList);
                }

                //aimPlaceContentList
                msgBase.mapInfoData.aimPlaceContentList = new List<AimPlaceContentList>();
                // Unlike the Vuforia entries, most aim-place content fields are read by direct
                // indexing and ToString. Every entry must therefore carry each of those keys with
                // a non-null value. A single missing or null key throws, and the whole reply is
                // then never delivered.
                for (int k = 0; k < res["data"]["aimPlaceContentList"].Count; k++)
                {
                    var aimContenList = new AimPlaceContentList();
                    // These reads have no fallback. JSON null is held by LitJson as a null
                    // reference, so a null "id" or "name" would make ToString throw rather than
                    // yield an empty string.
                    aimContenList.id = res["data"]["aimPlaceContentList"][k]["id"].ToString();
                    aimContenList.updateTime = res["data"]["aimPlaceContentList"][k]["updateTime"].ToString();
                    aimContenList.createTime = res["data"]["aimPlaceContentList"][k]["createTime"].ToString();
                    aimContenList.name = res["data"]["aimPlaceContentList"][k]["name"].ToString();
                    aimContenList.type = res["data"]["aimPlaceContentList"][k]["type"].ToString();
                    aimContenList.ownedLandMarkId = res["data"]["aimPlaceContentList"][k]["ownedLandMarkId"].ToString();
                    aimContenList.arContentGroupId = res["data"]["aimPlaceContentList"][k]["arContentGroupId"].ToString();
                    // The ARKit position and scale values are copied as the text LitJson produces
                    // for each node. A numeric 2 becomes "2", and a double keeps its .NET ToString
                    // form, so consumers that parse these strings get back the same formatting.
                    aimContenList.arKitPosX = res["data"]["aimPlaceContentList"][k]["arKitPosX"].ToString();
                    aimContenList.arKitPosY = res["data"]["aimPlaceContentList"][k]["arKitPosY"].ToString();
                    aimContenList.arKitPosZ = res["data"]["aimPlaceContentList"][k]["arKitPosZ"].ToString();
                    aimContenList.arKitScale = res["data"]["aimPlaceContentList"][k]["arKitScale"].ToString();
                    // arKitAngle is the only positional field in this block that goes through
                    // CheckJsonValue with fallback "0". It is therefore the one position-related
                    // key a content entry may leave out without the parse throwing.
                    aimContenList.arKitAngle = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "arKitAngle", "0");
                    // The key text must match the server's spelling exactly. A differently spelled
                    // key counts as missing and, because this read is direct, throws instead of
                    // defaulting.
                    aimContenList.arKitShowLenth = res["data"]["aimPlaceContentList"][k]["arKitShowLenth"].ToString();
                    // The gyro position, scale, angle and show-length values are all required in
                    // the same way as the ARKit ones above. None of them has a fallback, so a
                    // content entry without gyro data cannot be parsed.
                    aimContenList.gyroPosX = res["data"]["aimPlaceContentList"][k]["gyroPosX"].ToString();
                    aimContenList.gyroPosY = res["data"]["aimPlaceContentList"][k]["gyroPosY"].ToString();
                    aimContenList.gyroPosZ = res["data"]["aimPlaceContentList"][k]["gyroPosZ"].ToString();
                    aimContenList.gyroPosScale = res["data"]["aimPlaceContentList"][k]["gyroPosScale"].ToString();
                    aimContenList.gyroPosAngle = res["data"]["aimPlaceContentList"][k]["gyroPosAngle"].ToString();
                    aimContenList.gyroPosShowLenth = res["data"]["aimPlaceContentList"][k]["gyroPosShowLenth"].ToString();
                    // This area-marking value is read directly and is therefore required. It is
                    // stored as-is, and nothing here checks it against the areaMarking values of
                    // the Vuforia entries parsed earlier.
                    aimContenList.vuforiaImageInfoAreaMarking = res["data"]["aimPlaceContentList"][k]["vuforiaImageInfoAreaMarking"].ToString();
                    // The six remark fields are the only optional part of a content entry. They go
                    // through CheckJsonValue with an empty fallback, so they may be left out while
                    // the required fields above may not.
                    aimContenList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "remark1", string.Empty);
                    aimContenList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "remark2", string.Empty);
                    aimContenList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "remark3", string.Empty);
                    aimContenList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "remark4", string.Empty);
                    aimContenList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "remark5", string.Empty);
                    aimContenList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["aimPlaceContentList"][k], "remark6", string.Empty);
                    // A new child list is created for every content entry, so entries never share
                    // a list. It is created before the loop, so an entry whose child array is
                    // empty still gets an empty, non-null list.
                    aimContenList.aimPlaceContentChildList = new List<AimPlaceContentChildList>();
                    // The child array is required for every content entry because its Count is
                    // read without a guard. Its elements are walked with l, the loop variable for
                    // this nested level, while k still indexes the parent entry.
                    for (int l = 0; l < res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"].Count; l++)
                    {
                        var aimContenChildList = new AimPlaceContentChildList();

                        // All eight child fields are read directly and must each be present and
                        // non-null. This block has no CheckJsonValue fallback at all.
                        aimContenChildList.id = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["id"].ToString();
                        aimContenChildList.updateTime = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["updateTime"].ToString();
                        aimContenChildList.createTime = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["createTime"].ToString();
                        aimContenChildList.aimPlaceContentId = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["aimPlaceContentId"].ToString();
                        aimContenChildList.type = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["type"].ToString();
                        aimContenChildList.itemName = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["itemName"].ToString();
                        aimContenChildList.itemMess = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["itemMess"].ToString();
                        aimContenChildList.itemDes = res["data"]["aimPlaceContentList"][k]["aimPlaceContentChildList"][l]["itemDes"].ToString();

                        // The child is added to its parent's list inside the inner loop, before
                        // the parent is added to mapInfoData below. The finished list ends up in
                        // JSON order.
                        aimContenList.aimPlaceContentChildList.Add(aimContenChildList);
                    }

                    // The parent entry is appended only after its whole child list has been built.
                    // A throw inside the child loop therefore leaves this entry out, although the
                    // exception also ends the method.
                    msgBase.mapInfoData.aimPlaceContentList.Add(aimContenList);
                }




                //aimPlacePositionList
                msgBase.mapInfoData.aimPlacePositionList = new List<AimPlacePositionList>();
                // Aim-place positions are read entirely by direct indexing. The list key and every
                // field of every entry are required. The loop variable i here is scoped to this
                // loop and is reused later for areas and top-level things.
                for (int i = 0; i < res["data"]["aimPlacePositionList"].Count; i++)
                {
                    var aimPositionList = new AimPlacePositionList();
                    aimPositionList.id = res["data"]["aimPlacePositionList"][i]["id"].ToString();
                    aimPositionList.updateTime = res["data"]["aimPlacePositionList"][i]["updateTime"].ToString();
                    aimPositionList.createTime = res["data"]["aimPlacePositionList"][i]["createTime"].ToString();
                    aimPositionList.name = res["data"]["aimPlacePositionList"][i]["name"].ToString();
                    aimPositionList.type = res["data"]["aimPlacePositionList"][i]["type"].ToString();
                    // Positions stay as strings with no fallback, so a position entry must send
                    // posX, posY and posZ. No numeric conversion or range check is done here.
                    aimPositionList.posX = res["data"]["aimPlacePositionList"][i]["posX"].ToString();
                    aimPositionList.posY = res["data"]["aimPlacePositionList"][i]["posY"].ToString();
                    aimPositionList.posZ = res["data"]["aimPlacePositionList"][i]["posZ"].ToString();
                    // frontLevelId and ownedLandMarkId are copied as references to other records.
                    // This method does not check that any level or landmark with those ids exists
                    // in the reply.
                    aimPositionList.frontLevelId = res["data"]["aimPlacePositionList"][i]["frontLevelId"].ToString();
                    aimPositionList.ownedLandMarkId = res["data"]["aimPlacePositionList"][i]["ownedLandMarkId"].ToString();
                    // Positions are appended in array order, independently of the content list
                    // above. The two lists are not linked here by index or by id.
                    msgBase.mapInfoData.aimPlacePositionList.Add(aimPositionList);
                }


                /// <summary>
                /// 区域列表信息
                /// </summary>

                msgBase.mapInfoData.areaInfoList = new List<AreaInfoList>();


                // This guard only catches a JSON null, which LitJson stores as a null reference;
                // in that case areaInfoList stays empty. The key itself still has to exist,
                // because the string indexer is evaluated before the comparison and throws for a
                // missing key.
                if (res["data"]["areaInfoList"] != null)
                {
                    // Inside each area, j is reused in turn for show points, aim places and
                    // things. Each use is scoped to its own for statement, so the three inner
                    // loops do not interfere.
                    for (int i = 0; i < res["data"]["areaInfoList"].Count; i++)
                    {

                        // Every area field below goes through CheckJsonValue, so an area record
                        // may omit any scalar key. Its nested lists are handled separately, each
                        // with its own guard.
                        var areaInfoList = new AreaInfoList();
                        areaInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "id", string.Empty);
                        areaInfoList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "delFlag", string.Empty);
                        areaInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "updateTime", string.Empty);
                        areaInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "createTime", string.Empty);
                        areaInfoList.cityId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "cityId", string.Empty);
                        areaInfoList.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "landmarkId", string.Empty);
                        areaInfoList.areaName = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "areaName", string.Empty);
                        // Flags such as rankLevel, allowEdit, allowNavigate and publicArea are
                        // kept as strings with an empty fallback. A missing flag is therefore the
                        // empty string, not "false" or "0", and any consumer test has to account
                        // for that.
                        areaInfoList.rankLevel = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "rankLevel", string.Empty);
                        areaInfoList.allowEdit = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "allowEdit", string.Empty);
                        areaInfoList.allowNavigate = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "allowNavigate", string.Empty);
                        areaInfoList.publicArea = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "publicArea", string.Empty);
                        areaInfoList.remark = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "remark", string.Empty);
                        areaInfoList.icon = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "icon", string.Empty);
                        areaInfoList.keyword = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "keyword", string.Empty);
                        areaInfoList.video = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "video", string.Empty);
                        areaInfoList.textIntroduction = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "textIntroduction", string.Empty);
                        areaInfoList.url = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "url", string.Empty);
                        // showDistance is the only area scalar that falls back to "0" rather than
                        // empty, so an area without it still carries a parseable numeric string.
                        areaInfoList.showDistance = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "showDistance", "0");
                        areaInfoList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "templateId", string.Empty);
                        areaInfoList.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "frontLevelId", string.Empty);
                        areaInfoList.blockId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "blockId", string.Empty);
                        areaInfoList.areaType = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i], "areaType", string.Empty);

                        //areaShowPointList

                        areaInfoList.areaShowPointList = new List<AreaShowPointList>();

                        // As with the area list itself, only a JSON null is skipped here. Each
                        // area must still contain the areaShowPointList key, or the indexer throws
                        // before the null test is reached.
                        if (res["data"]["areaInfoList"][i]["areaShowPointList"] != null)
                        {
                            // Show points are walked with j. Their count comes from this area's
                            // own array, so areas with different numbers of points are handled
                            // independently.
                            for (int j = 0; j < res["data"]["areaInfoList"][i]["areaShowPointList"].Count; j++)
                            {
                                var areaPointList = new AreaShowPointList();

                                areaPointList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "id", string.Empty);
                                areaPointList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "delFlag", string.Empty);
                                areaPointList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "updateTime", string.Empty);
                                areaPointList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "createTime", string.Empty);
                                areaPointList.cityId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "cityId", string.Empty);
                                areaPointList.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "landmarkId", string.Empty);
                                areaPointList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "areaId", string.Empty);
                                areaPointList.pointName = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "pointName", string.Empty);
                                areaPointList.doorFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "doorFlag", string.Empty);
                                // A show point's remark falls back to "0", while the area's own
                                // remark above falls back to empty. Code reading these two fields
                                // cannot rely on the same empty-value convention.
                                areaPointList.remark = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "remark", "0");
                                // mapX and mapY fall back to "0" but mapIndex falls back to empty.
                                // A point with no map data therefore sits at map position (0, 0)
                                // with no index.
                                areaPointList.mapX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "mapX", "0");
                                areaPointList.mapY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "mapY", "0");
                                areaPointList.mapIndex = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "mapIndex", string.Empty);
                                // Unlike the map-level coordinates, a show point's longitude and
                                // latitude fall back to "0". A point with no coordinates looks
                                // identical to one actually placed at 0, 0.
                                areaPointList.longitude = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "longitude", "0");
                                areaPointList.latitude = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["areaShowPointList"][j], "latitude", "0");
                                // Points are added to the area's list in JSON order. The area
                                // itself is added to mapInfoData only after all its nested lists
                                // are complete.
                                areaInfoList.areaShowPointList.Add(areaPointList);
                            }
                        }

                        //aimGroup
                        areaInfoList.aimGroupInfo = new AimGroupInfo();

                        // Here both an absent key and a JSON null are skipped: ContainsKey runs
                        // first, and && short-circuits, so the indexer is never reached for a
                        // missing key. When skipped, aimGroupInfo stays the blank object created
                        // above, and this method never assigns its aimPlaceInfoList.
                        if (res["data"]["areaInfoList"][i].Inst_Object.ContainsKey("aimGroupInfo") && res["data"]["areaInfoList"][i]["aimGroupInfo"] != null)
                        {
                            // With the group present, each scalar goes through CheckJsonValue, so
                            // a group object with only some keys is still read in full, with empty
                            // strings for anything absent.
                            areaInfoList.aimGroupInfo.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "id", string.Empty);
                            areaInfoList.aimGroupInfo.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "delFlag", string.Empty);
                            areaInfoList.aimGroupInfo.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "updateTime", string.Empty);
                            areaInfoList.aimGroupInfo.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "createTime", string.Empty);
                            areaInfoList.aimGroupInfo.cityId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "cityId", string.Empty);
                            areaInfoList.aimGroupInfo.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "landmarkId", string.Empty);
                            areaInfoList.aimGroupInfo.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "areaId", string.Empty);
                            // areaId and thingId are copied exactly as sent. Nothing checks them
                            // against the enclosing area's id, so the group keeps whatever the
                            // server put there even if it differs from its parent.
                            areaInfoList.aimGroupInfo.thingId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "thingId", string.Empty);
                            areaInfoList.aimGroupInfo.groupName = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "groupName", string.Empty);
                            areaInfoList.aimGroupInfo.aimTemplateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "aimTemplateId", string.Empty);
                            areaInfoList.aimGroupInfo.userArea = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "userArea", string.Empty);
                            // The group remark falls back to "0", matching the show-point remark
                            // rather than the area remark. Inside this group, only remark uses a
                            // numeric fallback.
                            areaInfoList.aimGroupInfo.remark = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"], "remark", "0");


                            //aimPlaceInfoList
                            areaInfoList.aimGroupInfo.aimPlaceInfoList = new List<AimPlaceInfoList>();
                            // The aim-place list gets the same two-step guard as the group: it
                            // must be present and non-null to be read. Otherwise the list created
                            // just above stays empty. The list exists only when the group passed
                            // its own guard.
                            if (res["data"]["areaInfoList"][i]["aimGroupInfo"].Inst_Object.ContainsKey("aimPlaceInfoList") && res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"] != null)
                            {
                                // Aim places are walked with j inside area i. Their arContentList
                                // and arContentChildList loops below use k and l.
                                for (int j = 0; j < res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"].Count; j++)
                                {
                                    var aimPlaceInfoList = new AimPlaceInfoList();
                                    // Every aim-place field here uses CheckJsonValue. This is
                                    // unlike the older aimPlaceContentList block, where most of
                                    // the same-named fields are direct reads and required.
                                    aimPlaceInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "id", string.Empty);
                                    aimPlaceInfoList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "delFlag", string.Empty);
                                    aimPlaceInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "updateTime", string.Empty);
                                    aimPlaceInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "createTime", string.Empty);
                                    aimPlaceInfoList.name = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "name", string.Empty);
                                    aimPlaceInfoList.type = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "type", string.Empty);
                                    aimPlaceInfoList.ownedLandMarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "ownedLandMarkId", string.Empty);
                                    aimPlaceInfoList.arContentGroupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arContentGroupId", string.Empty);
                                    // ARKit position and angle fall back to "0", and so do show
                                    // length and the gyro values below. An aim place with no
                                    // placement data therefore reads as the origin with no
                                    // rotation.
                                    aimPlaceInfoList.arKitPosX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitPosX", "0");
                                    aimPlaceInfoList.arKitPosY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitPosY", "0");
                                    aimPlaceInfoList.arKitPosZ = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitPosZ", "0");
                                    // Scale falls back to "1" rather than "0". If the string is
                                    // parsed as a multiplier, a missing scale leaves size
                                    // unchanged, whereas "0" would shrink the content to nothing.
                                    aimPlaceInfoList.arKitScale = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitScale", "1");
                                    aimPlaceInfoList.arKitAngle = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitAngle", "0");
                                    aimPlaceInfoList.arKitShowLenth = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitShowLenth", "0");
                                    aimPlaceInfoList.gyroPosX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosX", "0");
                                    aimPlaceInfoList.gyroPosY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosY", "0");
                                    aimPlaceInfoList.gyroPosZ = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosZ", "0");
                                    // The gyro scale follows the same rule as the ARKit scale:
                                    // fallback "1", while gyro position, angle and show length
                                    // fall back to "0".
                                    aimPlaceInfoList.gyroPosScale = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosScale", "1");
                                    aimPlaceInfoList.gyroPosAngle = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosAngle", "0");
                                    aimPlaceInfoList.gyroPosShowLenth = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosShowLenth", "0");
                                    aimPlaceInfoList.vuforiaImageInfoAreaMarking = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "vuforiaImageInfoAreaMarking", string.Empty);
                                    aimPlaceInfoList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark1", string.Empty);
                                    aimPlaceInfoList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark2", string.Empty);
                                    aimPlaceInfoList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark3", string.Empty);
                                    aimPlaceInfoList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark4", string.Empty);
                                    aimPlaceInfoList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark5", string.Empty);
                                    aimPlaceInfoList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark6", string.Empty);
                                    // Map placement for the aim place: mapIndex falls back to
                                    // empty, and posX, posY and posZ fall back to "0". This
                                    // matches the show-point pattern of an empty index with zero
                                    // coordinates.
                                    aimPlaceInfoList.mapIndex = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "mapIndex", string.Empty);
                                    aimPlaceInfoList.posX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "posX", "0");
                                    aimPlaceInfoList.posY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "posY", "0");
                                    aimPlaceInfoList.posZ = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "posZ", "0");
                                    // remark7 to remark9 come after the position fields in this
                                    // list but are still optional with an empty fallback. The JSON
                                    // key order has no effect, because each key is looked up by
                                    // name.
                                    aimPlaceInfoList.remark7 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark7", string.Empty);
                                    aimPlaceInfoList.remark8 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark8", string.Empty);
                                    aimPlaceInfoList.remark9 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark9", string.Empty);
                                    aimPlaceInfoList.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "frontLevelId", string.Empty);
                                    // The display-related strings (iconRank, icon, aloneFlag,
                                    // autoPlay, autoDisplay, showLevel) keep an empty fallback. A
                                    // consumer that treats them as flags has to decide what empty
                                    // means.
                                    aimPlaceInfoList.iconRank = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "iconRank", string.Empty);
                                    aimPlaceInfoList.icon = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "icon", string.Empty);
                                    aimPlaceInfoList.aloneFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "aloneFlag", string.Empty);
                                    aimPlaceInfoList.autoPlay = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "autoPlay", string.Empty);
                                    aimPlaceInfoList.autoDisplay = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "autoDisplay", string.Empty);
                                    aimPlaceInfoList.showLevel = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "showLevel", string.Empty);
                                    // The id fields linking this aim place to a template, area,
                                    // thing and group are copied as-is. No cross-check against the
                                    // enclosing area or group is made during parsing.
                                    aimPlaceInfoList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "templateId", string.Empty);
                                    aimPlaceInfoList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "areaId", string.Empty);
                                    aimPlaceInfoList.thingId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "thingId", string.Empty);
                                    aimPlaceInfoList.aimGroupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "aimGroupId", string.Empty);
                                    aimPlaceInfoList.templateAimId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "templateAimId", string.Empty);

                                    //arContentList
                                    aimPlaceInfoList.arContentList = new List<ArContentList>();
                                    // This list has only a null guard, with no ContainsKey, so
                                    // every aim place must include an arContentList key. A JSON
                                    // null yields an empty list, and a missing key throws.
                                    if (res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"] != null)
                                    {
                                        // AR content items are walked with k. Each item's child
                                        // loop below uses l, matching the depth of the area →
                                        // group → aim place → content → child chain.
                                        for (int k = 0; k < res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"].Count; k++)
                                        {
                                            var arContentList = new ArContentList();
                                            // All AR content fields go through CheckJsonValue with
                                            // an empty fallback, including resourceSize. None of
                                            // them gets a numeric default.
                                            arContentList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "id", string.Empty);
                                            arContentList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "delFlag", string.Empty);
                                            arContentList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "updateTime", string.Empty);
                                            arContentList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "createTime", string.Empty);
                                            arContentList.groupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "groupId", string.Empty);
                                            arContentList.name = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "name", string.Empty);
                                            arContentList.type = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "type", string.Empty);
                                            // The media fields (text, image, url, voice, movie,
                                            // model, cfile) are stored as plain strings. This
                                            // method does not fetch, validate or resolve any of
                                            // them.
                                            arContentList.text = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "text", string.Empty);
                                            arContentList.image = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "image", string.Empty);
                                            arContentList.url = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "url", string.Empty);
                                            arContentList.voice = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "voice", string.Empty);
                                            arContentList.movie = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "movie", string.Empty);
                                            arContentList.model = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "model", string.Empty);
                                            arContentList.cfile = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "cfile", string.Empty);
                                            // resourceSize stays a string with an empty fallback.
                                            // Code that sums or compares sizes has to handle the
                                            // empty case itself, because nothing here converts it
                                            // to a number.
                                            arContentList.resourceSize = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "resourceSize", string.Empty);
                                            // remark1 to remark10 on AR content use the same
                                            // lowercase names as their JSON keys. This differs
                                            // from the child records below, whose properties are
                                            // capitalised.
                                            arContentList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark1", string.Empty);
                                            arContentList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark2", string.Empty);
                                            arContentList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark3", string.Empty);
                                            arContentList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark4", string.Empty);
                                            arContentList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark5", string.Empty);
                                            arContentList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark6", string.Empty);
                                            arContentList.remark7 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark7", string.Empty);
                                            arContentList.remark8 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark8", string.Empty);
                                            arContentList.remark9 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark9", string.Empty);
                                            arContentList.remark10 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark10", string.Empty);
                                            // The AR content's ids (area, thing, group, template,
                                            // aim place) are copied without being compared to the
                                            // ids of the records that enclose it.
                                            arContentList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "areaId", string.Empty);
                                            arContentList.thingId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "thingId", string.Empty);
                                            arContentList.aimGroupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "aimGroupId", string.Empty);
                                            arContentList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "templateId", string.Empty);
                                            arContentList.templateAimId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "templateAimId", string.Empty);
                                            arContentList.activationMode = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "activationMode", string.Empty);
                                            arContentList.aimPlaceId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "aimPlaceId", string.Empty);
                                            arContentList.templateArId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "templateArId", string.Empty);

                                            //arContentChildList
                                            arContentList.arContentChildList = new List<ArContentChildList>();
                                            // The child list has only a null guard, so every AR
                                            // content item must carry the arContentChildList key.
                                            // A null value leaves the list empty.
                                            if (res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"] != null)
                                            {
                                                // Children are walked with l. Each child is added to
                                                // its own content item's list, so children from
                                                // different content items never mix.
                                                for (int l = 0; l < res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"].Count; l++)
                                                {
                                                    var arContentChildList = new ArContentChildList();
                                                    arContentChildList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "id", string.Empty);
                                                    arContentChildList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "delFlag", string.Empty);
                                                    arContentChildList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "updateTime", string.Empty);
                                                    arContentChildList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "createTime", string.Empty);
                                                    arContentChildList.arContentId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "arContentId", string.Empty);
                                                    // The JSON key is lowercase "remark1", but the
                                                    // property is Remark1. The same
                                                    // lowercase-to-capitalised mapping applies through
                                                    // remark15, so renaming one side needs care to keep
                                                    // the pairs aligned.
                                                    arContentChildList.Remark1 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark1", string.Empty);
                                                    arContentChildList.Remark2 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark2", string.Empty);
                                                    arContentChildList.Remark3 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark3", string.Empty);
                                                    arContentChildList.Remark4 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark4", string.Empty);
                                                    arContentChildList.Remark5 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark5", string.Empty);
                                                    arContentChildList.Remark6 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark6", string.Empty);
                                                    arContentChildList.Remark7 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark7", string.Empty);
                                                    arContentChildList.Remark8 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark8", string.Empty);
                                                    arContentChildList.Remark9 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark9", string.Empty);
                                                    arContentChildList.Remark10 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark10", string.Empty);
                                                    arContentChildList.Remark11 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark11", string.Empty);
                                                    arContentChildList.Remark12 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark12", string.Empty);
                                                    arContentChildList.Remark13 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark13", string.Empty);
                                                    arContentChildList.Remark14 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark14", string.Empty);
                                                    arContentChildList.Remark15 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark15", string.Empty);
                                                    // Each child is appended in JSON order. The content
                                                    // item is added to its aim place only after all its
                                                    // children are in place.
                                                    arContentList.arContentChildList.Add(arContentChildList);
                                                }
                                            }

                                            // The content item joins its aim place's list once
                                            // complete, and the aim place joins the group's list
                                            // below once all its content is complete.
                                            aimPlaceInfoList.arContentList.Add(arContentList);
                                        }
                                    }

                                    // The aim place is appended last, after its nested lists are
                                    // built. A finished aim place therefore always has non-null
                                    // arContentList and, for each content item, a non-null
                                    // arContentChildList.
                                    areaInfoList.aimGroupInfo.aimPlaceInfoList.Add(aimPlaceInfoList);
                                }
                            }
                        }



                        //thingInfoList
                        areaInfoList.thingInfoList = new List<ThingInfoList>();
                        // Things inside an area have only a null guard, so every area must include
                        // the thingInfoList key. The list created just above stays empty when the
                        // value is null.
                        if (res["data"]["areaInfoList"][i]["thingInfoList"] != null)
                        {
                            // Things in an area are walked with j. Their nested group, aim-place,
                            // content and child loops use k, l and m, one letter deeper than the
                            // area-level chain because of the extra thing level.
                            for (int j = 0; j < res["data"]["areaInfoList"][i]["thingInfoList"].Count; j++)
                            {
                                var thingInfoList = new ThingInfoList();
                                // Each area thing's scalars use CheckJsonValue. This block mirrors
                                // the top-level thing block further down, differing only in the
                                // areaId fallback.
                                thingInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "id", string.Empty);
                                thingInfoList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "delFlag", string.Empty);
                                thingInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "updateTime", string.Empty);
                                thingInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "createTime", string.Empty);
                                thingInfoList.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "landmarkId", string.Empty);
                                thingInfoList.thingName = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "thingName", string.Empty);
                                thingInfoList.thingType = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "thingType", string.Empty);
                                thingInfoList.rankLevel = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "rankLevel", string.Empty);
                                thingInfoList.allowNavigate = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "allowNavigate", string.Empty);
                                thingInfoList.remark = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "remark", string.Empty);
                                thingInfoList.icon = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "icon", string.Empty);
                                thingInfoList.keyword = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "keyword", string.Empty);
                                thingInfoList.image = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "image", string.Empty);
                                thingInfoList.textIntroduction = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "textIntroduction", string.Empty);
                                // orientation and showDistance fall back to "0", so a thing with
                                // neither still has parseable numeric strings for both.
                                thingInfoList.orientation = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "orientation", "0");
                                thingInfoList.showDistance = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "showDistance", "0");
                                thingInfoList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "templateId", string.Empty);
                                thingInfoList.cityId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "cityId", string.Empty);
                                // areaId here falls back to empty, while the top-level thing list
                                // falls back to "0" for the same field. An area thing without
                                // areaId ends up as "" rather than "0".
                                thingInfoList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "areaId", string.Empty);
                                // Map position falls back to "0","0", with mapIndex falling back
                                // to empty, the same convention used for show points.
                                thingInfoList.mapX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "mapX", "0");
                                thingInfoList.mapY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "mapY", "0");
                                thingInfoList.mapIndex = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j], "mapIndex", string.Empty);

                                //aimGroup
                                thingInfoList.aimGroupInfo = new AimGroupInfo();

                                // The same ContainsKey-then-null guard as the area's group: a
                                // thing with no aimGroupInfo, or a null one, keeps the blank
                                // AimGroupInfo created above, and its aimPlaceInfoList is not
                                // assigned by this method.
                                if (res["data"]["areaInfoList"][i]["thingInfoList"][j].Inst_Object.ContainsKey("aimGroupInfo") && res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"] != null)
                                {
                                    // Group scalars for a thing are read exactly as for an area's
                                    // group, including the "0" fallback for remark further down.
                                    thingInfoList.aimGroupInfo.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "id", string.Empty);
                                    thingInfoList.aimGroupInfo.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "delFlag", string.Empty);
                                    thingInfoList.aimGroupInfo.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "updateTime", string.Empty);
                                    thingInfoList.aimGroupInfo.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "createTime", string.Empty);
                                    thingInfoList.aimGroupInfo.cityId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "cityId", string.Empty);
                                    thingInfoList.aimGroupInfo.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "landmarkId", string.Empty);
                                    thingInfoList.aimGroupInfo.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "areaId", string.Empty);
                                    thingInfoList.aimGroupInfo.thingId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "thingId", string.Empty);
                                    thingInfoList.aimGroupInfo.groupName = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "groupName", string.Empty);
                                    thingInfoList.aimGroupInfo.aimTemplateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "aimTemplateId", string.Empty);
                                    thingInfoList.aimGroupInfo.userArea = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "userArea", string.Empty);
                                    // remark falls back to "0" here as well, so groups on areas
                                    // and groups on things share the same fallback values.
                                    thingInfoList.aimGroupInfo.remark = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"], "remark", "0");


                                    //aimPlaceInfoList
                                    thingInfoList.aimGroupInfo.aimPlaceInfoList = new List<AimPlaceInfoList>();
                                    // The aim-place list of a thing's group needs the key present
                                    // and non-null. Otherwise the empty list created above is
                                    // kept.
                                    if (res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"].Inst_Object.ContainsKey("aimPlaceInfoList") && res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"] != null)
                                    {
                                        // Aim places under a thing are walked with k, since j is
                                        // already the thing index within the area.
                                        for (int k = 0; k < res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"].Count; k++)
                                        {
                                            var aimPlaceInfoList = new AimPlaceInfoList();
                                            aimPlaceInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "id", string.Empty);
                                            aimPlaceInfoList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "delFlag", string.Empty);
                                            aimPlaceInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "updateTime", string.Empty);
                                            aimPlaceInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "createTime", string.Empty);
                                            aimPlaceInfoList.name = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "name", string.Empty);
                                            aimPlaceInfoList.type = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "type", string.Empty);
                                            aimPlaceInfoList.ownedLandMarkId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "ownedLandMarkId", string.Empty);
                                            aimPlaceInfoList.arContentGroupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arContentGroupId", string.Empty);
                                            // Position, angle and show length fall back to "0" and
                                            // scales fall back to "1", the same fallbacks used for
                                            // aim places under an area's group.
                                            aimPlaceInfoList.arKitPosX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arKitPosX", "0");
                                            aimPlaceInfoList.arKitPosY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arKitPosY", "0");
                                            aimPlaceInfoList.arKitPosZ = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arKitPosZ", "0");
                                            // arKitScale fallback "1": a parsed missing scale
                                            // leaves size as is, where "0" would collapse it. The
                                            // gyro scale below follows the same rule.
                                            aimPlaceInfoList.arKitScale = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arKitScale", "1");
                                            aimPlaceInfoList.arKitAngle = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arKitAngle", "0");
                                            aimPlaceInfoList.arKitShowLenth = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "arKitShowLenth", "0");
                                            aimPlaceInfoList.gyroPosX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "gyroPosX", "0");
                                            aimPlaceInfoList.gyroPosY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "gyroPosY", "0");
                                            aimPlaceInfoList.gyroPosZ = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "gyroPosZ", "0");
                                            aimPlaceInfoList.gyroPosScale = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "gyroPosScale", "1");
                                            aimPlaceInfoList.gyroPosAngle = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "gyroPosAngle", "0");
                                            aimPlaceInfoList.gyroPosShowLenth = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "gyroPosShowLenth", "0");
                                            aimPlaceInfoList.vuforiaImageInfoAreaMarking = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "vuforiaImageInfoAreaMarking", string.Empty);
                                            aimPlaceInfoList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark1", string.Empty);
                                            aimPlaceInfoList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark2", string.Empty);
                                            aimPlaceInfoList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark3", string.Empty);
                                            aimPlaceInfoList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark4", string.Empty);
                                            aimPlaceInfoList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark5", string.Empty);
                                            aimPlaceInfoList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark6", string.Empty);
                                            // mapIndex is empty when absent, and posX, posY and
                                            // posZ are "0", matching the area-level aim-place
                                            // fields.
                                            aimPlaceInfoList.mapIndex = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "mapIndex", string.Empty);
                                            aimPlaceInfoList.posX = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "posX", "0");
                                            aimPlaceInfoList.posY = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "posY", "0");
                                            aimPlaceInfoList.posZ = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "posZ", "0");
                                            aimPlaceInfoList.remark7 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark7", string.Empty);
                                            aimPlaceInfoList.remark8 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark8", string.Empty);
                                            aimPlaceInfoList.remark9 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "remark9", string.Empty);
                                            aimPlaceInfoList.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "frontLevelId", string.Empty);
                                            aimPlaceInfoList.iconRank = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "iconRank", string.Empty);
                                            aimPlaceInfoList.icon = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "icon", string.Empty);
                                            aimPlaceInfoList.aloneFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "aloneFlag", string.Empty);
                                            aimPlaceInfoList.autoPlay = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "autoPlay", string.Empty);
                                            aimPlaceInfoList.autoDisplay = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "autoDisplay", string.Empty);
                                            aimPlaceInfoList.showLevel = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "showLevel", string.Empty);
                                            aimPlaceInfoList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "templateId", string.Empty);
                                            aimPlaceInfoList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "areaId", string.Empty);
                                            aimPlaceInfoList.thingId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "thingId", string.Empty);
                                            aimPlaceInfoList.aimGroupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "aimGroupId", string.Empty);
                                            aimPlaceInfoList.templateAimId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k], "templateAimId", string.Empty);

                                            //arContentList
                                            aimPlaceInfoList.arContentList = new List<ArContentList>();
                                            // Each aim place under a thing must carry the
                                            // arContentList key. Only a JSON null is skipped, and
                                            // that leaves the list empty.
                                            if (res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"] != null)
                                            {
                                                // Content items here are walked with l, and their
                                                // children with m, the deepest loop variable in the
                                                // method.
                                                for (int l = 0; l < res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"].Count; l++)
                                                {
                                                    var arContentList = new ArContentList();
                                                    // AR content fields under a thing are read with the
                                                    // same keys and empty fallbacks as under an area, so
                                                    // both paths produce identical ArContentList shapes.
                                                    arContentList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "id", string.Empty);
                                                    arContentList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "delFlag", string.Empty);
                                                    arContentList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "updateTime", string.Empty);
                                                    arContentList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "createTime", string.Empty);
                                                    arContentList.groupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "groupId", string.Empty);
                                                    arContentList.name = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "name", string.Empty);
                                                    arContentList.type = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "type", string.Empty);
                                                    arContentList.text = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "text", string.Empty);
                                                    arContentList.image = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "image", string.Empty);
                                                    arContentList.url = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "url", string.Empty);
                                                    arContentList.voice = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "voice", string.Empty);
                                                    arContentList.movie = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "movie", string.Empty);
                                                    arContentList.model = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "model", string.Empty);
                                                    arContentList.cfile = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "cfile", string.Empty);
                                                    arContentList.resourceSize = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "resourceSize", string.Empty);
                                                    arContentList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark1", string.Empty);
                                                    arContentList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark2", string.Empty);
                                                    arContentList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark3", string.Empty);
                                                    arContentList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark4", string.Empty);
                                                    arContentList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark5", string.Empty);
                                                    arContentList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark6", string.Empty);
                                                    arContentList.remark7 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark7", string.Empty);
                                                    arContentList.remark8 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark8", string.Empty);
                                                    arContentList.remark9 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark9", string.Empty);
                                                    arContentList.remark10 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "remark10", string.Empty);
                                                    arContentList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "areaId", string.Empty);
                                                    arContentList.thingId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "thingId", string.Empty);
                                                    arContentList.aimGroupId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "aimGroupId", string.Empty);
                                                    arContentList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "templateId", string.Empty);
                                                    arContentList.templateAimId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "templateAimId", string.Empty);
                                                    arContentList.activationMode = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "activationMode", string.Empty);
                                                    arContentList.aimPlaceId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "aimPlaceId", string.Empty);
                                                    arContentList.templateArId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l], "templateArId", string.Empty);

                                                    //arContentChildList
                                                    arContentList.arContentChildList = new List<ArContentChildList>();
                                                    // Each content item needs the arContentChildList key
                                                    // present; a null value gives an empty child list.
                                                    if (res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"] != null)
                                                    {
                                                        // m indexes children of content item l, of aim place
                                                        // k, of thing j, of area i. Every read in this loop
                                                        // walks that full path from res each time.
                                                        for (int m = 0; m < res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"].Count; m++)
                                                        {
                                                            var arContentChildList = new ArContentChildList();
                                                            arContentChildList.id = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "id", string.Empty);
                                                            arContentChildList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "delFlag", string.Empty);
                                                            arContentChildList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "updateTime", string.Empty);
                                                            arContentChildList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "createTime", string.Empty);
                                                            arContentChildList.arContentId = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "arContentId", string.Empty);
                                                            // The lowercase JSON key maps to the capitalised
                                                            // Remark property here too, through remark15.
                                                            arContentChildList.Remark1 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark1", string.Empty);
                                                            arContentChildList.Remark2 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark2", string.Empty);
                                                            arContentChildList.Remark3 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark3", string.Empty);
                                                            arContentChildList.Remark4 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark4", string.Empty);
                                                            arContentChildList.Remark5 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark5", string.Empty);
                                                            arContentChildList.Remark6 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark6", string.Empty);
                                                            arContentChildList.Remark7 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark7", string.Empty);
                                                            arContentChildList.Remark8 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark8", string.Empty);
                                                            arContentChildList.Remark9 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark9", string.Empty);
                                                            arContentChildList.Remark10 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark10", string.Empty);
                                                            arContentChildList.Remark11 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark11", string.Empty);
                                                            arContentChildList.Remark12 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark12", string.Empty);
                                                            arContentChildList.Remark13 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark13", string.Empty);
                                                            arContentChildList.Remark14 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark14", string.Empty);
                                                            arContentChildList.Remark15 = JsonValueHelper.CheckJsonValue(res["data"]["areaInfoList"][i]["thingInfoList"][j]["aimGroupInfo"]["aimPlaceInfoList"][k]["arContentList"][l]["arContentChildList"][m], "remark15", string.Empty);
                                                            // Children, content items, aim places and things are
                                                            // each appended only after their own nested lists
                                                            // are finished, so every object added is already
                                                            // complete.
                                                            arContentList.arContentChildList.Add(arContentChildList);
                                                        }
                                                    }

                                                    aimPlaceInfoList.arContentList.Add(arContentList);
                                                }
                                            }

                                            thingInfoList.aimGroupInfo.aimPlaceInfoList.Add(aimPlaceInfoList);
                                        }
                                    }
                                }



                                // A thing joins its area's list after its group and all nested
                                // content are built. The area joins mapInfoData after all its
                                // things are added.
                                areaInfoList.thingInfoList.Add(thingInfoList);
                            }
                        }

                        // Areas are appended in JSON order, and each area carries its own
                        // separately built show-point, group and thing data.
                        msgBase.mapInfoData.areaInfoList.Add(areaInfoList);
                    }
                }


                /// <summary>
                /// Thing 信息列表
                /// </summary>
                msgBase.mapInfoData.thingInfoList = new List<ThingInfoList>();

                // The top-level thing list is filled on its own, separately from the per-area
                // thing lists. Nothing merges or deduplicates the two, so a thing sent in both
                // places becomes two separate ThingInfoList objects. The key must exist; only a
                // null value is skipped.
                if (res["data"]["thingInfoList"] != null)
                {
                    // Top-level things reuse i. Their group, aim-place, content and child loops
                    // use j, k and l, the same depths as in the area-level chain.
                    for (int i = 0; i < res["data"]["thingInfoList"].Count; i++)

                    {

                        var thingInfoList = new ThingInfoList();
                        // Each scalar of a top-level thing goes through CheckJsonValue. The field
                        // set is identical to that of things nested in areas.
                        thingInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "id", string.Empty);
                        thingInfoList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "delFlag", string.Empty);
                        thingInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "updateTime", string.Empty);
                        thingInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "createTime", string.Empty);
                        thingInfoList.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "landmarkId", string.Empty);
                        thingInfoList.thingName = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "thingName", string.Empty);
                        thingInfoList.thingType = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "thingType", string.Empty);
                        thingInfoList.rankLevel = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "rankLevel", string.Empty);
                        thingInfoList.allowNavigate = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "allowNavigate", string.Empty);
                        thingInfoList.remark = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "remark", string.Empty);
                        thingInfoList.icon = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "icon", string.Empty);
                        thingInfoList.keyword = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "keyword", string.Empty);
                        thingInfoList.image = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "image", string.Empty);
                        thingInfoList.textIntroduction = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "textIntroduction", string.Empty);
                        // orientation and showDistance fall back to "0", as for area things, so
                        // both numeric display values are always present as strings.
                        thingInfoList.orientation = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "orientation", "0");
                        thingInfoList.showDistance = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "showDistance", "0");
                        thingInfoList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "templateId", string.Empty);
                        thingInfoList.cityId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "cityId", string.Empty);
                        // areaId falls back to "0" here but to empty for things inside an area. A
                        // top-level thing sent without areaId therefore reads as area "0".
                        thingInfoList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "areaId", "0");
                        // Map coordinates fall back to "0" and mapIndex to empty, so a thing
                        // without map data sits at (0, 0) with no index.
                        thingInfoList.mapX = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "mapX", "0");
                        thingInfoList.mapY = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "mapY", "0");
                        thingInfoList.mapIndex = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i], "mapIndex", string.Empty);

                        //aimGroup
                        thingInfoList.aimGroupInfo = new AimGroupInfo();

                        // Same ContainsKey-then-null guard as before: when the group is absent or
                        // null, the thing keeps a blank AimGroupInfo whose aimPlaceInfoList this
                        // method does not set.
                        if (res["data"]["thingInfoList"][i].Inst_Object.ContainsKey("aimGroupInfo") && res["data"]["thingInfoList"][i]["aimGroupInfo"] != null)
                        {
                            thingInfoList.aimGroupInfo.id = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "id", string.Empty);
                            thingInfoList.aimGroupInfo.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "delFlag", string.Empty);
                            thingInfoList.aimGroupInfo.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "updateTime", string.Empty);
                            thingInfoList.aimGroupInfo.createTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "createTime", string.Empty);
                            thingInfoList.aimGroupInfo.cityId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "cityId", string.Empty);
                            thingInfoList.aimGroupInfo.landmarkId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "landmarkId", string.Empty);
                            thingInfoList.aimGroupInfo.areaId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "areaId", string.Empty);
                            thingInfoList.aimGroupInfo.thingId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "thingId", string.Empty);
                            thingInfoList.aimGroupInfo.groupName = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "groupName", string.Empty);
                            thingInfoList.aimGroupInfo.aimTemplateId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "aimTemplateId", string.Empty);
                            thingInfoList.aimGroupInfo.userArea = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "userArea", string.Empty);
                            // The group's remark falls back to "0", as in the two group blocks
                            // above.
                            thingInfoList.aimGroupInfo.remark = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"], "remark", "0");


                            //aimPlaceInfoList
                            thingInfoList.aimGroupInfo.aimPlaceInfoList = new List<AimPlaceInfoList>();
                            // The aim-place list is read only when present and non-null, otherwise
                            // the empty list created above is kept.
                            if (res["data"]["thingInfoList"][i]["aimGroupInfo"].Inst_Object.ContainsKey("aimPlaceInfoList") && res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"] != null)
                            {
                                // Aim places of a top-level thing are walked with j, and their
                                // content and children with k and l.
                                for (int j = 0; j < res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"].Count; j++)
                                {
                                    var aimPlaceInfoList = new AimPlaceInfoList();
                                    aimPlaceInfoList.id = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "id", string.Empty);
                                    aimPlaceInfoList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "delFlag", string.Empty);
                                    aimPlaceInfoList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "updateTime", string.Empty);
                                    aimPlaceInfoList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "createTime", string.Empty);
                                    aimPlaceInfoList.name = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "name", string.Empty);
                                    aimPlaceInfoList.type = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "type", string.Empty);
                                    aimPlaceInfoList.ownedLandMarkId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "ownedLandMarkId", string.Empty);
                                    aimPlaceInfoList.arContentGroupId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arContentGroupId", string.Empty);
                                    // Position, angle and show length fall back to "0", and the
                                    // two scales fall back to "1", keeping all three aim-place
                                    // blocks in step.
                                    aimPlaceInfoList.arKitPosX = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitPosX", "0");
                                    aimPlaceInfoList.arKitPosY = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitPosY", "0");
                                    aimPlaceInfoList.arKitPosZ = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitPosZ", "0");
                                    // Scale fallback "1" again: if parsed as a multiplier, a
                                    // missing value keeps the original size.
                                    aimPlaceInfoList.arKitScale = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitScale", "1");
                                    aimPlaceInfoList.arKitAngle = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitAngle", "0");
                                    aimPlaceInfoList.arKitShowLenth = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "arKitShowLenth", "0");
                                    aimPlaceInfoList.gyroPosX = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosX", "0");
                                    aimPlaceInfoList.gyroPosY = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosY", "0");
                                    aimPlaceInfoList.gyroPosZ = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosZ", "0");
                                    aimPlaceInfoList.gyroPosScale = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosScale", "1");
                                    aimPlaceInfoList.gyroPosAngle = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosAngle", "0");
                                    aimPlaceInfoList.gyroPosShowLenth = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "gyroPosShowLenth", "0");
                                    aimPlaceInfoList.vuforiaImageInfoAreaMarking = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "vuforiaImageInfoAreaMarking", string.Empty);
                                    aimPlaceInfoList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark1", string.Empty);
                                    aimPlaceInfoList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark2", string.Empty);
                                    aimPlaceInfoList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark3", string.Empty);
                                    aimPlaceInfoList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark4", string.Empty);
                                    aimPlaceInfoList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark5", string.Empty);
                                    aimPlaceInfoList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark6", string.Empty);
                                    aimPlaceInfoList.mapIndex = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "mapIndex", string.Empty);
                                    aimPlaceInfoList.posX = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "posX", "0");
                                    aimPlaceInfoList.posY = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "posY", "0");
                                    aimPlaceInfoList.posZ = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "posZ", "0");
                                    aimPlaceInfoList.remark7 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark7", string.Empty);
                                    aimPlaceInfoList.remark8 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark8", string.Empty);
                                    aimPlaceInfoList.remark9 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "remark9", string.Empty);
                                    aimPlaceInfoList.frontLevelId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "frontLevelId", string.Empty);
                                    aimPlaceInfoList.iconRank = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "iconRank", string.Empty);
                                    aimPlaceInfoList.icon = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "icon", string.Empty);
                                    aimPlaceInfoList.aloneFlag = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "aloneFlag", string.Empty);
                                    aimPlaceInfoList.autoPlay = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "autoPlay", string.Empty);
                                    aimPlaceInfoList.autoDisplay = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "autoDisplay", string.Empty);
                                    aimPlaceInfoList.showLevel = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "showLevel", string.Empty);
                                    aimPlaceInfoList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "templateId", string.Empty);
                                    aimPlaceInfoList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "areaId", string.Empty);
                                    aimPlaceInfoList.thingId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "thingId", string.Empty);
                                    aimPlaceInfoList.aimGroupId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "aimGroupId", string.Empty);
                                    aimPlaceInfoList.templateAimId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j], "templateAimId", string.Empty);

                                    //arContentList
                                    aimPlaceInfoList.arContentList = new List<ArContentList>();
                                    // arContentList needs the key present; a JSON null gives an
                                    // empty list, and a missing key throws from the indexer.
                                    if (res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"] != null)
                                    {
                                        // Content items of a top-level thing's aim place are
                                        // walked with k, and their children with l.
                                        for (int k = 0; k < res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"].Count; k++)
                                        {
                                            var arContentList = new ArContentList();
                                            arContentList.id = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "id", string.Empty);
                                            arContentList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "delFlag", string.Empty);
                                            arContentList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "updateTime", string.Empty);
                                            arContentList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "createTime", string.Empty);
                                            arContentList.groupId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "groupId", string.Empty);
                                            arContentList.name = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "name", string.Empty);
                                            arContentList.type = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "type", string.Empty);
                                            arContentList.text = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "text", string.Empty);
                                            arContentList.image = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "image", string.Empty);
                                            arContentList.url = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "url", string.Empty);
                                            arContentList.voice = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "voice", string.Empty);
                                            arContentList.movie = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "movie", string.Empty);
                                            arContentList.model = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "model", string.Empty);
                                            arContentList.cfile = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "cfile", string.Empty);
                                            arContentList.resourceSize = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "resourceSize", string.Empty);
                                            arContentList.remark1 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark1", string.Empty);
                                            arContentList.remark2 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark2", string.Empty);
                                            arContentList.remark3 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark3", string.Empty);
                                            arContentList.remark4 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark4", string.Empty);
                                            arContentList.remark5 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark5", string.Empty);
                                            arContentList.remark6 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark6", string.Empty);
                                            arContentList.remark7 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark7", string.Empty);
                                            arContentList.remark8 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark8", string.Empty);
                                            arContentList.remark9 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark9", string.Empty);
                                            arContentList.remark10 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "remark10", string.Empty);
                                            arContentList.areaId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "areaId", string.Empty);
                                            arContentList.thingId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "thingId", string.Empty);
                                            arContentList.aimGroupId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "aimGroupId", string.Empty);
                                            arContentList.templateId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "templateId", string.Empty);
                                            arContentList.templateAimId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "templateAimId", string.Empty);
                                            arContentList.activationMode = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "activationMode", string.Empty);
                                            arContentList.aimPlaceId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "aimPlaceId", string.Empty);
                                            arContentList.templateArId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k], "templateArId", string.Empty);

                                            //arContentChildList
                                            arContentList.arContentChildList = new List<ArContentChildList>();
                                            // Each content item must carry the arContentChildList
                                            // key; null yields an empty list.
                                            if (res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"] != null)
                                            {
                                                // Children are appended per content item in JSON
                                                // order, using the same capitalised Remark mapping
                                                // as before.
                                                for (int l = 0; l < res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"].Count; l++)
                                                {
                                                    var arContentChildList = new ArContentChildList();
                                                    arContentChildList.id = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "id", string.Empty);
                                                    arContentChildList.delFlag = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "delFlag", string.Empty);
                                                    arContentChildList.updateTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "updateTime", string.Empty);
                                                    arContentChildList.createTime = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "createTime", string.Empty);
                                                    arContentChildList.arContentId = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "arContentId", string.Empty);
                                                    arContentChildList.Remark1 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark1", string.Empty);
                                                    arContentChildList.Remark2 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark2", string.Empty);
                                                    arContentChildList.Remark3 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark3", string.Empty);
                                                    arContentChildList.Remark4 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark4", string.Empty);
                                                    arContentChildList.Remark5 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark5", string.Empty);
                                                    arContentChildList.Remark6 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark6", string.Empty);
                                                    arContentChildList.Remark7 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark7", string.Empty);
                                                    arContentChildList.Remark8 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark8", string.Empty);
                                                    arContentChildList.Remark9 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark9", string.Empty);
                                                    arContentChildList.Remark10 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark10", string.Empty);
                                                    arContentChildList.Remark11 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark11", string.Empty);
                                                    arContentChildList.Remark12 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark12", string.Empty);
                                                    arContentChildList.Remark13 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark13", string.Empty);
                                                    arContentChildList.Remark14 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark14", string.Empty);
                                                    // remark15 is the last child field read; any further
                                                    // keys the server sends on a child record are
                                                    // ignored by this method.
                                                    arContentChildList.Remark15 = JsonValueHelper.CheckJsonValue(res["data"]["thingInfoList"][i]["aimGroupInfo"]["aimPlaceInfoList"][j]["arContentList"][k]["arContentChildList"][l], "remark15", string.Empty);
                                                    arContentList.arContentChildList.Add(arContentChildList);
                                                }
                                            }

                                            aimPlaceInfoList.arContentList.Add(arContentList);
                                        }
                                    }

                                    thingInfoList.aimGroupInfo.aimPlaceInfoList.Add(aimPlaceInfoList);
                                }
                            }
                        }




                        // The top-level thing is appended after its whole nested chain is built,
                        // in the same order as the JSON array.
                        msgBase.mapInfoData.thingInfoList.Add(thingInfoList);
                    }
                }
            }
            else
            {
                // On a non-"True" result, only the root-level "error" text is copied, with an
                // empty fallback. mapInfoData is not assigned on this path, so callers must check
                // resultCode before reading it.
                msgBase.resultDesc = JsonValueHelper.CheckJsonValue(res, "error", string.Empty);
            }
            // The callback is optional. If any lookup above throws, the exception leaves the
            // method before this point, so the callback runs only after a parse that finished,
            // whether the result was success or failure.
            if (action != null)
            {
                // The callback runs synchronously on the calling thread and receives the
                // m2c_GetMapInfo typed as object. The receiver has to cast it back and test
                // resultCode against "True" before touching mapInfoData.
                action(msgBase);
            }
        }




    }
}
