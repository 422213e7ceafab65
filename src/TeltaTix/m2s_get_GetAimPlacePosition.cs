/*
 * Names the "aimPlacePosition/child" endpoint and parses its reply into an m2c_GetOwnedLandMarkId
 * holding a tree exactly three levels deep. The top level is AimPlacePositionChildListData. Its
 * children and grandchildren both use the AimPlacePositionChildList type, which nests a list of
 * its own kind. Each level reads id, timestamps, name, type, posX/posY/posZ and frontLevelId. The
 * middle level adds ownedLandMarkId, and the third level adds ownedLandMarkId and remark1 to
 * remark3. Every key is indexed directly with no fallbacks. On failure the "error" text is copied
 * into resultDesc instead, and the callback receives the result either way.
 */
using System.Collections.Generic;

namespace TeltaTix {
    /*-----------------------通过目标点的子目标ID获取子目标的内容 start--------------------------*/
    /// <summary>
    /// 通过目标点的子目标ID获取子目标的内容
    /// </summary>
    public class m2s_get_GetAimPlacePosition : IMsgBase {

        public m2s_get_GetAimPlacePosition() {
            // The constructor sets only the endpoint path; uid, rid, gid, session and postValues
            // are filled by the caller.
            msgName = "aimPlacePosition/child";
        }
        public string uid { get; set; }
        public string rid { get; set; }
        public string gid { get; set; }
        public string session { get; set; }
        public string msgName { get; set; }

        public List<postValue> postValues { get; set; }

        /// <summary>
        /// Builds a new result object on each call and gives it to action when one is supplied,
        /// whatever the outcome.
        /// </summary>
        public void MsgAnalysis(LitJson.JsonData res, System.Action<object> action) {
            UnityEngine.Debug.Log("解析验证码消息.........."+res.ToJson());
            m2c_GetOwnedLandMarkId mt = new m2c_GetOwnedLandMarkId();
            // A JSON true turns into "True" through bool.ToString, which is the string the branch
            // tests for.
            mt.resultCode = res["success"].ToString();
            if (mt.resultCode == "True") {
                // Created before the loop, so an empty "data" array leaves an empty list rather
                // than null.
                mt.aimPlacePositionChildListDatas = new List<AimPlacePositionChildListData>();
                for (int i = 0; i < res["data"].Count; i++) {
                    AimPlacePositionChildListData aimPlacePositionChildListData = new AimPlacePositionChildListData();
                    aimPlacePositionChildListData.id = res["data"][i]["id"].ToString();
                    aimPlacePositionChildListData.updateTime = res["data"][i]["updateTime"].ToString();
                    aimPlacePositionChildListData.createTime = res["data"][i]["createTime"].ToString();
                    aimPlacePositionChildListData.name = res["data"][i]["name"].ToString();
                    // Positions are kept as strings exactly as the server sends them.
                    aimPlacePositionChildListData.type = res["data"][i]["type"].ToString();
                    aimPlacePositionChildListData.posX = res["data"][i]["posX"].ToString();
                    aimPlacePositionChildListData.posY = res["data"][i]["posY"].ToString();
                    aimPlacePositionChildListData.posZ = res["data"][i]["posZ"].ToString();
                    aimPlacePositionChildListData.frontLevelId = res["data"][i]["frontLevelId"].ToString();
                    // The second level reuses the AimPlacePositionChildList type, which is also
                    // used one level further down.
                    aimPlacePositionChildListData.aimPlacePositionChildList = new List<AimPlacePositionChildList>();
                    // Both "aimPlacePositionChildList" lookups at this level and the next are
                    // unchecked, so each node above the third level must carry that array, even if
                    // it is empty.
                    for (int j = 0; j < res["data"][i]["aimPlacePositionChildList"].Count; j++) {
                        AimPlacePositionChildList aimPlacePositionChildList = new AimPlacePositionChildList();
                        aimPlacePositionChildList.id = res["data"][i]["aimPlacePositionChildList"][j]["id"].ToString();
                        aimPlacePositionChildList.updateTime = res["data"][i]["aimPlacePositionChildList"][j]["updateTime"].ToString();
                        aimPlacePositionChildList.createTime = res["data"][i]["aimPlacePositionChildList"][j]["createTime"].ToString();
                        aimPlacePositionChildList.name = res["data"][i]["aimPlacePositionChildList"][j]["name"].ToString();
                        aimPlacePositionChildList.type = res["data"][i]["aimPlacePositionChildList"][j]["type"].ToString();
                        aimPlacePositionChildList.posX = res["data"][i]["aimPlacePositionChildList"][j]["posX"].ToString();
                        aimPlacePositionChildList.posY = res["data"][i]["aimPlacePositionChildList"][j]["posY"].ToString();
                        aimPlacePositionChildList.posZ = res["data"][i]["aimPlacePositionChildList"][j]["posZ"].ToString();
                        aimPlacePositionChildList.frontLevelId = res["data"][i]["aimPlacePositionChildList"][j]["frontLevelId"].ToString();

                        // The top level has no ownedLandMarkId; it is first read here, at the
                        // second level.
                        aimPlacePositionChildList.ownedLandMarkId = res["data"][i]["aimPlacePositionChildList"][j]["ownedLandMarkId"].ToString();
                        // Prepared before the inner loop, so a middle node with an empty array
                        // gets an empty list.
                        aimPlacePositionChildList.aimPlacePositionChildList = new List<AimPlacePositionChildList>();
                        // The third level is the deepest one parsed. Any
                        // "aimPlacePositionChildList" inside a third-level node is not read, so
                        // grandchildren come back without children.
                        for (int k = 0; k < res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"].Count; k++) {
                            AimPlacePositionChildList aimPlacePositionChildList2 = new AimPlacePositionChildList();
                            aimPlacePositionChildList2.id = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["id"].ToString();
                            aimPlacePositionChildList2.updateTime = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["updateTime"].ToString();
                            aimPlacePositionChildList2.createTime = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["createTime"].ToString();
                            aimPlacePositionChildList2.name = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["name"].ToString();
                            aimPlacePositionChildList2.type = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["type"].ToString();
                            aimPlacePositionChildList2.posX = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["posX"].ToString();
                            aimPlacePositionChildList2.posY = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["posY"].ToString();
                            aimPlacePositionChildList2.posZ = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["posZ"].ToString();
                            aimPlacePositionChildList2.frontLevelId = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["frontLevelId"].ToString();

                            // Only the third level reads remark1 to remark3, and it does so
                            // without fallbacks. A missing remark key therefore stops parsing just
                            // as a missing id would.
                            aimPlacePositionChildList2.remark1 = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["remark1"].ToString();
                            aimPlacePositionChildList2.remark2 = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["remark2"].ToString();
                            aimPlacePositionChildList2.remark3 = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["remark3"].ToString();

                            aimPlacePositionChildList2.ownedLandMarkId = res["data"][i]["aimPlacePositionChildList"][j]["aimPlacePositionChildList"][k]["ownedLandMarkId"].ToString();

                            // A grandchild is attached to its parent before that parent is added
                            // to the top-level item. Items are added to each list in the same
                            // order they appear in the JSON.
                            aimPlacePositionChildList.aimPlacePositionChildList.Add(aimPlacePositionChildList2);
                        }

                        aimPlacePositionChildListData.aimPlacePositionChildList.Add(aimPlacePositionChildList);
                    }
                    mt.aimPlacePositionChildListDatas.Add(aimPlacePositionChildListData);
                }
            } else {
                // On failure aimPlacePositionChildListDatas is not assigned; only resultCode and
                // resultDesc carry information.
                mt.resultDesc = res["error"].ToString();
            }

            // A null action is tolerated and the result is then discarded.
            if (action != null) {
                action(mt);
            }
        }
    }
    /*-----------------------通过目标点的子目标ID获取子目标的内容 end--------------------------*/
}
