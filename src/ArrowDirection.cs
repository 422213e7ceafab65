/*
 * Shows an arrow and its tips mesh when a GetPointEventArgs event arrives, and aims the arrow from
 * the event's start and end points. It then blinks the arrow by tweening its scale. Update runs
 * the blink timer while the arrow's MeshRenderer is enabled. After five blink cycles it hides both
 * meshes and clears GameEntry.GameData.starPoint. The event is subscribed in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using TeltaTix;
using DG.Tweening;
using GameFramework.Event;

/// <summary>
/// 箭头方向指示动画
/// </summary>
public class ArrowDirection : MonoBehaviour {

    private Vector3 startpoint;
    private Vector3 endpoint;
    public GameObject tips;//箭头灯箱效果
    /// <summary>
    /// Seconds into the current blink cycle; reset to 0 at 1 second.
    /// </summary>
    float time=0;
    /// <summary>
    /// Completed blink cycles; at 5 the arrow hides itself.
    /// </summary>
    int count=0;
    // Use this for initialization
    void Start()
    {
        GetComponent<MeshRenderer>().enabled = false;
        tips.transform.GetComponent<MeshRenderer>().enabled = false;
        GameEntry.Event.Subscribe(GetPointEventArgs.EventId, OnGetPointEvent);
    }

    void OnDestroy()
    {
        GameEntry.Event.Unsubscribe(GetPointEventArgs.EventId, OnGetPointEvent);
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<MeshRenderer>().enabled)
        {
            transform.LookAt2D(startpoint - endpoint - transform.position);
            transform.Rotate(0, -GameEntry.GameData.aCurrentMarketMap.MapAngle + 90, 0);
            time += Time.deltaTime;
            // From 0.7 s the arrow shrinks to zero over 0.1 s. At 1 s it grows back and a cycle is
            // counted, so five cycles last about 5 seconds.
            if (time >= 0.7f)
            {
                transform.DOScale(Vector3.zero, 0.1f);
                if (time >= 1)
                {
                    transform.DOScale(Vector3.one, 0.1f);
                    time = 0;
                    count++;
                }
            }
        }
        if (count >= 5)
        {
            GetComponent<MeshRenderer>().enabled = false;
            tips.transform.GetComponent<MeshRenderer>().enabled = false;
            count = 0;
            GameEntry.GameData.starPoint = null;//面板关闭，设置为空（导航连体）
        }
    }

    private void OnGetPointEvent(object sender, GameEventArgs e)
    {
        GetPointEventArgs ne = (GetPointEventArgs)e;
        GetComponent<MeshRenderer>().enabled = true;
        tips.transform.GetComponent<MeshRenderer>().enabled = true;
        Debug.Log("arrow.point=" + ne.Id);
        Debug.Log("position=" + this.transform.localPosition);
        Debug.Log("position=" + transform.localPosition.x + "," + transform.localPosition.y);
        startpoint = new Vector3((float)ne._pointstart.x, (float)ne._pointstart.y);
        endpoint = new Vector3((float)ne._pointend.x, (float)ne._pointend.y);
        // The event's x and y become start and end vectors with z of 0, and the arrow's starting
        // rotation comes from GetLookAtEuler.
        transform.eulerAngles = GetLookAtEuler(startpoint, endpoint);
    }

    /// <summary>
    /// 实现效果 ： 计算出指向targetPoint坐标中心所需的角度
    /// </summary>
    /// <param name="originalObj">自身坐标</param>
    /// <param name="targetPoint">目标坐标</param>
    /// <returns></returns>
    private Vector3 GetLookAtEuler(Vector3 originalObj, Vector3 targetPoint)
    {
        Vector3 vetTerr = targetPoint - originalObj;
        Quaternion quaTerr = Quaternion.LookRotation(vetTerr);
        Vector3 vetEuler = quaTerr.eulerAngles;
        vetEuler.x = 0;
        // Only the yaw of LookRotation is kept, less 90: a direction along +x gives a yaw of 90,
        // so the result's y is 0.
        vetEuler.y -= 90;
        vetEuler.z = -vetEuler.z;
        Debug.Log("角度="+ vetEuler);
        return vetEuler;
    }

}
