/*
 * Holds compile-time settings used across the program: a frame rate, the asset bundle file
 * extension, the resource source folder, the Android bundle folder name and its StreamingAssets
 * path, a web base address and a debug switch. Because these are const, each value is substituted
 * into the code that reads it at compile time, so a change takes effect only after that code is
 * rebuilt.
 */
using UnityEngine;

namespace TeltaTix
{
    public class AppConst
    {
        /// <summary>
        /// 游戏帧率
        /// </summary>
        public const int GameFrameRate = 30;

        public const string ExtName = ".unity3d";  //素材扩展名
                                                   /// <summary>
                                                   /// 素材的生成路径
                                                   /// </summary>
        public const string AssetSrcPath = "Assets/Resources";


        /// <summary>
        /// 平台生成名字
        /// </summary>
        public const string PlatformDir = "assetbundles_android";
        /// <summary>
        /// 这是模型下载的路径
        /// </summary>
        public const string AssetDirname = "StreamingAssets/assetbundles_android";
        /// <summary>
        /// SpringServer的域名
        /// </summary>
        public const string WebUrl = "http://203.0.113.141/LarvaRunnning/";


        public const bool IdDebugModel = true;
    }
}
