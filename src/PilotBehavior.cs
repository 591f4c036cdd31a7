using UnityEngine;

public class PilotBehavior : MonoBehaviour {

    Rigidbody2D rb;

    void Awake() {
        rb = GetComponentInParent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {
	    SetPilotMovement();
	}

    /// <summary>
    /// Offsets the pilot against the ship's motion; y and x each map -1 to 1 speed onto 0 to 1,
    /// and Lerp clamps, so both saturate at ±1 speed.
    /// </summary>
    void SetPilotMovement() {
        Vector3 pos = transform.localPosition;

        // set y position
        pos.y = Mathf.Lerp(0.015f, -0.015f, (rb.velocity.y+1)/2);
        pos.x = Mathf.Lerp(0.028f, -0.028f, (rb.velocity.x+1)/2);

        transform.localPosition = pos;
    }
}
