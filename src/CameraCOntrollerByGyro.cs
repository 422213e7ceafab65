/*
 * Drives the attached camera's local rotation from the device gyroscope every frame. Start stores
 * this instance in a static accessor and calls InitSelf, which on Android turns the gyro on, keeps
 * the screen awake and asks for 60 gyro updates per second; on any other platform it deactivates
 * the object, so Update stops running. Update feeds the gyro attitude through CameraRotation, and
 * OnApplicationFocus applies the gyro settings again whenever focus returns.
 */
using UnityEngine;

/// <summary>
/// 手机陀螺仪摄像机控制脚本
/// 该脚本需要挂在摄像机上
/// </summary>
public class CameraControllerByGyro : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so it is null until some instance has started, and the most recently started
    /// instance replaces any earlier one.
    /// </summary>
    private static CameraControllerByGyro instances = null;

    public static CameraControllerByGyro Instances
    {
        get { return instances; }
    }

    GUIStyle gs = new GUIStyle();

    void Start()
    {
        instances = this;
        InitSelf();
    }

    public void InitSelf()
    {
        if (GameConfig.plantform==PlantForm.android)
        {
            //把陀螺仪开启
            Input.gyro.enabled = true;

            //设置屏幕常亮
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            //angularVelocity	返回陀螺仪速度
            //attitude	返回陀螺仪方位姿态
            //enabled	初始化陀螺仪开启
            //gravity	检测设备重力
            //rotationRate	重力引起的旋转
            //rotationRateUnbiased	陀螺仪旋转除偏置
            //updateInterval	重获设备陀螺仪时间间隔
            //userAcceleration	检测用户对设备施加的重力
            //设置陀螺仪数据的更新间隔
            Input.gyro.updateInterval = 1f / 60f;

            //设置GUI的文字大小
            gs.fontSize = 50;
            gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        //赋值旋转角度，因为手机的陀螺仪的坐标系的问题，这里进行相应的转换
        transform.localRotation = CameraRotation();
    }
    private Quaternion CameraRotation()
    {
        Quaternion angle;
        Quaternion temp = Input.gyro.attitude;
        // Both branches turn the result 90 degrees about X. The sign of attitude.x decides which
        // components are negated: x and y when it is positive, z otherwise.
        if (temp.x > 0)
        {
            angle = Quaternion.Euler(90, 0, 0) * new Quaternion(-temp.x, -temp.y, temp.z, temp.w);
        }
        else
        {
            angle = Quaternion.Euler(90, 0, 0) * new Quaternion(temp.x, temp.y, -temp.z, temp.w);
        }
        return angle;
    }

    void OnGUI()
    {

    }

    //添加一个很简单的焦点监听来实现自动重启陀螺仪
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Input.gyro.enabled = true;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Input.gyro.updateInterval = 1f / 60f;
        }
    }
}
