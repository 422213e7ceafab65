/*
 * Turns horizontal drags into rotation of the map objects about their Y axes. OnPointerDown
 * records where the touch started, and each OnDrag rotates GameEntityCompment's tempCubeParent,
 * tempSignParent and goMapCube by the X movement since the previous event, then stores the new
 * position. The other handlers are empty but still capture their events for this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TeltaTix
{
    public class TouchControlChangeRotate : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private Vector2 offset = Vector2.zero;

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
            offset = eventData.position;

        }

        public void OnDrag(PointerEventData eventData)
        {
            // A zero offset means no press was recorded, so the first drag event seeds it and
            // rotates by 0.
            if (offset == Vector2.zero)
            {
                offset = eventData.position;
            }
            // Only horizontal movement counts. At 0.1 degrees per pixel around each object's local
            // Y axis, a 50-pixel drag turns each object 5 degrees.
            float axisY = eventData.position.x - offset.x;
            Debug.Log("----------------: " + axisY);

            GameEntityCompment.Instances.tempCubeParent.transform.Rotate(new Vector3(0, axisY * 0.1f, 0));
            GameEntityCompment.Instances.tempSignParent.transform.Rotate(new Vector3(0, axisY * 0.1f, 0));
            GameEntityCompment.Instances.goMapCube.transform.Rotate(new Vector3(0, axisY * 0.1f, 0));


            offset = eventData.position;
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
