/*
 * Spins the object about its negative z axis at 100 degrees per second.
 */
using UnityEngine;

public class MainLoadingImageRotate : MonoBehaviour {


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate( Vector3.back * Time.deltaTime*100);
    }
}
