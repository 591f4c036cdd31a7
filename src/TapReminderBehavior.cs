/*
 * Blinks a hidden reminder image if no key has been pressed within reminderDelay seconds of Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class TapReminderBehavior : MonoBehaviour
{
    private Image Img;

    private float startTime;
    public float reminderDelay = 2.0f;
    public float blinkTime = 0.4f; 

    private bool tappedAlready;

    private void Awake()
    {
        Img = GetComponent<Image>();
    }

    void Start ()
    {
        Img.enabled = false;
        this.startTime = Time.time;
	}
	
	void Update () {

        // Any key held in a frame before the delay elapses cancels the reminder for good.
        if (Input.anyKey)
        {
            this.tappedAlready = true;
        }

	    // tappedAlready is set here too, so the blink starts at most once.
	    if (!this.tappedAlready && this.startTime + this.reminderDelay < Time.time)
	    {
	        this.tappedAlready = true;
            this.StartCoroutine("Blink");
        }
	}

    /// <summary>
    /// Runs three on-off cycles of blinkTime each, about 2.4 seconds at the default 0.4, and ends
    /// with the image hidden.
    /// </summary>
    System.Collections.IEnumerator Blink()
    {
        Img.enabled = true;

        yield return new WaitForSeconds(blinkTime);

        Img.enabled = false;

        yield return new WaitForSeconds(blinkTime);

        Img.enabled = true;

        yield return new WaitForSeconds(blinkTime);

        Img.enabled = false;

        yield return new WaitForSeconds(blinkTime);

        Img.enabled = true;

        yield return new WaitForSeconds(blinkTime);

        Img.enabled = false;
    }
}
