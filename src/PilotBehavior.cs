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
    /// Offsets the pilot against the ship's motion; Lerp clamps, so y saturates at ±1 speed, and x
    /// saturates across -1 to 1 speed mapped onto 0 to 1.
    /// </summary>
    void SetPilotMovement() {
        Vector3 pos = transform.localPosition;

        // set y position
        pos.y = Mathf.Lerp(0.015f, -0.015f, rb.velocity.y);
        pos.x = Mathf.Lerp(0.028f, -0.028f, (rb.velocity.x+1)/2);

        transform.localPosition = pos;
    }
}
