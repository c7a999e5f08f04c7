/*
 * Plays myClip at the object's position after the base class's texture tap handling has run.
 */
using UnityEngine;

public class AudioTapTextureSwapper : TapTextureSwapper
{
    public AudioClip myClip;

    protected override void TextureTap()
    {
        base.TextureTap();

        AudioSource.PlayClipAtPoint(myClip, transform.position);
    }
}
