/*
 * Shows a spinning loading cube until the linked MediaPlayerCtrl reports that its media download
 * succeeded, then hides the cube. After that, mouse clicks on this object toggle playback, and the
 * play cube is shown while playback is paused.
 */
using UnityEngine;

public class MediaPlayerBoxManager : MonoBehaviour
{
    public MediaPlayerCtrl mediaPalyerCtrl;

    public GameObject goLoadingCube;

    public GameObject goPlayCube;

    // Start is called before the first frame update
    void Start()
    {
        // On Android the loading cube is hidden from the start, but Update still polls the
        // download flag and rotates the hidden cube.
        if (GameConfig.plantform == PlantForm.android)
        {
            goLoadingCube.SetActive(false);
        }
    }

    /// <summary>
    /// Cleared on the first frame that sees a successful download, after which Update does nothing.
    /// </summary>
    private bool checkLoading = true;

    // Update is called once per frame
    void Update()
    {
        if (checkLoading)
        {
            if (mediaPalyerCtrl.mediaResourcDownLoadSuccess)
            {
                checkLoading = false;
                goLoadingCube.SetActive(false);
            }
            else
            {
                // Rotates 200 degrees per second around local z.
                goLoadingCube.transform.Rotate(new Vector3(0, 0, Time.deltaTime * 200));
            }
        }
        else
        {

        }
    }

    //鼠标点击事件
    private void OnMouseDown()
    {
        Debug.Log("------------------Click Medio");

        // Clicks are ignored before the download finishes and in any state other than playing,
        // paused or stopped.
        if (mediaPalyerCtrl.mediaResourcDownLoadSuccess)
        {
            if (mediaPalyerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
            {
                mediaPalyerCtrl.Pause();
                goPlayCube.gameObject.SetActive(true);
            }
            else if (mediaPalyerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
            {
                mediaPalyerCtrl.Play();
                goPlayCube.gameObject.SetActive(false);
            }
            else if (mediaPalyerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED)
            {
                mediaPalyerCtrl.Play();
                goPlayCube.gameObject.SetActive(false);
            }
        }

    }

    private void OnEnable()
    {
        goPlayCube.gameObject.SetActive(false);
    }
}
