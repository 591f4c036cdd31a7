/*
 * After a positive ToggleDelay the object flips its own active state once. With a zero or negative
 * delay Start does nothing, and ShowObject and HideObject set the state directly.
 */
using System.Collections;
using UnityEngine;

public class GenericToggleObjectBehavior : MonoBehaviour
{
    public float ToggleDelay;
	// Use this for initialization
	private IEnumerator Start () {
	    if (ToggleDelay > 0)
	    {
	        yield return new WaitForSeconds(ToggleDelay);
            gameObject.SetActive(!gameObject.activeSelf);
        }
	}

    public void ShowObject()
    {
        gameObject.SetActive(true);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

}
