/*
 * Base for dinosaur model controllers: every action is a virtual hook, and only StartRun and
 * StopRun do anything here, setting and clearing isRunStatue.
 */
using UnityEngine;

/// <summary>
/// isTrunLeft and isTrunRight are never set in this class because its turn methods are empty; an
/// override has to set them if they are read.
/// </summary>
public class dino_base : MonoBehaviour
{
    //跑动状态
    public bool isRunStatue;

    //左转状态
    public bool isTrunLeft;

    //右转状态
    public bool isTrunRight;
    //套装变化
    public virtual void ChangeSkin()
    {

    }
    //精度等级变化
    public virtual void ChangeLod()
    {

    }

    //跑步
    public virtual void StartRun()
    {
        // An override that skips the base call leaves isRunStatue unchanged.
        isRunStatue = true;

    }
    //停止跑步
    public virtual void StopRun()
    {
        isRunStatue = false;
    }
    //攻击
    public virtual void PlayAttack()
    {

    }
    //跳跃
    public virtual void PlayJump()
    {

    }

    //向前行走
    public virtual void WalkFornt()
    {

    }
    //吃
    public virtual void PlayEat()
    {

    }
    //喝
    public virtual void PlayDrink()
    {

    }
    //睡觉
    public virtual void PlaySleep()
    {

    }
    //死亡
    public virtual void PlayDie()
    {

    }
    //怒吼
    public virtual void PlayGrowl()
    {

    }
    //后退
    public virtual void WalkBack()
    {

    }
    //左转
    public virtual void StartTurnLeft()
    {

    }
    //停止左转 
    public virtual void StopTurnLeft()
    {

    }
    //右转
    public virtual void StartTurnRight()
    {

    }
    public virtual void StopTurnRight()
    {

    }
    /// <summary>
    /// 待机动作
    /// </summary>
    /// <param name="idle"></param>
    public virtual void SetIdle(int idle)
    {

    }
}
