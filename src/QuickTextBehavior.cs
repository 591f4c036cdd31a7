/*
 * Moves the child mesh onto the HUD sorting layer and destroys the whole object when
 * OnAnimationEnd is called.
 */
using UnityEngine;

public class QuickTextBehavior : MonoBehaviour {
	// Use this for initialization
	void Start () {
        GetComponentInChildren<MeshRenderer>().sortingLayerName = "HUD";
	}
	
    void OnAnimationEnd() {
        Destroy(this.gameObject);
    }
}
