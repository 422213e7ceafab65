/*
 * Lets a UI element be dragged with the pointer: the begin-drag handler records the element's
 * local position and the pointer's screen position, and every drag event places the element at
 * that start plus the pointer's movement since.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDrog : MonoBehaviour ,IBeginDragHandler , IDragHandler ,IEndDragHandler{
    Vector2 org = Vector3.zero;

    Vector2 eventOrg = Vector3.zero;

    /// <summary>
    /// 拖拽开始事件相应函数
    /// </summary>
    /// <param name="eventData">当前事件相关数据结构</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        org = new Vector3(transform.localPosition.x, transform.localPosition.y);
        eventOrg = eventData.position;
    }

    /// <summary>
    /// 拖拽中事件相应函数
    /// </summary>
    /// <param name="eventData">当前事件相关数据结构</param>
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    /// <summary>
    /// 拖拽结束事件相应函数
    /// </summary>
    /// <param name="eventData">当前事件相关数据结构</param>
    public void OnEndDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// 设置拖拽位置
    /// </summary>
    /// <param name="eventData">当前事件数据</param>
    private void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        // Pointer pixels are added unchanged, e.g. start (10,20) with the pointer moving from
        // (100,100) to (130,90) gives (40,10).
        rt.localPosition = eventData.position-eventOrg+ org;
    }
}
