/*
 * Grinds an ingredient with a pestle and then fills a matching jar. Awake spawns a grind effect
 * whose triggers and particles are used later. Start colours the particles and finds the jar by
 * the keyword Pepper, Herb or Garlic in this object's name. Touching the attach area marks the
 * item as in the jar. After that, Update accumulates time while the pestle overlaps, and after two
 * seconds of continuous grinding the object is destroyed after a delay and the jar event fires.
 * When the pestle leaves, the audio stops and the timer resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUSTOM_Grindable : MonoBehaviour, IOnPhysicsOverlapEnd, IOnPhysicsOverlapStart
{

    public AudioClip grindingClip;
    private AudioSource audioSource;

    public float delayBeforeDestroy = 0.5f;
    bool inJar = false;
    bool startTimer = false;

    float timeGrinding;
    const float timeGrindFinish = 2.0f;

    TRIGGER_OnDirectEvent JarToFillEvent;
    TRIGGER_OnDirectEvent grindEffectEvent;
    TRIGGER_OnGlobalEvent stopGrindGlobalE;
    ParticleSystem ps;
    
    public const string grindEffectName = "GrindableEffect";
    public const string grindGlobalEventName = "StartGrinding";
    public const string grindTriggerName = "Attach Area";
    public const string pestleName = "PestleObject";

    private void Awake()
    {
        GameObject grindEffect = PrefabData.InstantiatePrefab(grindEffectName, transform);
        grindEffectEvent = grindEffect.GetComponent<TRIGGER_OnDirectEvent>();
        stopGrindGlobalE = grindEffect.GetComponent<TRIGGER_OnGlobalEvent>();
        ps = grindEffect.GetComponentInChildren<ParticleSystem>();
    }

    void Start()
    {
        if (gameObject.name.Contains("Pepper"))
        {
            ps.startColor = new Color(1f, 0.32f, 0.06f);
            // A RedJarObject must be in the scene. Its TRIGGER_OnDirectEvent is fired when
            // grinding completes.
            GameObject JarToFillTo = FindObjectOfType<RedJarObject>().gameObject;

            JarToFillEvent = JarToFillTo.GetComponent<
                TRIGGER_OnDirectEvent>();
        }
        else if (gameObject.name.Contains("Herb"))
        {
            ps.startColor = Color.green;
            GameObject JarToFillTo = FindObjectOfType<GreenJarObject>().gameObject;

            JarToFillEvent = JarToFillTo.GetComponent<
                TRIGGER_OnDirectEvent>();
        }
        else if (gameObject.name.Contains("Garlic"))
        {
            ps.startColor = Color.white;
            GameObject JarToFillTo = FindObjectOfType<WhiteJarObject>().gameObject;

            JarToFillEvent = JarToFillTo.GetComponent<
                TRIGGER_OnDirectEvent>();
        }

        audioSource = gameObject.AddComponent<AudioSource>();
        if (grindingClip != null)
        {
            audioSource.clip = grindingClip;
        }

    }

    void Update()
    {
        if (startTimer)
        {
            timeGrinding += Time.deltaTime;
        }
        else
        {
            timeGrinding = 0f;
        }

        // The timer is reset right after the coroutine starts, so it does not start again each
        // frame while the delay runs. For example, with 0.016 s frames, about 125 frames reach
        // 2.0.
        if (timeGrinding >= timeGrindFinish)
        {
            StartCoroutine("destroyAfterDelay");
            timeGrinding = 0f;
        } 
    }

    public void OnPhysicsOverlapStart(SCR_InGameObject overlapObj)
    {
        if (!inJar &&
            overlapObj.name.Contains(grindTriggerName))
        {

            // inJar is only ever set here and never cleared, so leaving the attach area does not
            // undo it.
            inJar = true;
        }

        if (inJar && overlapObj.name == pestleName)
        {
            startTimer = true;
            ACTION_GlobalEvent.SendGlobalEvent(grindGlobalEventName);
            grindEffectEvent.ExternalActivate();
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    IEnumerator destroyAfterDelay()
    {
        yield return new WaitForSeconds(delayBeforeDestroy);

        // Destroy takes effect at the end of the frame, so the jar event and the flag reset below
        // still run.
        Destroy(gameObject);
        if (JarToFillEvent != null)
        {
            JarToFillEvent.ExternalActivate();
        }
        startTimer = false;
    }

    public void OnPhysicsOverlapEnd(SCR_InGameObject overlapObj)
    {
        if (inJar && overlapObj.name == pestleName)
        {
            stopGrindGlobalE.ExternalActivate();
            audioSource.loop = false;
            audioSource.Stop();
            startTimer = false;
        }
    }
}
