/*
 * Plain data holders for area listings: each Floor class pairs a mid and floor string with one
 * list entry, and AreaListPlaces groups an area's show points and things.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework.DataTable;
using System.Collections.Generic;
using TeltaTix;
using System;
using LitJson;

namespace TeltaTix
{
    public class AreaShowPointListFloor
    {
        public string mid;
        public string floor;
        public AreaShowPointList areaShowPointList;
    }

    public class ThingInfoListFloor
    {
        public string mid;
        public string floor;
        public ThingInfoList thingInfoList;
    }

    public class AreaListPlacesFloor
    {
        public string mid;
        public string floor;
        public AreaListPlaces areaListPlaces;
    }

    [Serializable]
    public class AreaListPlaces
    {
        public string areaName;
        public string areaId;
        public string areaType;
        /// <summary>
        /// Both lists start empty, so a newly constructed instance never has them null.
        /// </summary>
        public List<AreaShowPointList> ShowPointDatas = new List<AreaShowPointList>();
        public List<ThingInfoList> ThingInfos = new List<ThingInfoList>();
    }
}
