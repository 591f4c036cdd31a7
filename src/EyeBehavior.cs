/*
 * Blinks this eye and its sub-eyes together on a randomized timer, and when a target is set, turns
 * smoothly toward it and copies its rotation and scale onto every sub-eye.
 */
using UnityEngine;

public class EyeBehavior : MonoBehaviour {

	public float LookSpeed = 1f;
	public float BlinkInterval = 3f;

	public GameObject LookTarget;
	public SubEyeBehavior[] SubEyes;

	private Animator anim;
	private float nextBlink;

	
	private void Awake()
	{
		anim = GetComponentInChildren<Animator>();
	}

	public void Blink()
	{
		anim.Play("Blink");
	}
	
	// Update is called once per frame
	void Update () {		
		var hasTarget = LookTarget != null;

		if(Time.time > nextBlink)
		{
			// The next blink falls one to two intervals ahead, e.g. 3 to 6 seconds with the
			// default.
			nextBlink = Random.Range( Time.time + BlinkInterval, Time.time + BlinkInterval * 2);

			foreach (var eye in SubEyes)
			{
				eye.Blink();
			}

			Blink();
		}

		if(hasTarget)
		{
			// Calculate where it's pointing
			Vector3 pos = LookTarget.transform.position - transform.position;
			// Subtracting 90 points the object's up axis at the target: a target straight to the
			// right gives atan2 0°, so -90°.
			float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg - 90;
			Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * LookSpeed);

			foreach(var eye in SubEyes)
			{
				eye.gameObject.transform.rotation = transform.rotation;

				eye.gameObject.transform.localScale = transform.localScale;
			}
		}
		else
		{
			transform.rotation = Quaternion.identity;
		}
	}
}
