/*
 * Plain data record for one map box: its position, integer angle, type name, display length and a
 * scale that defaults to 1.
 */
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace TeltaTix
{
    /// <summary>
    /// 地图箱子
    /// </summary>
    public class ARMarketMapBox
    {
        public float PosX;
        public float PosY;
        public float PosZ;
        public int Angle;
        public string TypeName;// Box01     Boss2   
        public float showLenth;
        public float Scale = 1f;
    }
}
