/*
 * Pauses the game by setting Time.timeScale to 0 and showing an overlay, optionally disabling the
 * AudioListener. Resume restores the timescale captured in Start and hides the overlay. Start
 * wires both buttons, but stops early and leaves them unwired when any of the three required
 * references is missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    public Button PauseButton;
    public GameObject PauseOverlay;
    public Button ResumeButton;
    public Boolean MuteSoundOnPause;
    public AudioListener AudioListener;
    private float originalTimeScale;

    void Start()
    {
        if (PauseButton == null || PauseOverlay == null || ResumeButton == null)
        {
            Debug.LogWarningFormat("{0} is not configured correctly, please assign all variables.", GetType());
            return;
        }
        // Captured only once, so Resume returns to the scale at Start, not to the scale just
        // before Pause.
        originalTimeScale = Time.timeScale;
        PauseOverlay.SetActive(false);
        PauseButton.onClick.AddListener(() => { Pause(); });
        ResumeButton.onClick.AddListener(() => { Resume(); });
    }

    void NotifyGameObjectsOfEvent(String eventName)
    {
        // FindObjectsOfType returns only active objects, and DontRequireReceiver skips objects
        // that lack a matching method.
        UnityEngine.Object[] allObjects = FindObjectsOfType(typeof(GameObject));
        foreach (GameObject go in allObjects)
        {
            go.SendMessage(eventName, SendMessageOptions.DontRequireReceiver);
        }
    }



    public void Pause()
    {
        // Start does not check AudioListener, so it must be assigned whenever MuteSoundOnPause is
        // on.
        if (MuteSoundOnPause)
        {
            AudioListener.enabled = false;
        }
        // A zero timescale also halts scaled-time Invoke calls and Time.deltaTime movement in
        // other components.
        Time.timeScale = 0.0f;
        PauseOverlay.SetActive(true);
    }

    public void Resume()
    {
        Time.timeScale = originalTimeScale;
        PauseOverlay.SetActive(false);

        if (MuteSoundOnPause)
        {
            AudioListener.enabled = true;
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
    }
}
