/*
 * Once a second, starting at Start, asks the flight scene manager for the dude closest to this
 * object and makes it the attached EyeBehavior's look target, clearing the target when there is
 * none.
 */
using UnityEngine;

[RequireComponent(typeof(EyeBehavior))]
public class MokEyeBehavior : MonoBehaviour {

    FlightSceneManager fs;
    EyeBehavior Eye;

	// Use this for initialization
    void Awake() {
        Eye = GetComponent<EyeBehavior>();
    }

    void Start() {
        fs = FlightSceneManager.Instance;
        InvokeRepeating("UpdateLookTarget", 0.0f, 1.0f);
    }
	
	// Update is called once per frame
    void Update() {
	      
	}

    void UpdateLookTarget() {

        // Instance is read only once in Start, so if it was null then, every later call returns
        // here.
        if (fs == null) { return; }

        DudeBehavior target = fs.GetClosestDude(gameObject);

        if (target == null)
        {
            Eye.LookTarget = null;
            return;
        }


        Eye.LookTarget = target.gameObject;
    }
}
