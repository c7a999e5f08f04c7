/*
 * Drives the game's trigger-and-action components the way a level would: each test puts a
 * TRIGGER_OnDirectEvent and one or more action components on a GameObject, fires the trigger with
 * ExternalActivate, then advances the world through Host (from WorldTest) and checks objects,
 * sprites, sounds, particles and animator parameters. Counter turns a trigger into a probe whose
 * ACTION_Notify appends a name to a shared list, so the order and count of the events an action
 * sends can be asserted. Several asserts follow ExternalActivate with no step, so those actions
 * act within the call. Others wait on Host.Step or StepSeconds for delays, fades and Unity's
 * deferred destruction.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Actions after a trigger change objects, sprites, sounds, particles and animators.
public class ActionTests : WorldTest
{
    // A switch object: a direct-event trigger followed by the given action.
    private static T Switch<T>(out TRIGGER_OnDirectEvent trigger, string name = "switch") where T : Component
    {
        GameObject go = new GameObject(name);
        trigger = go.AddComponent<TRIGGER_OnDirectEvent>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Firing the returned trigger runs ACTION_Notify's delegate, which appends name to the shared
    /// list. A test can therefore read both how often and in what order events reached it, and
    /// counters sharing one list interleave their names.
    /// </summary>
    private static TRIGGER_OnDirectEvent Counter(List<string> fired, string name)
    {
        GameObject go = new GameObject(name);
        TRIGGER_OnDirectEvent trigger = go.AddComponent<TRIGGER_OnDirectEvent>();
        go.AddComponent<ACTION_Notify>().Notify = () => fired.Add(name);
        return trigger;
    }

    /// <summary>
    /// The tests compare sprites by reference, so each call must give a new Sprite; it wraps a
    /// blank 10×10 texture with a centred pivot.
    /// </summary>
    private static Sprite NewSprite()
    {
        return Sprite.Create(new Texture2D(10, 10), new Rect(0, 0, 10, 10), new Vector2(0.5f, 0.5f));
    }

    [Fact]
    public void SetActiveAndToggleFromListShowOneTargetAtATimeAndFireOnReachLast()
    {
        List<string> fired = new List<string>();
        GameObject lamp = new GameObject("lamp");
        TRIGGER_OnDirectEvent off;
        ACTION_SetActive setActive = Switch<ACTION_SetActive>(out off);
        setActive.Target = lamp;
        setActive.Active = false;
        // No step is taken before the assert, so the lamp is switched off inside ExternalActivate
        // itself.
        off.ExternalActivate();
        Assert.False(lamp.activeSelf);

        GameObject[] targets = { new GameObject("a"), new GameObject("b"), new GameObject("c") };
        foreach (GameObject t in targets)
        {
            t.AddComponent<SpriteRenderer>().sprite = NewSprite();
        }
        TRIGGER_OnDirectEvent trigger = null;
        Host.Build(() =>
        {
            CUSTOM_ToggleFromListReachLast list = Switch<CUSTOM_ToggleFromListReachLast>(out trigger);
            list.Target = targets;
            list.OnReachLast = Counter(fired, "last");
        });
        Host.Step();
        Assert.True(targets[0].activeSelf);
        Assert.False(targets[1].activeSelf);
        Assert.False(targets[2].activeSelf);

        // One activation moves the shown target from a to b; "last" is not recorded because b is
        // not the end of the list.
        trigger.ExternalActivate();
        Host.Step(2);
        Assert.False(targets[0].activeSelf);
        Assert.True(targets[1].activeSelf);
        Assert.Empty(fired);
        // The outgoing one fades out as a snapshot copy, which is gone after its fade.
        Assert.NotNull(GameObject.Find("Snapshot Fade Out (Generated)"));
        Host.StepSeconds(1.2f);
        Assert.Null(GameObject.Find("Snapshot Fade Out (Generated)"));

        // From b, two activations end on c with "last" recorded twice. The list does not wrap back
        // to a, since a wrap would leave c hidden, and each activation at the end reports it
        // again.
        trigger.ExternalActivate();
        trigger.ExternalActivate();
        Host.Step(2);
        Assert.True(targets[2].activeSelf);
        Assert.False(targets[1].activeSelf);
        Assert.Equal(new[] { "last", "last" }, fired);
        // Nothing in the whole toggle-and-fade sequence may log an error.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DestroyReplaceAndSpawnWithInheritedVelocity()
    {
        TRIGGER_OnDirectEvent trigger;
        GameObject doomed = new GameObject("doomed");
        Switch<ACTION_Destroy>(out trigger).Target = doomed;
        trigger.ExternalActivate();
        // Unity's Destroy takes effect only after the frame, and the == null check relies on
        // Unity's overloaded equality for destroyed objects.
        Host.Step();
        Assert.True(doomed == null);

        GameObject whole = new GameObject("vase");
        whole.transform.position = new Vector3(2, 1, 0);
        GameObject piece = new GameObject("piece");
        // The piece has no parent, so this offset is relative to the world until the replace
        // happens.
        piece.transform.localPosition = new Vector3(0.5f, 0, 0);
        piece.SetActive(false);
        TRIGGER_OnDirectEvent breakTrigger = whole.AddComponent<TRIGGER_OnDirectEvent>();
        whole.AddComponent<ACTION_Replace>().Targets = new List<GameObject> { piece };
        breakTrigger.ExternalActivate();
        Host.Step();
        Assert.True(whole == null);
        Assert.True(piece.activeSelf);
        // The piece ends at the vase's position plus its own local offset: (2 + 0.5, 1 + 0, 0) =
        // (2.5, 1, 0). It is also switched back on.
        Assert.Equal(new Vector3(2.5f, 1, 0), piece.transform.position);

        GameObject template = new GameObject("Ball");
        template.AddComponent<Rigidbody2D>().gravityScale = 0;
        ACTION_SpawnPrefab spawner = Switch<ACTION_SpawnPrefab>(out trigger, "cannon");
        Rigidbody2D body = spawner.gameObject.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.velocity = new Vector2(3, 0);
        spawner.transform.position = new Vector3(-1, 4, 0);
        spawner.Spawn = template;
        spawner.InheritVelocity = true;
        spawner.AsChild = true;
        // The spawn happens inside ExternalActivate, since Instance is read with no step.
        trigger.ExternalActivate();
        GameObject ball = spawner.Instance;
        // The instance keeps the template's name exactly, without the "(Clone)" suffix that
        // Unity's Instantiate adds.
        Assert.Equal("Ball", ball.name);
        Assert.Same(spawner.transform, ball.transform.parent);
        Assert.Equal(new Vector3(-1, 4, 0), ball.transform.position);
        // With InheritVelocity the ball copies the cannon's velocity (3, 0), and with AsChild it
        // is parented to the cannon at the cannon's position.
        Assert.Equal(new Vector2(3, 0), ball.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void TextureSwapWithDelayShowsTheNextSpriteLaterAndIgnoresEventsMeanwhile()
    {
        List<string> fired = new List<string>();
        Sprite[] sprites = { NewSprite(), NewSprite(), NewSprite() };
        TRIGGER_OnDirectEvent trigger = null;
        SpriteRenderer renderer = null;
        Host.Build(() =>
        {
            ACTION_TextureSwapWithDelay swap = Switch<ACTION_TextureSwapWithDelay>(out trigger);
            // Switch adds no SpriteRenderer, so the renderer found here comes with the swap
            // action.
            renderer = swap.GetComponent<SpriteRenderer>();
            renderer.sprite = sprites[0];
            swap.Sprites = sprites;
            swap.delay = 0.5f;
            swap.OnSwitch = Counter(fired, "switch");
            swap.OnReachLast = Counter(fired, "last");
        });

        trigger.ExternalActivate();
        // The second activation arrives while the first is still waiting out its 0.5 s delay.
        trigger.ExternalActivate();
        Host.StepSeconds(0.4f);
        Assert.Same(sprites[0], renderer.sprite);
        Host.StepSeconds(0.2f);
        Assert.Same(sprites[1], renderer.sprite);
        // A single "switch" after both activations shows that the request made during the wait was
        // dropped, not queued.
        Assert.Equal(new[] { "switch" }, fired);

        trigger.ExternalActivate();
        // Asking for the last sprite records "last" at once, before its delay has run.
        Assert.Equal(new[] { "switch", "last" }, fired);
        Host.StepSeconds(0.6f);
        Assert.Same(sprites[2], renderer.sprite);
        trigger.ExternalActivate();
        Host.StepSeconds(0.6f);
        // Without Loop, an activation on the last sprite leaves sprites[2] shown.
        Assert.Same(sprites[2], renderer.sprite);
        Assert.Equal(new[] { "switch", "last", "switch", "last" }, fired);

        // With no delay the next sprite shows at once.
        renderer.GetComponent<ACTION_TextureSwapWithDelay>().delay = 0;
        // Loop lets the swap wrap from the last sprite back to sprites[0].
        renderer.GetComponent<ACTION_TextureSwapWithDelay>().Loop = true;
        trigger.ExternalActivate();
        Host.Step();
        Assert.Same(sprites[0], renderer.sprite);
    }

    [Fact]
    public void FadeOutFadesTheSpritesThenTellsTheChildrenAndDestroys()
    {
        GameObject target = new GameObject("smoker");
        SpriteRenderer sprite = target.AddComponent<SpriteRenderer>();
        GameObject smoke = new GameObject("smoke");
        smoke.transform.parent = target.transform;
        ParticleSystem particles = smoke.AddComponent<ParticleSystem>();
        smoke.AddComponent<SCR_DelayDestroy>().Delay = 2f;
        TRIGGER_OnDirectEvent trigger;
        ACTION_FadeOut fade = Switch<ACTION_FadeOut>(out trigger);
        fade.Target = target;
        Host.StepSeconds(1f);
        // The particles play without being started, because Unity's ParticleSystem plays on awake
        // by default.
        Assert.True(particles.isPlaying);

        trigger.ExternalActivate();
        Host.StepSeconds(0.5f);
        // Half a second into the fade the sprite's alpha is near 0.5, so the fade lasts about a
        // second. The particles are stopped as soon as it begins.
        Assert.InRange(sprite.color.a, 0.45f, 0.55f);
        Assert.False(particles.isPlaying);
        Host.StepSeconds(0.6f);
        Assert.Equal(0f, sprite.color.a);
        Assert.True(target != null);

        // The smoke already out keeps the target until it is gone (at most five durations).
        Host.StepSeconds(4.5f);
        Assert.True(target == null);
        Assert.True(smoke != null);
        // The smoke has been detached from the target so that it survives the target's
        // destruction, and its looping has been turned off so it can run out.
        Assert.Null(smoke.transform.parent);
        Assert.False(particles.loop);
        Host.StepSeconds(2.1f);
        // The smoke's own SCR_DelayDestroy (Delay 2) removes it within 2.1 s of being seen
        // detached.
        Assert.True(smoke == null);
        Assert.Empty(Host.Errors);
    }

    private static void SetClips(AUDIO_OneShot oneShot, params AudioClip[] clips)
    {
        // Clips is a non-public instance field, so it is set through reflection.
        typeof(AUDIO_OneShot).GetField("Clips", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oneShot, clips);
    }

    [Fact]
    public void OneShotAudioPlaysInOrderQueuesOneWhilePlayingOrIgnores()
    {
        AudioClip a = Resources.Load<AudioClip>("a");
        AudioClip b = Resources.Load<AudioClip>("b");
        AudioClip c = Resources.Load<AudioClip>("c");
        TRIGGER_OnDirectEvent trigger;
        AUDIO_OneShot oneShot = Switch<AUDIO_OneShot>(out trigger);
        oneShot.InterruptType = AudioInterruptType.PlayOnceFinished;
        SetClips(oneShot, a, b, c);
        AudioSource source = oneShot.GetComponent<AudioSource>();

        trigger.ExternalActivate();
        Assert.Same(a, source.clip);
        trigger.ExternalActivate();
        trigger.ExternalActivate();
        // The two requests made while a plays do not cut it off.
        Assert.Same(a, source.clip);
        Host.StepSeconds(1.1f);
        // By 1.1 s, a has ended and the next clip in order, b, starts from the queued request.
        Assert.Same(b, source.clip);
        Assert.True(source.isPlaying);
        Host.StepSeconds(1.1f);
        // Only one request was queued, so the third was dropped and nothing plays after b.
        Assert.False(source.isPlaying);
        trigger.ExternalActivate();
        Assert.Same(c, source.clip);

        oneShot.InterruptType = AudioInterruptType.IgnoreIfPlaying;
        trigger.ExternalActivate();
        // A request made while c plays is ignored rather than queued.
        Assert.Same(c, source.clip);
        Host.StepSeconds(1.1f);
        trigger.ExternalActivate();
        // After c the ordered playlist wraps to a.
        Assert.Same(a, source.clip);

        // Random, cutting in: the clips not yet played come before any repeat.
        oneShot.Style = PlayAudioStyle.Random;
        oneShot.InterruptType = (AudioInterruptType)2;
        HashSet<AudioClip> heard = new HashSet<AudioClip>();
        trigger.ExternalActivate();
        heard.Add(source.clip);
        trigger.ExternalActivate();
        heard.Add(source.clip);
        // Clip a played last, so the two random picks must be b and c, in either order.
        Assert.Equal(new HashSet<AudioClip> { b, c }, heard);
    }

    [Fact]
    public void PlayAudioLetsTheSameSoundFinishUnlessItInterruptsAndStopAudioStopsIt()
    {
        AudioClip a = Resources.Load<AudioClip>("a");
        TRIGGER_OnDirectEvent trigger;
        ACTION_PlayAudio play = Switch<ACTION_PlayAudio>(out trigger);
        play.Ordered = new[] { a };
        play.InterruptIfPlaying = false;
        AudioSource source = play.GetComponent<AudioSource>();
        // Turning off play on awake keeps the source silent until the action plays it.
        source.playOnAwake = false;
        // This trigger sits between the play and stop actions and is the one that drives the stop;
        // firing the first trigger leaves the sound playing.
        TRIGGER_OnDirectEvent stop = play.gameObject.AddComponent<TRIGGER_OnDirectEvent>();
        play.gameObject.AddComponent<ACTION_StopAudio>();

        trigger.ExternalActivate();
        Assert.True(source.isPlaying);
        Assert.Same(a, source.clip);
        Host.StepSeconds(0.6f);
        trigger.ExternalActivate();
        Host.StepSeconds(0.6f);
        // Without interruption, the request at 0.6 s did not restart a, so a has ended by 1.2 s.
        Assert.False(source.isPlaying);

        play.InterruptIfPlaying = true;
        trigger.ExternalActivate();
        Host.StepSeconds(0.6f);
        trigger.ExternalActivate();
        Host.StepSeconds(0.6f);
        // With interruption, the request at 0.6 s restarted the clip, so it is still playing at
        // 1.2 s.
        Assert.True(source.isPlaying);
        stop.ExternalActivate();
        Assert.False(source.isPlaying);
        play.Ordered = new[] { Resources.Load<AudioClip>("b"), a };
        trigger.ExternalActivate();
        // Given a new two-clip list, the next play is that list's first entry, b.
        Assert.Same(play.Ordered[0], source.clip);

        GameObject camera = new GameObject("camera", typeof(Camera));
        // The tag makes this camera Camera.main, the one the one-shot is placed at.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(1, 2, -10);
        TRIGGER_OnDirectEvent clink;
        Switch<ACTION_PlayAudioOneShot>(out clink).AudioClip = a;
        clink.ExternalActivate();
        // Unity's AudioSource.PlayClipAtPoint creates a temporary object with this name and
        // destroys it once the clip has played, which the null check below relies on.
        AudioSource oneShot = GameObject.Find("One shot audio").GetComponent<AudioSource>();
        Assert.True(oneShot.isPlaying);
        Assert.Equal(camera.transform.position, oneShot.transform.position);
        Host.StepSeconds(1.1f);
        Assert.True(oneShot == null);
    }

    [Fact]
    public void ParticleActionsPlayStopAndToggle()
    {
        GameObject fire = new GameObject("fire");
        ParticleSystem particles = fire.AddComponent<ParticleSystem>();
        ParticleSystem sparks = new GameObject("sparks").AddComponent<ParticleSystem>();
        sparks.transform.parent = fire.transform;
        // One frame lets both systems start playing on awake.
        Host.Step();

        TRIGGER_OnDirectEvent stop;
        ACTION_SetParticleSystem set = Switch<ACTION_SetParticleSystem>(out stop);
        set.Target = particles;
        set.SetTo = false;
        stop.ExternalActivate();
        Assert.False(particles.isPlaying);
        // Stopping the parent system also stops its child sparks.
        Assert.False(sparks.isPlaying);

        TRIGGER_OnDirectEvent toggle;
        ACTION_ToggleParticleSystem flip = Switch<ACTION_ToggleParticleSystem>(out toggle);
        flip.Target = particles;
        flip.WithChildren = false;
        toggle.ExternalActivate();
        Assert.True(particles.isPlaying);
        // With WithChildren false, the toggle starts only the parent system.
        Assert.False(sparks.isPlaying);
        toggle.ExternalActivate();
        Assert.False(particles.isPlaying);

        TRIGGER_OnDirectEvent other;
        CUSTOM_ToggleParticleSystem custom = Switch<CUSTOM_ToggleParticleSystem>(out other);
        custom.Target = sparks;
        Host.Step();
        other.ExternalActivate();
        Assert.True(sparks.isPlaying);
    }

    [Fact]
    public void AnimatorActionsSetTriggerBoolAndTheAnimalsActivityIndex()
    {
        GameObject dog = new GameObject("dog");
        Animator animator = dog.AddComponent<Animator>();
        TRIGGER_OnDirectEvent trigger = dog.AddComponent<TRIGGER_OnDirectEvent>();
        dog.AddComponent<ACTION_SetMecanimTrigger>().MecanimTrigger = "Sit";
        dog.AddComponent<CUSTOM_SetMechanimBool>().SetTo = true;
        dog.AddComponent<CUSTOM_SetMecanimInt>().Value = 3;

        trigger.ExternalActivate();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Sit"));
        // The parameter names are the enum members' names, so the bool and the int land on the
        // parameters CanLookForToy and IndexOfActivities.
        Assert.True(animator.GetBool(Controller.CanLookForToy.ToString()));
        Assert.Equal(3, animator.GetInteger(Controller.IndexOfActivities.ToString()));
    }

    [Fact]
    public void DelayedDirectEventsFireLateAndTheAdvancedOneRestartsItsTimer()
    {
        List<string> fired = new List<string>();
        TRIGGER_OnDirectEvent trigger;
        Switch<ACTION_DirectEventDelayed>(out trigger).Event = Counter(fired, "late");
        TRIGGER_OnDirectEvent again;
        CUSTOM_DirectEventDelayedAdvanced advanced = Switch<CUSTOM_DirectEventDelayedAdvanced>(out again);
        advanced.Event = Counter(fired, "reset");
        advanced.Delay = 0.5f;

        trigger.ExternalActivate();
        again.ExternalActivate();
        Host.StepSeconds(0.3f);
        // A second activation 0.3 s after the first, with Delay 0.5 s, moves the event to 0.3 +
        // 0.5 = 0.8 s.
        again.ExternalActivate();
        Host.StepSeconds(0.6f);
        // Only one "reset" has been recorded by 0.9 s, so the first timer was dropped rather than
        // left running alongside the new one.
        Assert.Equal(new[] { "reset" }, fired);
        Host.StepSeconds(0.2f);
        // The plain delayed event, left at its default delay, fires between 0.9 s and 1.1 s after
        // its activation.
        Assert.Equal(new[] { "reset", "late" }, fired);
    }

    [Fact]
    public void EveryOtherAndAlternateActions()
    {
        List<string> fired = new List<string>();
        TRIGGER_OnDirectEvent trigger;
        Switch<Custom_ToggleEveryOther>(out trigger).directEvent = Counter(fired, "second");
        trigger.ExternalActivate();
        Assert.Empty(fired);
        trigger.ExternalActivate();
        trigger.ExternalActivate();
        Assert.Single(fired);
        trigger.ExternalActivate();
        // The event fires only on even-numbered activations: none after the first, one after the
        // third, two after the fourth.
        Assert.Equal(2, fired.Count);

        GameObject day = new GameObject("day");
        GameObject night = new GameObject("night");
        Custom_SetActiveAlternate alternate = Switch<Custom_SetActiveAlternate>(out trigger);
        alternate.first = day;
        alternate.second = night;
        // New GameObjects start active, so the first activation must switch night off as well as
        // keep day on.
        trigger.ExternalActivate();
        Assert.True(day.activeSelf);
        Assert.False(night.activeSelf);
        trigger.ExternalActivate();
        Assert.False(day.activeSelf);
        Assert.True(night.activeSelf);

        fired.Clear();
        Custom_SendAlternateDirectEvents send = Switch<Custom_SendAlternateDirectEvents>(out trigger);
        send.firstEvent = Counter(fired, "on");
        send.secondEvent = Counter(fired, "off");
        send.Delay = 0.2f;
        trigger.ExternalActivate();
        trigger.ExternalActivate();
        Assert.Empty(fired);
        Host.StepSeconds(0.3f);
        // Each activation sends its event 0.2 s later: the first sends firstEvent and the second
        // sends secondEvent, in that order.
        Assert.Equal(new[] { "on", "off" }, fired);
    }

    [Fact]
    public void AFadeInAfterAFadeOutPlaysTheSoundAgain()
    {
        TRIGGER_OnDirectEvent fadeOut, fadeIn;
        CUSTOM_FadeAudio fade = Switch<CUSTOM_FadeAudio>(out fadeOut, "radio");
        fade.Fade = CUSTOM_FadeAudio.FadeType.Out;
        AudioSource music = fade.gameObject.AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("music");
        music.loop = true;
        music.Play();
        // This trigger sits between the two fade actions and drives the second one; firing fadeOut
        // still ends with the music stopped.
        fadeIn = fade.gameObject.AddComponent<TRIGGER_OnDirectEvent>();
        // This second fade's Fade is left at its default, which the test relies on to fade the
        // music back in.
        fade.gameObject.AddComponent<CUSTOM_FadeAudio>();
        Host.Step();

        fadeOut.ExternalActivate();
        Host.StepSeconds(2);
        Assert.False(music.isPlaying);
        fadeIn.ExternalActivate();
        Host.StepSeconds(2);
        // The fade-in both restarts the stopped source and brings its volume back above 0.9 within
        // two seconds.
        Assert.True(music.isPlaying && music.volume > 0.9f);
    }
}
