/*
 * Implements the EventSystem pointer and drag interfaces with empty bodies and leaves its fields
 * unused, so it moves nothing. Because Unity delivers each such event to the nearest object in the
 * hierarchy that implements the handler, attaching this component still captures those events and
 * keeps them from reaching handlers on parent objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TeltaTix
{
    public class TouchControlChangePosition : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private Vector2 offset = Vector2.zero;
        private Vector3 splitPositon = Vector3.zero;
        // Use this for initialization
        void Start()
        {

        }
        public void SetMap(string location)
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
        public void OnPointerDown(PointerEventData eventData)
        {


        }

        public void OnDrag(PointerEventData eventData)
        {

        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {



        }

        public void OnPointerEnter(PointerEventData eventData)
        {


        }

        public void OnPointerExit(PointerEventData eventData)
        {


        }
    }
}
