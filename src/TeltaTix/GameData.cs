/*
 * Holds app-wide state as a Game Framework component: user and city identifiers, location, venue
 * map lists and map data. It also keeps package lists and AR anchor data, all read and written
 * directly through public fields. GetMarketPackage decides whether a navigation package is
 * available. It checks the owned list, then the purchasable list, and always allows one fixed id.
 * SetMarkerPackageBuy stores a flag in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;


namespace TeltaTix
{
    public class GameData : UnityGameFramework.Runtime.GameFrameworkComponent
    {

        public GameObject goCameraBg01;
        public GameObject goCameraBg02;
        public long serverTime;
        public string cityId = string.Empty;
        public string userId = "1";
        public string userSign = string.Empty;
        public double lon;
        public double lat;

        public AMarkerInfo aCurrentMarketMap;

        public m2c_get_navigationPackageAll needBuyNavePackage;

        public m2c_get_navigationPackageAll needOwnerNavePackage;
        //通过场馆获取的地图列表

        public List<AMarkerInfo> currentMarketMaps;
        public string[,] roadAreaMaps;

        //通过定位获取的地图列表
        public List<AMarkerInfo> cityMarketMaps;
        //城市列表
        public List<cityInfo> cityInfos;

        //展馆地图
        public List<LandmarkTypeData> landmarkTypeDatas;

        //记录地图与地图数据

        public Dictionary<string, mapInfoData> marketMapInfos = new Dictionary<string, mapInfoData>();

        public mapInfoData currentMarketMapInfo;

        //当前场馆新打的锚点实际的位置   (用来对应锚点和计算AndroidanchorImage_postion)
        public Vector3 arAnchorImagePosition;

        //记录新增的模型
        public List<string> IdAddList;

        //录制的开始点和结束点
        public StarPoint starPoint;
        public string toggleName;


        //入口页面打开那个AR
        public int entranceID = 0;

        /// <summary>
        /// Returns true when packageid appears in needOwnerNavePackage.data. Otherwise it returns
        /// true when the first matching buy entry has any item with shelfFlag "Y" and payFlag "N".
        /// Id "15" always returns true. Both package objects and their data lists must be set
        /// before calling.
        /// </summary>
        public bool GetMarketPackage(string packageid="1")
        {
            bool b = false;
            for (int i = 0; i < needOwnerNavePackage.data.Count; i++)
            {
                if (needOwnerNavePackage.data[i].id == packageid)
                {
                    b = true;
                    break;
                }
            }

            if (!b)
            {
                for (int i = 0; i < needBuyNavePackage.data.Count; i++)
                {
                    if (needBuyNavePackage.data[i].id == packageid)
                    {
                        for (int j = 0; j < needBuyNavePackage.data[i].navigationPackageList.Count; j++)
                        {
                            if (needBuyNavePackage.data[i].navigationPackageList[j].shelfFlag == "Y" && needBuyNavePackage.data[i].navigationPackageList[j].payFlag == "N")
                            {
                                b = true;
                                break;
                            }
                        }

                        // Stops at the first buy entry whose id matches, whether or not one of its
                        // items qualified.
                        break;
                    }
                }
            }
            if (packageid == "15")
            {
                b = true;
            }
            return b;
        }

        /// <summary>
        /// Writes 1 under the fixed PlayerPrefs key "zongtongfu".
        /// </summary>
        public void SetMarkerPackageBuy(string packagename = "zongtongfu")
        {
            PlayerPrefs.SetInt("zongtongfu", 1);
        }




    }

}
