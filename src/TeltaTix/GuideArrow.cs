/*
 * Keeps a child arrow pointing across the ground at a marker under the shared tempCubeParent. It
 * targets the seventh child when there are more than six, otherwise the fifth when there are more
 * than four; with four or fewer children the arrow is hidden.
 */
using UnityEngine;

namespace TeltaTix
{
    public class GuideArrow : MonoBehaviour {
	
        Transform tfChildArrow;

        void Start() {
            tfChildArrow = transform.GetChild(0);
        }
	
        void Update() {
            if (GameEntityCompment.Instances.tempCubeParent.transform.childCount > 6)
            {
                tfChildArrow.gameObject.SetActive(true);
                // The target uses the arrow's own height, so LookAt turns it only about the
                // vertical axis.
                tfChildArrow.LookAt(new Vector3(GameEntityCompment.Instances.tempCubeParent.transform.GetChild(6).transform.position.x, tfChildArrow.transform.position.y, GameEntityCompment.Instances.tempCubeParent.transform.GetChild(6).transform.position.z));
            }
            else if (GameEntityCompment.Instances.tempCubeParent.transform.childCount > 4)
            {
                tfChildArrow.gameObject.SetActive(true);
                tfChildArrow.LookAt(new Vector3(GameEntityCompment.Instances.tempCubeParent.transform.GetChild(4).transform.position.x, tfChildArrow.transform.position.y, GameEntityCompment.Instances.tempCubeParent.transform.GetChild(4).transform.position.z));
            }
            else
            {
                tfChildArrow.gameObject.SetActive(false);
            }
        }
    }
}
