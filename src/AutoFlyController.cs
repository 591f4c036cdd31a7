/*
 * Runs a fly-to-world transition: Fly plays the sound, stores the pending scene load and triggers
 * ZoomOut. After FlyOutComplete, Update moves the object to the target and triggers ZoomIn.
 * FlyInComplete then shows the loading panel and lets the stored load activate.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AutoFlyController : MonoBehaviour {

	private Animator anim;
	private Animation flyOutAnim;

	private Vector3 target;

	private bool flyingToNewWorld;

	private AudioSource audio;

	private AsyncOperation levelLoadOperation;

	public GameObject LoadingPanel;
	public float FlySpeed = 1f;

	void Awake () {
		anim = GetComponent<Animator>();

		audio = GetComponent<AudioSource>();
	}


	void Start () {
	
	}
	

	void Update () {
		if (flyingToNewWorld) {
			transform.position = Vector3.MoveTowards(transform.position, target, FlySpeed * Time.deltaTime);

			// Clearing the flag makes ZoomIn fire only once per flight.
			if (transform.position == target){
				flyingToNewWorld = false;
				anim.SetTrigger("ZoomIn");
			}
		}

	}

	public void FlyOutComplete() {
		flyingToNewWorld = true;
	}

	public void FlyInComplete() {
		OnWorldReached();
	}

	public void Fly(Vector3 to, AsyncOperation operation) {

		audio.Play();
		levelLoadOperation = operation;
		target = to;
		anim.SetTrigger("ZoomOut");

	}

	public void OnWorldReached(){

		LoadingPanel.SetActive(true);
		// Fly must have run first, or levelLoadOperation is still null.
		levelLoadOperation.allowSceneActivation = true;
	}
}
