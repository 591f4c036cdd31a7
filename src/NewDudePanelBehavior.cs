using UnityEngine;
using UnityEngine.UI;

public class NewDudePanelBehavior : MonoBehaviour {
    public Image DudeImg;
    public GameObject Panel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// The dude needs a SpriteRenderer in its children; its sprite is copied into the panel image
    /// before the panel is shown.
    /// </summary>
    public void Show(GameObject dude) {

        DudeImg.sprite = dude.GetComponentInChildren<SpriteRenderer>().sprite;
        Panel.SetActive(true);
    }

    public void Hide() {
        
        Panel.SetActive(false);
    }
}
