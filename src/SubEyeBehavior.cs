/*
 * Plays the "Blink" state on a child Animator whenever EyeBehavior's blink timer calls Blink.
 */
using UnityEngine;

public class SubEyeBehavior : MonoBehaviour
{
    private Animator anim;
    
	void Awake ()
	{
		anim = GetComponentInChildren<Animator>();	
	}
	
	public void Blink()
	{
		anim.Play("Blink");
	}

	private void Start() {

	}

	private void Update() {
		
	}

}
