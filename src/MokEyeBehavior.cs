using UnityEngine;

[RequireComponent(typeof(EyeBehavior))]
public class MokEyeBehavior : MonoBehaviour {

    FlightSceneManager lm;
    EyeBehavior Eye;

	// Use this for initialization
    void Awake() {
        Eye = GetComponent<EyeBehavior>();
    }

    void Start() {
        lm = FlightSceneManager.Instance;
        // The look target is refreshed once per second rather than every frame.
        InvokeRepeating("UpdateLookTarget", 0.0f, 1.0f);
    }
	
	// Update is called once per frame
    void Update() {
	      
	}

    void UpdateLookTarget() {

        // Stops here when no FlightSceneManager instance existed at Start.
        if (lm == null) { return; }

        DudeBehavior target = lm.GetClosestDude(gameObject);

        if (target == null)
        {
            Eye.LookTarget = null;
            return;
        }


        Eye.LookTarget = target.gameObject;
    }
}
