/*
 * Sinks the object 30 units while it is pressed and slides it back when the press is released or
 * the pointer leaves. The isDown flag pairs each press with exactly one reversal, so when both a
 * release and an exit follow a press, the second one does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
namespace TeltaTix
{
    public class TweenClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        private float TweensTime = 0.05f;
        private float TweensMove = -30f;
        private bool isDown = false;
        private Tween Down;
        private Vector3 rawVec;
        public void OnPointerDown (PointerEventData eventData)
        {
            //每次按下后重新记录位置，动画后仍为原来位置
            if (isDown)
            {
                return;
            }
            isDown = true;
            // A slide back still running is rewound first, so the position captured on each press
            // is the rest position.
            if (Down != null && Down.IsActive())
            {
                Down.Rewind();
                Down.Kill();
            }
            rawVec = transform.localPosition;
            // SetAutoKill(false) keeps the finished tween alive, so PlayBackwards can later run it
            // back to the captured position.
            Down = transform.DOLocalMoveY(rawVec.y + TweensMove, TweensTime).SetAutoKill(false);
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!isDown)
            {
                return;
            }
            isDown = false;
            Down.PlayBackwards();
        }
        public void OnPointerExit (PointerEventData eventData)
        {
            if (!isDown)
            {
                return;
            }
            isDown = false;
            Down.PlayBackwards();
        }
    }
}
