/*
 * Cross-fades an AudioSource between clips by ramping its volume. Fade stores the requested clip,
 * volume and loop flag. If something is playing, Update lowers the volume to FadeOutThreshold,
 * then FadeToNextClip swaps the clip and Update raises the volume to the stored target. The enable
 * and disable hooks keep the source's enabled flag in step with this component and restart the
 * fade-in on enable.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class FadingAudioSource : MonoBehaviour
{
    private AudioSource audioSource;
    private FadeState fadeState;
    private AudioClip nextClip;
    private bool nextClipLoop;
    private float nextClipVolume;

    public enum FadeState
    {
        None,
        FadingOut,
        FadingIn
    };

    public AudioClip Clip
    {
        get { return audioSource.clip; }
    }

    public bool IsPlaying
    {
        get { return audioSource.isPlaying; }
    }

    public bool Loop
    {
        get { return audioSource.loop; }
    }

    public float Volume
    {
        get { return audioSource.volume; }
    }

    public float FadeOutThreshold = 0.05f;
    /// <summary>
    /// Volume change per second, used in both directions: at 0.05, fading from 1.0 down to the 0.05
    /// threshold takes about 19 seconds.
    /// </summary>
    public float FadeSpeed = 0.05f;

    public void Fade(AudioClip clip, float volume, bool loop)
    {
        // A request for the clip already assigned is ignored, so the fade does not restart.
        if (clip == null || clip == audioSource.clip)
            return;

        nextClip = clip;
        nextClipVolume = volume;
        nextClipLoop = loop;

        if (audioSource.enabled)
        {
            if (IsPlaying)
                fadeState = FadeState.FadingOut;
            else
                FadeToNextClip();
        }
        else
        {
            FadeToNextClip();
        }
    }

    public void Play()
    {
        fadeState = FadeState.FadingIn;
        audioSource.Play();
    }

    public void Stop()
    {
        audioSource.Stop();
        fadeState = FadeState.None;
    }

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Starting silent lets the first fade-in ramp up from zero.
        audioSource.volume = 0;
    }

    private void FadeToNextClip()
    {
        // Volume is not reset here, so the fade-in starts from wherever the fade-out stopped, at
        // or just below the threshold.
        audioSource.clip = nextClip;
        audioSource.loop = nextClipLoop;

        fadeState = FadeState.FadingIn;

        if (audioSource.enabled)
            audioSource.Play();
    }

    private void OnDisable()
    {
        audioSource.enabled = false;
        // A clip that was fading out is switched now, so OnEnable plays the new one.
        if (fadeState == FadeState.FadingOut)
            FadeToNextClip();
        Stop();
    }

    private void OnEnable()
    {
        audioSource.enabled = true;
        Play();
    }

    private void Update()
    {
        if (!audioSource.enabled)
            return;


        switch (fadeState)
        {
            case FadeState.FadingOut:
                {
                    if (audioSource.volume > FadeOutThreshold)
                    {
                        audioSource.volume -= FadeSpeed * Time.deltaTime;
                    }
                    else
                    {
                        FadeToNextClip();
                    }

                    break;
                }
            case FadeState.FadingIn:
                {
                    if (audioSource.volume < nextClipVolume)
                    {
                        // This step can overshoot the target by up to one frame's step, and the
                        // next frame then ends the fade.
                        audioSource.volume += FadeSpeed * Time.deltaTime;
                    }
                    else
                    {
                        fadeState = FadeState.None;
                    }

                    break;
                }
        }
    }
}   
