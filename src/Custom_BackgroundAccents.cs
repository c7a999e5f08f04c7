/*
 * Plays a random clip from clips on this object's AudioSource, waiting a newly drawn random
 * interval between minInterval and maxInterval seconds before each one.
 */
using UnityEngine;
using GlobalsExtensions;

[RequireComponent(typeof(AudioSource))]
public class Custom_BackgroundAccents : MonoBehaviour
{
    public AudioClip[] clips;

    public int minInterval = 3;
    public int maxInterval = 9;

    private float preTime = 0f;
    private float interval = 0f;
    private AudioSource audioSource;

    void Start()
    {
        this.audioSource = gameObject.GetComponent<AudioSource>();
        this.audioSource.loop = false;
        // Integer Random.Range excludes the maximum, so the defaults give 3 to 8 whole seconds.
        this.interval = Random.Range(minInterval, maxInterval);
    }

    void Update()
    {
        // preTime starts at 0 and Time.time counts from app start, so the first clip can play on
        // the first frame if enough time has already passed.
        float diff = Time.time - this.preTime;
        if (diff > this.interval)
        {

            AudioClip clip = this.clips.RandomlySelectValue();
            this.audioSource.clip = clip;
            this.audioSource.Play();
            this.preTime = Time.time;
            this.interval = Random.Range(minInterval, maxInterval);
        }

    }
}
