/*
 * A tap raises the target volume to MaxVolume. While the game runs, the volume moves toward the
 * target at FadeSpeed per second, and after FadeOutDelayAfterTap seconds with no tap the target
 * drops to 0 so the sound fades out.
 */
using UnityEngine;

public class ThrusterSoundBehavior : MonoBehaviour, IThruster {
    public AudioSource ThrusterSound;
    Rigidbody2D rb;

    public float FadeOutDelayAfterTap = 1f;

    [Tooltip("Do not play sound for this duration after the last landing")]
    public float LastLandingSilenceThrusterDuration;

    private float _thrusterTotal;
    private float _lastTap;

    public float FadeSpeed = 1f;
    public float MaxVolume;

    float _targetVolume;

    void Awake()
    {
        // The AudioSource on this object replaces whatever was assigned in the inspector.
        ThrusterSound = GetComponent<AudioSource>();
        rb = GetComponentInParent<Rigidbody2D>();
    }

    void Update()
    {
        UpdateSound();
    }

    void UpdateSound()
    {
        // While the game isn't running, both the volume and the target stay frozen.
        if(!FlightSceneManager.Instance.IsGameRunning) {
            return;
        }

        if(ThrusterSound.volume != _targetVolume)
        {
            // For example, with FadeSpeed 1 the volume goes from 0 to 0.5 in half a second.
            ThrusterSound.volume = Mathf.MoveTowards(ThrusterSound.volume, _targetVolume, FadeSpeed*Time.deltaTime);
        }

        // no taps for some time, fade out
        if(_targetVolume == MaxVolume && _lastTap+FadeOutDelayAfterTap < Time.time) {
            _targetVolume = 0;
        }
    }

    public void SetThrusterByTapInput(Vector2 pos)
    {
        // The tap position is ignored, and every tap restarts the fade-out delay.
        _targetVolume = MaxVolume;
        _lastTap = Time.time;
    }
}
