using UnityEngine;

/// <summary>
/// Triggers a fade in / fade out when the ship traveled over an area
/// </summary>
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(FadeInOutOpacity))]
public class TutorialTextBehavior : MonoBehaviour
{
	private bool visible;
	private FadeInOutOpacity Fader;

	void Awake()
	{
		Fader = GetComponent<FadeInOutOpacity>();
	}

	void Start()
	{
		Fader.Reset();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only objects tagged "Ship" toggle the hint.
		if(other.CompareTag("Ship") == false)
			return;

		// The flag keeps repeated enters from restarting a fade that is already running.
		if(visible == false)
		{
			visible = true;
			Fader.FadeIn();
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.CompareTag("Ship") == false)
			return;

		if(visible)
		{
			visible = false;
			Fader.FadeOut();
		}
	}
}
