using UnityEngine;

/// <summary>
/// Responsible for the zoomin and zoomout effects on the level selection.
/// </summary>
public class ZoomCameraBehavior : MonoBehaviour, IAnimateable
{
	/// <summary>
	/// Orthographic size the camera zooms to
	/// </summary>
	public float ZoomToSize = 1f;

	/// <summary>
	/// Speed of the animation
	/// </summary>
	public float Speed = 10f;

	public Vector3 TargetPosition;

	private Camera cam;

	private bool animating;

	void Start()
	{
		// Needs a Camera on the same object; no RequireComponent enforces it.
		cam = GetComponent<Camera>();
	}

	void Update()
	{
		if(animating == false)
			return;

		// zoom towards the target size
		cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, ZoomToSize, Time.deltaTime * Speed);
		// Position moves at the same rate; the animation runs until both arrive.
		transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Time.deltaTime * Speed);

		// stop when target size and position are reached
		if(cam.orthographicSize == ZoomToSize && transform.position == TargetPosition)
		{
			// MoveTowards lands exactly on the target, so the equality check above does end the
			// animation.
			animating = false;
		}
	}

	public void StartAnimation()
	{
		// Can be called again; nothing resets size or position.
		animating = true;
	}
}
