/*
 * Spins the object about its Z axis at speed degrees per second.
 */
using UnityEngine;

public class ImageRotate : MonoBehaviour {

	public int speed = 1;

	void Start ()
	{

	}

	void Update ()
	{
		transform.Rotate (new Vector3 (0, 0, speed * Time.deltaTime));
	}
}
