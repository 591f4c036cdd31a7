/*
 * Steps through a sequence of fading images, one per key press, and loads level 1 after the last
 * one. Start activates and resets every image and fades in the first. Update advances
 * CurrentImage, and ShowImage fades the previous image out and the new one in.
 */
using UnityEngine;

public class ImageChangeBehavior : MonoBehaviour
{
    public GameObject[] Images;
    private int CurrentImage;


    // Use this for initialization
    void Start () {
	    foreach (var image in Images)
	    {
	        image.GetComponent<FadeInOutOpacity>().Reset();
            image.SetActive(true);
	    }
        ShowImage(CurrentImage);
    }

    private void ShowImage(int index)
    {
        if (index > 0)
        {
            Images[index - 1].GetComponent<FadeInOutOpacity>().FadeOut();
        }
        if (index < Images.Length)
        {
            Images[index].GetComponent<FadeInOutOpacity>().FadeIn();
        }

        // An index equal to Length means the sequence is past its last image. With 3 images the
        // third press gives index 3, which fades out image 2 and loads level 1 two seconds later.
        if (index == Images.Length)
        {
            Invoke("OnLastImageFaded", 2.0f);
        }
    }

    private void OnLastImageFaded()
    {
        Singleton<GameManager>.Instance.LevelManager.LoadLevel(1);
    }

    void Update () {
	    // The Length bound ignores presses after the end, so the level load is scheduled only
	    // once.
	    if (Input.anyKeyDown && CurrentImage < Images.Length)
	    {
	        CurrentImage++;
	        ShowImage(CurrentImage);
	    }
	}

}
