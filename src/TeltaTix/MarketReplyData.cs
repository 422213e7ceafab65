/*
 * Reply shapes for the city, landmark, map, landmark-type, Vuforia image, aim-place and AR-content
 * calls. Nearly every field is a string, including coordinates, angles, flags and ids, so the
 * reader parses them itself; LandmarkTypeData.Id and VuforiaImageInfoList.currangle are the only
 * ints. Some replies hold lists of entries and others hold a single object.
 */
using System.Collections.Generic;

namespace TeltaTix
{
    /// <summary>
    /// Rank, flags and times in each cityInfo are strings, so sorting by rank or filtering on
    /// hotFlag needs a parse first; "10" sorts before "9" as text.
    /// </summary>
    public class m2c_CityInfo : IMsgToClient
    {
        public List<cityInfo> infos;
    }
    public class cityInfo
    {
        public string id;
        public string delFlag;
        public string updateTime;
        public string createTime;
        public string code;
        public string cityName;
        public string remark;
        public string rank;
        public string hotFlag;
        public string latestTime;
        public string pinYin;
    }
    /// <summary>
    /// 城市下的顶级地标
    /// </summary>
    public class m2c_GetMarket : IMsgToClient
    {
        public Data data;
        public Page page;
    }
    /// <summary>
    /// 地标的子地标(平铺)
    /// </summary>
    public class m2c_GetMarketChild : IMsgToClient
    {
        public List<AMarkerInfo> childData;
    }
    /// <summary>
    /// Unlike the other landmark replies, childData here is a single ChildData rather than a list,
    /// paired with an anchor image group name.
    /// </summary>
    public class m2c_GetLandMarket : IMsgToClient
    {
        public ChildData childData;
        public string anchorImageGroupName;
    }
    public class m2c_GetMapInfo : IMsgToClient
    {
        public mapInfoData mapInfoData;
    }
    public class m2c_get_landmarkType : IMsgToClient
    {
        public List<LandmarkTypeData> landmarkTypeDatas;
    }
    /// <summary>
    /// 地标类型
    /// </summary>
    public class LandmarkTypeData
    {
        /// <summary>
        /// This Id is an int while the other ids in these replies are strings, so comparing it with
        /// one of them needs a conversion.
        /// </summary>
        public int Id;
        public string typeName;
        public string icon;
    }
    /// <summary>
    /// Vuforia识别图组
    /// </summary>
    public class VuforiaImageGroup
    {
        public string id;
        public string updateTime;
        public string createTime;
        public string vuforiaDataName;
        public string vuforiaName;
        public string remark1;
    }
    /// <summary>
    /// Vuforia识别图
    /// </summary>
    public class VuforiaImageInfoList
    {
        public string id;
        public string updateTime;
        public string createTime;
        public string vuforiaImageGroupId;
        public string name;
        public string vuforiaImageTypeId;
        public string areaMarking;
        public string landMarkId;
        /// <summary>
        /// Position and angle arrive as text and must be parsed as numbers before they can place
        /// anything in a scene.
        /// </summary>
        public string posX;
        public string posY;
        public string posZ;
        public string angle;
        public string vuforiaImage;
        public string remark1;
        public string remark2;
        public string remark3;
        /// <summary>
        /// 客户端算出的角度:angle+地图的mapAngle
        /// </summary>
        public int currangle;
    }
    public class m2c_GetVuforiaImageInfo : IMsgToClient
    {
        public List<VuforiaImageInfoList> vuforiaImageInfoLists;
    }
    /// <summary>
    /// 区域地标位置
    /// </summary>
    public class AimPlacePositionList
    {
        public string id;
        public string updateTime;
        public string createTime;
        public string name;
        public string type;
        public string posX;
        public string posY;
        public string posZ;
        /// <summary>
        /// These link an entry to other entries only by string id; nothing here checks that the ids
        /// exist.
        /// </summary>
        public string frontLevelId;
        public string ownedLandMarkId;
    }
    /// <summary>
    /// 区域地标位置的子项(可嵌套)
    /// </summary>
    public class AimPlacePositionChildList
    {
        public string id;
        public string updateTime;
        public string createTime;
        public string name;
        public string type;
        public string posX;
        public string posY;
        public string posZ;
        public string frontLevelId;
        public string ownedLandMarkId;
        public string remark1;
        public string remark2;
        public string remark3;
        /// <summary>
        /// The list holds entries of this same type, so the tree can nest to any depth and code
        /// walking it must recurse and check each list before iterating.
        /// </summary>
        public List<AimPlacePositionChildList> aimPlacePositionChildList;
    }
    public class m2c_GetOwnedLandMarkId : IMsgToClient
    {
        /// <summary>
        /// The reply holds AimPlacePositionChildListData entries, not the AimPlacePositionChildList
        /// class above.
        /// </summary>
        public List<AimPlacePositionChildListData> aimPlacePositionChildListDatas;
    }
    public class m2c_GetaimPlaceContent : IMsgToClient
    {
        public List<AimPlaceContentList> aimPlaceContentList;
    }
    public class m2c_GetARContent : IMsgToClient
    {
        public List<ARContentData> ARContentData;
    }
    /// <summary>
    /// AR内容
    /// </summary>
    public class ARContentData
    {
        public string Id;
        public string updateTime;
        public string createTime;
        public string groupId;
        public string Name;
        public string Type;
        public string Text;
        public string Image;
        public string URL;
        public string Voice;
        public string Movie;
        public string CFile;
        public string ResourceSize;
        public string Model;
        public string Remark1;
        public string Remark2;
        public string Remark3;
        public string Remark4;
        public string Remark5;
        public string Remark6;
        public string Remark7;
        public string Remark8;
        public string Remark9;
        public string Remark10;
        /// <summary>
        /// Content and its children form two levels; unlike AimPlacePositionChildList, child
        /// entries hold no list of their own.
        /// </summary>
        public List<ArContentChildList> arContentChildList;
    }
    /// <summary>
    /// AR内容的子项
    /// </summary>
    public class ArContentChildList
    {
        public string id;
        public string delFlag;
        public string updateTime;
        public string createTime;
        public string arContentId;
        public string Type;
        public string Remark1;
        public string Remark2;
        public string Remark3;
        public string Remark4;
        public string Remark5;
        public string Remark6;
        public string Remark7;
        public string Remark8;
        public string Remark9;
        public string Remark10;
        /// <summary>
        /// Child entries carry fifteen untyped Remark fields against the parent's ten.
        /// </summary>
        public string Remark11;
        public string Remark12;
        public string Remark13;
        public string Remark14;
        public string Remark15;
    }
}
