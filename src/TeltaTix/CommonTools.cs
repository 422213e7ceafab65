/*
 * Small stateless helpers for rounding numbers, clearing the children of a GameObject, finding the
 * great-circle distance between two latitude and longitude points in meters, and telling whether
 * the current pointer or first touch is over a UI element.
 */
using GameFramework.Network;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TeltaTix
{
    /// <summary>
    /// 通用工具包
    /// </summary>
    public static class CommonTools
    {
        /// <summary>
        /// 四舍五入
        /// </summary>
        public static double Round(double value, int digit)
        {
            double vt = System.Math.Pow(10, digit);
            // Adding 0.5 before Floor rounds halves toward positive infinity: Round(1.25, 1) gives
            // 13 / 10 = 1.3, while Round(-1.25, 1) gives -12 / 10 = -1.2.
            double vx = value * vt + 0.5;
            double temp = System.Math.Floor(vx);
            return temp / vt;
        }
        /// <summary>
        /// 清除子节点
        /// </summary>
        public static void DestoryChild(GameObject parent)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so childCount stays the same during
                // the loop and every child is visited.
                GameObject.Destroy(parent.transform.GetChild(i).gameObject);
            }
        }
        private const double EARTH_RADIUS = 6378137;//赤道半径(单位m)
        public static double GetEarthDistance(Vector2 pos1, Vector2 pos2)
        {
            // x is read as latitude and y as longitude, both in degrees.
            double radLat1 = Rad(pos1.x);
            double radLng1 = Rad(pos1.y);
            double radLat2 = Rad(pos2.x);
            double radLng2 = Rad(pos2.y);
            double a = radLat1 - radLat2;
            double b = radLng1 - radLng2;
            // Haversine formula scaled by the equatorial radius, so the result is in meters along
            // the sphere's surface.
            double result = 2 * System.Math.Asin(System.Math.Sqrt(System.Math.Pow(System.Math.Sin(a / 2), 2) + System.Math.Cos(radLat1) * System.Math.Cos(radLat2) * System.Math.Pow(System.Math.Sin(b / 2), 2))) * EARTH_RADIUS;
            return result;
        }

        private static double Rad(double d)
        {
            return d * System.Math.PI / 180.0;
        }
        public static bool IsTouchedUI()
        {
            bool ret = false;
            if (Application.isMobilePlatform)
            {
                if (Input.touchCount > 0)
                {
                    // On mobile only the first touch is tested, and with no touches the result is
                    // false.
                    if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    {
                        ret = true;
                    }
                }
            }
            else
            {
                if (EventSystem.current.IsPointerOverGameObject())
                {
                    ret = true;
                }
            }
            return ret;
        }
    }
}
