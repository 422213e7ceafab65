/*
 * Clicking this object's collider shows the next image of rmpp.
 */
using UnityEngine;
namespace TeltaTix
{
    public class RoomMediaPictureRight : MonoBehaviour
    {
        public RoomMediaPicturePlayer rmpp;

        private void OnMouseDown()
        {
            rmpp.SetImageRight();
        }
    }
}
