/*
 * Clicking this object's collider shows the previous image of rmpp.
 */
using UnityEngine;
namespace TeltaTix
{
    public class RoomMediaPictureLeft : MonoBehaviour
    {
        public RoomMediaPicturePlayer rmpp;

        private void OnMouseDown()
        {
            rmpp.SetImageLeft();
        }
    }
}
