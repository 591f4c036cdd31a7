using UnityEngine;
using UnityEngine.UI;

public class MeterBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public float movementRange;
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Does nothing; movementRange is never used.
    /// </summary>
    public void SetMeter(float value)
    {
    }
}
