/*
 * The platform the game runs as, held in GameConfig.plantform. ios takes the ARKit path; android takes
 * the plain-camera path with gyroscope placement (set when a map asks for gyro positioning); Engine10
 * is the image-engine path of the guide.
 */

/// <summary>
/// 运行平台
/// </summary>
public enum PlantForm
{
    ios = 0,
    android = 1,
    Engine10 = 2,
}
