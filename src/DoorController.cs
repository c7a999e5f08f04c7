/*
 * Toggles a door between its two states through an animated number. Callbacks fire when the number
 * reaches or leaves either end, and they switch which contain areas, snapshot triggers and
 * state-specific objects are active. Every frame, Update turns the hinge and swaps the open and
 * closed holders to follow the animated value.
 */
using System.Collections;
using UnityEngine;

public class DoorController : ActionEvent
{
    /// <summary>
    /// Minimum gap, in fixed-time seconds, between two accepted toggles.
    /// </summary>
    private const float ReactivateMinTime = 0.4f;
    public LegacyContainArea ContainOpen;
    public LegacyContainArea ContainClosed;
    public LegacyContainArea ContainOpenBehind;
    public TRIGGER_OnDirectEvent OpenSnapshot;
    public TRIGGER_OnDirectEvent ClosedSnapshot;
    public SCR_AnimateNumber Animate;
    public GameObject Hinge;
    public GameObject HingeRotate;
    public GameObject OpenGraphic;
    public GameObject CloseGraphic;
    public GameObject OpenHolder;
    public GameObject ClosedHolder;
    public GameObject EnableWhenOpen;
    public GameObject EnableWhenClosed;
    public GameObject ButtonWhenOpenedOpen;
    public GameObject ButtonWhenOpenedClose;
    public GameObject ButtonWhenClosed;
    public bool IsOpen;
    /// <summary>
    /// Starts at 0, so a call within the first 0.4 s of fixed time is also ignored.
    /// </summary>
    private float prevActivate;
    public string NameFilter = string.Empty;

    public void Awake()
    {
    }

    public void Start()
    {
        // Faces the closed holder the opposite way, half a turn about Y.
        ClosedHolder.transform.eulerAngles = new Vector3(0f, -180f, 0f);
        CloseGraphic.SetActive(true);
        // The four edge callbacks are registered before any Animate.Set call, so the first state
        // change already drives them.
        Animate.ReachMin = ReachMin;
        Animate.ReachMax = ReachMax;
        Animate.MoveFromMin = MoveFromMin;
        Animate.MoveFromMax = MoveFromMax;
        ContainOpenBehind.DelayedDisable();
        // The serialized IsOpen state is applied to the animation only after two fixed updates,
        // once physics steps have run.
        StartCoroutine(DelayedSetAnimate());
    }

    private IEnumerator DelayedSetAnimate()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        Animate.Set(IsOpen);
    }

    /// <summary>
    /// At the low end, both contain areas are live, the behind-area and snapshot triggers are off,
    /// and only the open-state objects are enabled.
    /// </summary>
    private void ReachMin()
    {
        EnableWhenOpen.SetActive(true);
        OpenSnapshot.gameObject.SetActive(false);
        ClosedSnapshot.gameObject.SetActive(false);
        ContainOpen.gameObject.SetActive(true);
        ContainClosed.gameObject.SetActive(true);
        ContainOpenBehind.gameObject.SetActive(false);
        EnableWhenClosed.SetActive(false);
    }

    private void ReachMax()
    {
        OpenSnapshot.gameObject.SetActive(false);
        ClosedSnapshot.gameObject.SetActive(false);
        EnableWhenOpen.SetActive(false);
        EnableWhenClosed.SetActive(true);
    }

    /// <summary>
    /// On leaving the low end, the snapshot triggers are re-enabled and fired once, and containment
    /// switches to the behind-area alone while both state-specific sets are hidden.
    /// </summary>
    private void MoveFromMin()
    {
        OpenSnapshot.gameObject.SetActive(true);
        ClosedSnapshot.gameObject.SetActive(true);
        OpenSnapshot.ExternalActivate();
        ClosedSnapshot.ExternalActivate();
        ContainOpenBehind.gameObject.SetActive(true);
        ContainClosed.gameObject.SetActive(false);
        ContainOpen.gameObject.SetActive(false);
        EnableWhenOpen.SetActive(false);
        EnableWhenClosed.SetActive(false);
    }

    /// <summary>
    /// On leaving the high end, the snapshots are re-enabled without being fired, and both
    /// state-specific sets are hidden mid-swing.
    /// </summary>
    private void MoveFromMax()
    {
        OpenSnapshot.gameObject.SetActive(true);
        ClosedSnapshot.gameObject.SetActive(true);
        EnableWhenOpen.SetActive(false);
        EnableWhenClosed.SetActive(false);
    }

    public void Update()
    {
        // A value of 0 gives 0 degrees and 1 gives -180; the holders swap at 0.5, so 0.49 shows
        // OpenHolder and 0.5 shows ClosedHolder.
        HingeRotate.transform.localRotation = Quaternion.Euler(0f, Animate.Value * -180f, 0f);
        OpenHolder.SetActive(Animate.Value < 0.5f);
        ClosedHolder.SetActive(Animate.Value >= 0.5f);
    }

    public override void OnEvent()
    {
        // Debounce: calls at 1.0 and 1.3 leave a gap of 0.3, which is under 0.4, so the second
        // call is ignored.
        if (Time.fixedTime - prevActivate > ReactivateMinTime)
        {
            IsOpen = !IsOpen;
            Animate.Set(IsOpen);
        }

        // The timestamp updates even on ignored calls, so calls that keep arriving less than 0.4 s
        // apart never toggle the door.
        prevActivate = Time.fixedTime;
    }
}
