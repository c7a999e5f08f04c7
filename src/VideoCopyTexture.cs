/*
 * Each frame, while the source player is playing or paused and has a video texture, makes this
 * object's material show that texture.
 */
using UnityEngine;

public class VideoCopyTexture : MonoBehaviour {
	public MediaPlayerCtrl m_srcVideo;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(m_srcVideo!=null)
		{
			if(m_srcVideo.GetCurrentState()== MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED || m_srcVideo.GetCurrentState()== MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
			{
				if(m_srcVideo.GetVideoTexture()!=null)
				{
					// The comparison keeps the material from being reassigned every frame, so it
					// changes only when the player's texture object changes.
					if(this.transform.GetComponent<MeshRenderer>().material.mainTexture != m_srcVideo.GetVideoTexture())
					{
						this.transform.GetComponent<MeshRenderer>().material.mainTexture = m_srcVideo.GetVideoTexture();
					}
				}
			}
		}
	}
}
