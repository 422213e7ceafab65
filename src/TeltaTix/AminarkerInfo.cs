/*
 * Defines the classes that one map's data is read into. mapInfoData is the root: beside its own
 * descriptive strings it holds the positioning image group and its markers, the landmark records,
 * landmark positions, areas and things. Each AreaInfoList owns its display points, one
 * AimGroupInfo and its own things; each ThingInfoList owns one AimGroupInfo. An AimGroupInfo owns
 * its AimPlaceInfoList landmarks, and each landmark owns its ArContentList items, which own child
 * content rows. AMarkerInfo, Page and Data carry a paged list of maps, ChildData nests map entries
 * into a tree, and nearly every value is text that readers parse.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{

    //地图下所有地景
    public class mapInfoData
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id
        {
            get; set;
        }
        /// <summary>
        /// 删除标识符
        /// </summary>
        public string delFlag
        {
            get;set;
        }
        /// <summary>
        /// 资源更新时间
        /// </summary>
        public string updateTime
        {
            get;set;
        }
        /// <summary>
        /// 资源创建时间
        /// </summary>
        public string createTime
        {
            get;set;
        }
        /// <summary>
        /// 地图名称
        /// </summary>
        public string mapName
        {
            get;set;
        }
        /// <summary>
        /// 所属城市ID
        /// </summary>
        public string ownedCityId
        {
            get;set;
        }
        /// <summary>
        /// 开场描述
        /// </summary>
        public string openDescribe
        {
            get;set;
        }
        /// <summary>
        /// 结束描述
        /// </summary>
        public string markDescribe
        {
            get;set;
        }
        /// <summary>
        /// 默认定位模式
        /// </summary>
        public string defaultMode
        {
            get;set;
        }
        /// <summary>
        /// 所属图片模式
        /// </summary>
        public string vuforiaImageGroupId
        {
            get;set;
        }
        /// <summary>
        /// 地图比列
        /// </summary>
        public string mapRate
        {
            // The ratio is text, for example "0.5", and is parsed by whatever code scales the map.
            get;set;
        }
        /// <summary>
        /// 本地查询用
        /// </summary>
        public string showInPanel
        {
            get;set;
        }
        /// <summary>
        /// 经度
        /// </summary>
        public string longitude
        {
            // Longitude and latitude are separate strings, for example "116.4" and "39.9", and
            // must be parsed before any distance is computed from them.
            get;set;
        }
        /// <summary>
        /// 纬度
        /// </summary>
        public string latitude
        {
            get;set;
        }
        /// <summary>
        /// 前台页面的等级
        /// </summary>
        public string frontLevelId
        {
            get;set;
        }
        /// <summary>
        /// 关键字设计
        /// </summary>
        public string keyword
        {
            get;set;
        }
        /// <summary>
        /// 地图图片的基本数据类型（样式）
        /// </summary>
        public string areaMapInfo
        {
            get;set;
        }

        /// <summary>
        /// 定位范围
        /// </summary>
        public string remark1
        {
            // The remark slots on this class have the fixed meanings given in their summaries,
            // unlike the spare remark fields on the landmark classes.
            get;set;
        }
        /// <summary>
        /// 缩放标准
        /// </summary>
        public string remark2
        {
            get;set;
        }
        /// <summary>
        /// 预留
        /// </summary>
        public string remark3
        {
            get;set;
        }
        /// <summary>
        /// 旋转角度
        /// </summary>
        public string mapAngle
        {
            // The angle is a string here, while AMarkerInfo declares MapAngle as an int, so the
            // two classes do not share a type for this value.
            get;set;
        }

        // 地图上的定位图组
        public VuforiaImageGroup vuforiaImageGroup
        {
            // A single group object, while the markers of that group sit in the separate
            // vuforiaImageInfoList.
            get;set;
        }

        //定位标记子表
        public List<VuforiaImageInfoList> vuforiaImageInfoList
        {
            get;set;
        }

        //地图主要结构上的地景
        public List<AimPlaceContentList> aimPlaceContentList
        {
            get;set;
        }

        //地图区域地标位置信息(主表数据)
        public List<AimPlacePositionList> aimPlacePositionList
        {
            get;set;
        }

        //地图下的区域数据
        public List<AreaInfoList> areaInfoList
        {
            // Things appear at two levels of the tree, here for the whole map and again inside
            // each AreaInfoList, and nothing in these classes keeps the two lists in step.
            get; set;
        }

        //地图下的地景数据
        public List<ThingInfoList> thingInfoList
        {
            get;set;
        }
    }


    //地景
    public class AreaInfoList
    {
        public string id;                 // 这些是字段(不是属性)
        public string delFlag;
        public string updateTime;
        public string createTime;
        /// <summary>
        /// cityId and landmarkId link the area upward by id value; AreaShowPointList and
        /// ThingInfoList repeat the same pair of ids.
        /// </summary>
        public string cityId;
        public string landmarkId;
        public string areaName;
        public string rankLevel;
        /// <summary>
        /// allowEdit, allowNavigate and publicArea are flags held as strings rather than bools, and
        /// this class defines no accepted values for them.
        /// </summary>
        public string allowEdit;
        public string allowNavigate;
        public string publicArea;
        public string remark;
        public string icon;
        public string keyword;
        public string video;
        public string textIntroduction;
        public string url;
        public string showDistance;
        public string templateId;
        public string frontLevelId;
        public string blockId;
        /// <summary>
        /// The lists and the group declared below start as null, because fields of reference type
        /// have no initializer here.
        /// </summary>
        public string areaType;

        // 1:N 子表列表
        public List<AreaShowPointList> areaShowPointList;
        // 1:1 子表
        public AimGroupInfo aimGroupInfo;

        //这个区域下的地景
        public List<ThingInfoList> thingInfoList;
    }

    //地景坐标
    public class AreaShowPointList
    {
        public string id;                 // 这些是字段(不是属性)
        public string delFlag;
        public string updateTime;
        public string createTime;
        public string cityId;
        public string landmarkId;
        public string areaId;
        public string pointName;
        public string doorFlag;
        public string remark;
        /// <summary>
        /// Each point carries two independent positions, map coordinates (mapX, mapY, mapIndex) and
        /// geographic ones (longitude, latitude), and nothing here converts one into the other.
        /// </summary>
        public string mapX;
        public string mapY;
        public string mapIndex;
        public string longitude;
        public string latitude;
        /// <summary>
        /// The only member that is not text: a Unity GameObject reference held next to the data,
        /// which stays null until code assigns it.
        /// </summary>
        public GameObject gosign;
    }

    //区域AR内容组列表
    public class AimGroupInfo
    {
        public string id;                 // 这些是字段(不是属性)
        public string delFlag;
        public string updateTime;
        public string createTime;
        public string cityId;
        public string landmarkId;
        /// <summary>
        /// areaId and thingId point back to the area or thing that owns this group; the owner also
        /// holds the group directly through its aimGroupInfo field.
        /// </summary>
        public string areaId;
        public string thingId;
        public string groupName;
        /// <summary>
        /// The template and user-area values are plain strings copied along with the group.
        /// </summary>
        public string aimTemplateId;
        public string userArea;
        public string remark;

        // 地标信息(北墙、桌子、门 等)
        public List<AimPlaceInfoList> aimPlaceInfoList;
    }

    //地景信息
    public class ThingInfoList
    {

        //数据字段定义 地景信息表
        public string id;                 // 这些是字段(不是属性)
        public string delFlag;
        public string updateTime;
        public string createTime;
        public string landmarkId;
        public string thingName;
        public string thingType;
        public string rankLevel;
        public string allowNavigate;
        public string remark;
        public string icon;
        public string keyword;
        public string image;
        public string textIntroduction;
        /// <summary>
        /// orientation and showDistance are text, so any angle or range is parsed by the reader.
        /// </summary>
        public string orientation;
        public string showDistance;
        public string templateId;
        public string cityId;
        public string areaId;
        /// <summary>
        /// A thing has one map position (mapX, mapY, mapIndex), whereas an area keeps a list of
        /// AreaShowPointList points.
        /// </summary>
        public string mapX;
        public string mapY;
        public string mapIndex;

        //1：1
        public AimGroupInfo aimGroupInfo;

    }

    //地标信息(北墙、桌子、门 等)
    public class AimPlaceInfoList
    {
        //地点信息表数据结构
        public string id;                 // 这些是字段(不是属性)
        /// <summary>
        /// The fields from id through remark6 match AimPlaceContentList one for one, in the same
        /// order. This class is made of public fields where that one uses properties, and it adds
        /// map placement, display flags, owner ids and its AR content list.
        /// </summary>
        public string delFlag;
        public string updateTime;
        public string createTime;
        public string name;
        public string type;
        public string ownedLandMarkId;
        public string arContentGroupId;
        public string arKitPosX;
        public string arKitPosY;
        public string arKitPosZ;
        public string arKitScale;
        public string arKitAngle;
        public string arKitShowLenth;
        public string gyroPosX;
        public string gyroPosY;
        public string gyroPosZ;
        public string gyroPosScale;
        public string gyroPosAngle;
        public string gyroPosShowLenth;
        public string vuforiaImageInfoAreaMarking;
        public string remark1;
        public string remark2;
        public string remark3;
        public string remark4;
        public string remark5;
        public string remark6;
        public string mapIndex;
        /// <summary>
        /// posX, posY and posZ give a third placement beside the ARKit and gyroscope defaults, also
        /// stored as text.
        /// </summary>
        public string posX;
        public string posY;
        public string posZ;
        public string remark7;
        public string remark8;
        public string remark9;
        public string frontLevelId;
        public string icon;
        public string iconRank;
        /// <summary>
        /// aloneFlag, autoPlay and autoDisplay are flags stored as strings, with no values defined
        /// in this class.
        /// </summary>
        public string aloneFlag;
        public string autoPlay;
        public string autoDisplay;
        public string showLevel;
        public string templateId;
        /// <summary>
        /// areaId, thingId and aimGroupId record by value the area, thing and group that contain
        /// this landmark.
        /// </summary>
        public string areaId;
        public string thingId;
        public string aimGroupId;
        public string templateAimId;

        // 地标里面的AR内容信息表
        public List<ArContentList> arContentList;
    }

    //地标里面的AR内容
    public class ArContentList
    {
        public string id;               // 字段  // 从数据库获取
        public string delFlag;          // 删除标识符
        public string updateTime;       // 更新时间
        public string createTime;       // 创建时间
        public string groupId;          // 群组ID
        public string name;             // 名称
        public string type;             // 类型
        public string text;             // 文本
        /// <summary>
        /// Each media slot (image, url, voice, movie, model, cfile) is a string reference, and an
        /// item may fill some of them and leave others null.
        /// </summary>
        public string image;            // 图片
        public string url;              // URL地址
        public string voice;            // 语音
        public string movie;            // 视频
        public string model;            // 模型
        public string cfile;            // 文件
        /// <summary>
        /// resourceSize is text, so it is parsed before any sizes are added up.
        /// </summary>
        public string resourceSize;     // 资源大小
        public string remark1;          // 备注1
        public string remark2;          // 备注2
        public string remark3;          // 备注3
        public string remark4;          // 备注4
        public string remark5;          // 备注5
        public string remark6;          // 备注6
        public string remark7;          // 备注7
        public string remark8;          // 备注8
        public string remark9;          // 备注9
        public string remark10;         // 备注10
        public string areaId;           // 区域ID
        public string thingId;          // 地景ID
        public string aimGroupId;       // 地标组ID
        public string templateId;       // 模板ID
        public string templateAimId;    // 模板地标ID
        public string activationMode;   // 激活模式
        public string aimPlaceId;       // 地标ID
        /// <summary>
        /// The child list below and floorRange start at null and 0; floorRange is the only numeric
        /// field and is not part of the text data.
        /// </summary>
        public string templateArId;     // 模板AR ID

        // 1:N 子表列表
        public List<ArContentChildList> arContentChildList;  // 地标上的AR内容列表(子表数据)

        // 客户端专用字段：内容楼层范围
        public int floorRange;
    }

    //请求地图返回的数据
    public class AMarkerInfo
    {
        /// <summary>
        /// Unlike mapInfoData, which keeps id as text, this class declares id, mapWidth, mapHeight
        /// and MapAngle as ints, so they hold parsed numbers and read 0 when never set.
        /// </summary>
        public int id
        {
            get; set;
        }
        public string delFlag
        {
            get; set;
        }
        public string updateTime
        {
            get; set;
        }
        public string createTime
        {
            get; set;
        }
        public string mapName
        {
            get; set;
        }
        public string ownedCityId
        {
            get; set;
        }
        public string openDescribe
        {
            get; set;
        }
        public string markDescribe
        {
            get; set;
        }
        public string defaultMode
        {
            get; set;
        }
        public string vuforiaImageGroupId
        {
            get; set;
        }
        public string anchorImageGroupName
        {
            get; set;
        }
        /// <summary>
        /// mapSprite and logeSprite hold image references as text, not loaded images.
        /// </summary>
        public string mapSprite
        {
            get; set;
        }
        public string logeSprite
        {
            get; set;
        }
        public string vuforiaDataName
        {
            get; set;
        }
        public string typeId
        {
            get; set;
        }
        public int mapWidth
        {
            get; set;
        }
        public int mapHeight
        {
            get; set;
        }
        public string mapInfo
        {
            get; set;
        }
        public string mapRate
        {
            get; set;
        }
        public string showInPanel
        {
            get; set;
        }
        public string longitude
        {
            get; set;
        }
        public string latitude
        {
            get; set;
        }
        public string frontLevelId
        {
            get; set;
        }
        public string keyword
        {
            get; set;
        }
        public string areaMapInfo
        {
            get; set;
        }
        public int MapAngle
        {
            get; set;
        }
        public string remark2
        {
            get; set;
        }

        public string remark3
        {
            get; set;
        }
        /// <summary>
        /// A number rather than text, so it can be compared directly; it starts at 0 until
        /// assigned.
        /// </summary>
        public double distanceforhere = 0;

        /// <summary>
        /// A public field, unlike the properties around it, and null until assigned.
        /// </summary>
        public List<AreaInfoList> arteInfoList;

    }




    //请求地图返回的总体数据
    public class Page
    {
        /// <summary>
        /// All paging counters are ints and read 0 when never set.
        /// </summary>
        public int totalNumber
        {
            get; set;
        }
        public int currentPage
        {
            get; set;
        }
        public int totalPage
        {
            get; set;
        }
        public int pageNumber
        {
            get; set;
        }
        public int dbIndex
        {
            get; set;
        }
        public int dbNumber
        {
            get; set;
        }
    }
    //请求地图返回的第二层数据
    public class Data
    {
        /// <summary>
        /// pp holds the maps of the current page, and page holds the counters that describe the
        /// paging.
        /// </summary>
        public List<AMarkerInfo> pp
        {
            get; set;
        }
        public Page page
        {
            get; set;
        }
    }
    //子集分，二级-四
    public class ChildData
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id
        {
            // ChildData nests through landMarkChildList: each child is another ChildData, so
            // entries form a tree of any depth, and a leaf has a null or empty list.
            get; set;
        }
        /// <summary>
        /// 删除标识符
        /// </summary>
        public string delFlag
        {
            get; set;
        }
        /// <summary>
        /// 资源更新时间
        /// </summary>
        public string updateTime
        {
            get; set;
        }
        /// <summary>
        /// 资源创建时间
        /// </summary>
        public string createTime
        {
            get; set;
        }
        /// <summary>
        /// 地图名称
        /// </summary>
        public string mapName
        {
            get; set;
        }
        /// <summary>
        /// 所属城市ID
        /// </summary>
        public string ownedCityId
        {
            get; set;
        }
        /// <summary>
        /// 地图图片
        /// </summary>
        public string mapSprite
        {
            get; set;
        }
        /// <summary>
        /// logo图片
        /// </summary>
        public string logeSprite
        {
            get; set;
        }
        /// <summary>
        /// 开场描述
        /// </summary>
        public string openDescribe
        {
            get; set;
        }
        /// <summary>
        /// 结束描述
        /// </summary>
        public string markDescribe
        {
            get; set;
        }
        /// <summary>
        /// 默认定位模式
        /// </summary>
        public string defaultMode
        {
            get; set;
        }
        /// <summary>
        /// 所属图片模式
        /// </summary>
        public string vuforiaImageGroupId
        {
            get; set;
        }
        /// <summary>
        /// 地图特殊要求属性，以,做分割
        /// </summary>
        public string mapInfo
        {
            get; set;
        }
        /// <summary>
        /// 地图比列
        /// </summary>
        public string mapRate
        {
            get; set;
        }
        /// <summary>
        /// 本地查询用
        /// </summary>
        public string showInPanel
        {
            get; set;
        }
        /// <summary>
        /// 经度
        /// </summary>
        public string longitude
        {
            get; set;
        }
        /// <summary>
        /// 纬度
        /// </summary>
        public string latitude
        {
            get; set;
        }
        /// <summary>
        /// 前台页面的等级
        /// </summary>
        public string frontLevelId
        {
            get; set;
        }
        public List<ChildData> landMarkChildList
        {
            get;set;
        }
    }
}
