// Stand-in for the EasyMovieTexture video player component: plays no video; keeps a state and a blank video texture.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        PLAYING,
        PAUSED
    }

    private MEDIAPLAYER_STATE currentState = MEDIAPLAYER_STATE.NOT_READY;
    private Texture2D videoTexture;

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return currentState;
    }

    public Texture2D GetVideoTexture()
    {
        return videoTexture;
    }

    // Starts "playing": the player gets its (blank) video texture.
    public void Play()
    {
        if (videoTexture == null)
        {
            videoTexture = (Texture2D)Activator.CreateInstance(typeof(Texture2D), true);
        }
        currentState = MEDIAPLAYER_STATE.PLAYING;
    }

    public void Pause()
    {
        if (currentState == MEDIAPLAYER_STATE.PLAYING)
        {
            currentState = MEDIAPLAYER_STATE.PAUSED;
        }
    }
}
