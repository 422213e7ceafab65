// Stand-in for the EasyMovieTexture video player (MediaPlayerCtrl): it shows no video, but its player states work.

public class MediaPlayerCtrl : MedialLoadBase
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

    public string m_strFileName;
    public bool m_bAutoPlay = true;
    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    string loadedFile;

    public MEDIAPLAYER_STATE GetCurrentState() { return state; }

    // A newly named file becomes ready on the next frame (and plays at once when m_bAutoPlay is set).
    void Update()
    {
        if (m_strFileName == loadedFile) return;
        loadedFile = m_strFileName;
        bool named = !string.IsNullOrEmpty(loadedFile);
        state = !named ? MEDIAPLAYER_STATE.NOT_READY : m_bAutoPlay ? MEDIAPLAYER_STATE.PLAYING : MEDIAPLAYER_STATE.READY;
        mediaResourcDownLoadSuccess = named;
    }

    public void Play()
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY && state != MEDIAPLAYER_STATE.ERROR) state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Pause()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING) state = MEDIAPLAYER_STATE.PAUSED;
    }
}
