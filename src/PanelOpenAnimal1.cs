/*
 * Each time the object is enabled, grows its RectTransform size linearly from zero to width by
 * height over useTime seconds; disabling resets it to zero.
 */
using UnityEngine;

public class PanelOpenAnimal1 : MonoBehaviour {
	public int width;
	public int height;
	public float useTime = 1;
	public float currentTime;
	private bool doOpen;
	void Start ()
	{

	}


	void Update ()
	{
		if (!doOpen) {
			return;
		}
		currentTime += Time.deltaTime;
		// Snaps to the exact size; a zero useTime lands here on the first frame without dividing.
		if (currentTime >= useTime) {
			doOpen = false;
			transform.GetComponent<RectTransform> ().sizeDelta = new Vector3 (width, height);
		} else {
			transform.GetComponent<RectTransform> ().sizeDelta = new Vector3 (currentTime * width/useTime,currentTime * height/useTime);
		}
	}

	void OnEnable ()
	{
		transform.GetComponent<RectTransform> ().sizeDelta = new Vector3 (0,0);
		doOpen = true;
		currentTime = 0;
	}

	void OnDisable ()
	{
		transform.GetComponent<RectTransform> ().sizeDelta = new Vector3 (0,0);
	}
}
