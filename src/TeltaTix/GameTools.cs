/*
 * Game-logic helpers that turn millisecond values held in strings into dates and Chinese countdown
 * text, convert dates back to Unix seconds, apply per-channel gamma correction to a texture, and
 * hold a shared static word list. All time parsing uses long.Parse or int.Parse, so a non-numeric
 * string throws instead of returning a default.
 */
using UnityEngine;
using GameFramework;
using System.Collections.Generic;
using LitJson;
using System;

namespace TeltaTix {
    /// <summary>
    /// 游戏逻辑类工具
    /// </summary>
    public static class GameTools {
        /// <summary>
        /// js时间戳(13位)转DateTime
        /// </summary>
        public static System.DateTime StampToDateTime(string timeStamp) {
            // The epoch is converted to local time, so both conversions here work in the device's
            // time zone.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending four zeros multiplies milliseconds by 10,000 to get 100-nanosecond ticks,
            // so "1000" becomes 10,000,000 ticks, which is one second.
            long lTime = long.Parse(timeStamp + "0000");
            System.TimeSpan toNow = new System.TimeSpan(lTime);
            return startTime.Add(toNow);
        }
        /// <summary>
        /// DateTime转时间戳(秒)
        /// </summary>
        public static long DateTimeToStamp(System.DateTime time) {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // The cast drops fractional seconds, truncating toward zero.
            return (long) (time - startTime).TotalSeconds;
        }
        /// <summary>
        /// 显示倒计时
        /// </summary>
        public static string StampToTimePhase(string timeStamp) {
            long msTime = long.Parse(timeStamp);
            long day = msTime / (1000 * 60 * 60 * 24);
            long hour = msTime / (1000 * 60 * 60) - day * 24;
            long min = msTime / (1000 * 60) - day * 24 * 60 - hour * 60;
            long sec = msTime / 1000 - day * 24 * 60 * 60 - hour * 60 * 60 - min * 60;
            // Once the value reaches a full day only the day count is shown: 90061000 ms gives 1天,
            // while 3725000 ms gives 1小时2分钟5秒.
            if (day != 0) {
                return day + "天";
            }
            else {
                return hour + "小时" + min + "分钟" + sec + "秒";
            }
        }
        /// <summary>
        /// 毫秒转天时分秒
        /// </summary>
        public static string SecondToCheseTime(string timeStamp) {
            long msTime = long.Parse(timeStamp);
            long day = msTime / (1000 * 60 * 60 * 24);
            long hour = msTime / (1000 * 60 * 60) - day * 24;
            long min = msTime / (1000 * 60) - day * 24 * 60 - hour * 60;
            long sec = msTime / 1000 - day * 24 * 60 * 60 - hour * 60 * 60 - min * 60;
            string temp = string.Empty;

            // Leading zero units are dropped, but once a larger unit appears every smaller one
            // follows, so 65000 ms gives "1 分钟 5 秒 " and 3600000 ms gives "1 小时 0 分钟 0 秒 ".
            if (day > 0) {
                temp = temp + day + " 天 ";
            }
            if ((day > 0) || (hour > 0)) {
                temp = temp + hour + " 小时 ";
            }
            if ((day > 0) || (hour > 0) || (min > 0)) {
                temp = temp + min + " 分钟 ";
            }
            temp = temp + sec + " 秒 ";
            return temp;
        }
        /// <summary>
        /// 时间戳转分钟
        /// </summary>
        public static string TimeToMin(string timeStamp) {
            long msTime = long.Parse(timeStamp);
            if (msTime <= 0) {
                return 0 + "分钟";
            }

            long min = msTime / (60 * 1000);
            // One is added to the whole minutes, so 59999 ms gives 1分钟 and 60000 ms gives 2分钟.
            return (min + 1) + "分钟";
        }
        /// <summary>
        /// 时间戳转秒
        /// </summary>
        public static string TimeToSecond(string timeStamp) {
            // int.Parse throws OverflowException for values above int.MaxValue, unlike the
            // long-based methods above.
            int msTime = int.Parse(timeStamp);
            if (msTime <= 0) {
                return "00:00";
            }

            int min = msTime / (60 * 1000);
            int sec = msTime / 1000 - min * 60;
            // Formats as two-digit minutes and seconds, so 125000 ms gives 02:05. Minutes are not
            // capped, so an hour or more shows three digits.
            string str = string.Format("{0:D2}:{1:D2}",min,sec);
            return str;
        }
        /// <summary>
        /// 图片gamma伽马值矫正
        /// </summary>
        public static Texture2D SetTexture2DGamma(Texture2D texture, float red, float green, float blue) {
            // The loop variable y walks the width and is passed as the x coordinate, so every
            // pixel is visited once.
            for (int y = 0; y < texture.width; y++) {
                for (int x = 0; x < texture.height; x++) {
                    var curPix = texture.GetPixel(y, x);
                    // Each channel is quantized to 8 bits, raised to 1 / gamma, and rounded by
                    // adding 0.5. With red gamma 2.2, a channel of 0.5 becomes 127, then
                    // 0.498^(1/2.2) ≈ 0.728, which rounds to 186/255 ≈ 0.729.
                    var r = (float) (Math.Min(255, (int) (255 * Math.Pow((int) (curPix.r * 255) / 255.0, 1 / red) + 0.5)) / 255.0);
                    var g = (float) (Math.Min(255, (int) (255 * Math.Pow((int) (curPix.g * 255) / 255.0, 1 / green) + 0.5)) / 255.0);
                    var b = (float) (Math.Min(255, (int) (255 * Math.Pow((int) (curPix.b * 255) / 255.0, 1 / blue) + 0.5)) / 255.0);
                    // The new Color has alpha 1, so any transparency in the texture is lost. The
                    // texture itself is changed and returned, not copied.
                    texture.SetPixel(y, x, new Color(r, g, b));
                }
            }
            texture.Apply();
            return texture;
        }
        /// <summary>
        /// A mutable static list shared across the process; it starts empty.
        /// </summary>
        public static List<string> maskWordList = new List<string>();
    }
}
