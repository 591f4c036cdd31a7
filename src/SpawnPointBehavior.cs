using UnityEngine;

public class SpawnPointBehavior : MonoBehaviour {

    /// <summary>
    /// Set in the Inspector; nothing in this class reads it.
    /// </summary>
    public bool IsShip = false;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
