/*
 * Each frame, moves the camera's field of view toward TargetFieldOfView by up to Speed per second.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AutoScaleFieldOfView : MonoBehaviour {

	private Camera _cam;
	public float TargetFieldOfView = 30.0f;

	public float Speed = 1f;

	void Start () {
		_cam = GetComponent<Camera>();
	}
	void Update () {
		_cam.fieldOfView = Mathf.MoveTowards(_cam.fieldOfView, TargetFieldOfView, Time.deltaTime * Speed);
	}
}
