/*
 * Loops an Image's fill from empty to full at Speed per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoFillAmount : MonoBehaviour {
	private Image _img;

	public float Speed = 1f;

	void Start () {
		_img = GetComponent<Image>();
	}
	
	void Update () {
		_img.fillAmount = Mathf.MoveTowards(_img.fillAmount, 1f, Speed * Time.deltaTime);

		// MoveTowards returns exactly 1 once it is within reach, so this exact check does fire.
		if (_img.fillAmount == 1f) {
			_img.fillAmount = 0f;
		}
	}
}
