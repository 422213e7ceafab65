using UnityEngine;

/// <summary>
/// 游戏设置
/// </summary>
public static class GameConfig{
    //平台设置
    public static PlantForm plantform=PlantForm.ios;
}
