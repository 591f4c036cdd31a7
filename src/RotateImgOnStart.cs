/*
 * Rotates the UI element by Rotation once, one second after it starts.
 */
using UnityEngine;
using System.Collections;

public class RotateImgOnStart : MonoBehaviour {
	
	public Vector3 Rotation;
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1);
		GetComponent<RectTransform>().Rotate(Rotation);
	}
}
