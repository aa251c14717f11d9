/*
 * Plays a layered stealth soundtrack: an intro, then a main loop, an alert layer and a hidden
 * layer whose volumes crossfade as the stealth state changes. SetState ignores repeated states,
 * records the previous one and passes the old and new pair to HandleStateChangedEvent, which picks
 * which layers fade in or out. Fades are coroutines started by name that step a source's volume
 * once per frame. The newestFade map lets a newer fade on the same source end an older one. Update
 * switches to Main when the intro stops, and the J, K and L keys force Main, Alerted or Hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audio : MonoBehaviour
{
    enum StealthStates
    {
        Blank,
        Intro,
        Main,
        Hidden,
        Alerted,
        Win,
        Lose,
    }
    /// <summary>
    /// CurState starts as Blank, the enum default, so the first SetState(Intro) in Start always
    /// passes the equality check.
    /// </summary>
    StealthStates CurState;
    StealthStates OldState;

    [SerializeField] MainMenu menu;
    [SerializeField] AudioSource Intro;
    [SerializeField] AudioSource MainLoop;
    [SerializeField] AudioSource Alert;
    [SerializeField] AudioSource Hidden;
    [SerializeField] float FadeOutSpeed = .05f;
    [SerializeField] float FadeInSpeed = .05f;
    void Start()
    {
        SetState(StealthStates.Intro);
    }
    void SetState(StealthStates newState)
    {
        // Repeated requests return here, so pressing the same key again restarts no fades.
        if (CurState == newState)
            return;

        OldState = CurState;
        CurState = newState;

        HandleStateChangedEvent(OldState, CurState);
    }
    void HandleStateChangedEvent(StealthStates oldState, StealthStates newState)
    {

        // Intro enables every layer but mutes the three loops, so later transitions only have to
        // move their volumes.
        if (newState == StealthStates.Intro)
        {
            Intro.gameObject.SetActive(true);
            MainLoop.gameObject.SetActive(true);
            MainLoop.volume = 0;
            Alert.gameObject.SetActive(true);
            Alert.volume = 0;
            Hidden.gameObject.SetActive(true);
            Hidden.volume = 0;
        }
        // This also covers Alerted to Main: the main loop jumps to 1 while the next branch fades
        // the alert layer out.
        if (newState == StealthStates.Main && oldState != StealthStates.Hidden)
        {
            // Main is set to full at once; from Hidden it fades in.
            MainLoop.volume = 1;
        }
        if (newState == StealthStates.Main && oldState == StealthStates.Hidden)
        {
            StartCoroutine("FadeIn", MainLoop);
            StartCoroutine("FadeOut", Hidden);
        }
        if (newState == StealthStates.Main && oldState == StealthStates.Alerted)
        {
            StartCoroutine("FadeOut", Alert);
        }

        if (newState == StealthStates.Alerted && oldState == StealthStates.Main)
        {
            StartCoroutine("FadeIn", Alert);
        }
        // Leaving Hidden for Alerted raises both the main and alert layers while the hidden layer
        // fades.
        if (newState == StealthStates.Alerted && oldState == StealthStates.Hidden)
        {
            StartCoroutine("FadeIn", MainLoop);
            StartCoroutine("FadeIn", Alert);
            StartCoroutine("FadeOut", Hidden);
        }

        if (newState == StealthStates.Hidden && oldState == StealthStates.Main)
        {
            StartCoroutine("FadeOut", MainLoop);
            StartCoroutine("FadeIn", Hidden);
        }
        if (newState == StealthStates.Hidden && oldState == StealthStates.Alerted)
        {
            StartCoroutine("FadeOut", MainLoop);
            StartCoroutine("FadeOut", Alert);
            StartCoroutine("FadeIn", Hidden);
        }
        if (newState == StealthStates.Win)
        {
        }
    }
    // The newest fade of each source; an older one ends at its next step.
    Dictionary<AudioSource, object> newestFade = new Dictionary<AudioSource, object>();
    IEnumerator FadeIn(AudioSource source)
    {
        // A new object is stored as this fade's token and compared by reference, so a later fade
        // on the same source replaces it and this loop exits on its next check.
        object fade = newestFade[source] = new object();
        // At the default speed of 0.05 per frame, a volume of 0 reaches 1 after about 20 frames.
        while (source.volume < 1 && newestFade[source] == fade)
        {
            source.volume += FadeInSpeed;
            yield return null;
        }
    }
    IEnumerator FadeOut(AudioSource source)
    {
        object fade = newestFade[source] = new object();
        while (source.volume > 0 && newestFade[source] == fade)
        {
            source.volume -= FadeOutSpeed;
            yield return null;
        }
    }
    void Update()
    {
        // Deactivating the intro object makes this check fail from then on, so the switch to Main
        // happens only once.
        if (Intro.isPlaying == false && Intro.gameObject.activeSelf == true)
        {
            Intro.gameObject.SetActive(false);
            SetState(StealthStates.Main);
        }

        if (Input.GetKeyDown(KeyCode.J))
            SetState(StealthStates.Main);

        if (Input.GetKeyDown(KeyCode.K))
            SetState(StealthStates.Alerted);
        if (Input.GetKeyDown(KeyCode.L))
            SetState(StealthStates.Hidden);
    }
}
