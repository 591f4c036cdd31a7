/*
 * Flies a 2D lander from keyboard input in FixedUpdate. A Horizontal axis value past ±0.2 pushes
 * up at the opposite side thruster to tilt the body, and the Up arrow pushes up at the main
 * thruster. After the forces are applied, rotation is clamped to ±MaxRotationDegree.
 */
using UnityEngine;

public class LanderBehavior : MonoBehaviour {

    public float thrustForce = 2.0f;
    public float sideThrustForce = 2.0f;
    public GameObject leftThruster, rightThruster, mainThruster;
    public float MaxRotationDegree = 20f;

    private Rigidbody2D rb;
    private float lastSideForceTime;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
    }
    void FixedUpdate() {
        float sideDirection = Input.GetAxis("Horizontal");
        float rideDirection = Input.GetKey(KeyCode.UpArrow) ? 1 : 0;

        Vector2 posLeft = new Vector2(leftThruster.transform.position.x, leftThruster.transform.position.y);
        Vector2 posRight = new Vector2(rightThruster.transform.position.x, rightThruster.transform.position.y);
        Vector2 posMain = new Vector2(mainThruster.transform.position.x, mainThruster.transform.position.y);

        // A negative (left) axis value fires the right thruster and a positive one fires the left,
        // each scaled by the axis size.
        if (sideDirection < -0.2) {
            rb.AddForceAtPosition(transform.up * Mathf.Abs(sideDirection) * sideThrustForce, posRight);
            lastSideForceTime = Time.time;
        }

        else if (sideDirection > 0.2) {
            rb.AddForceAtPosition(transform.up * Mathf.Abs(sideDirection) * sideThrustForce, posLeft);
            lastSideForceTime = Time.time;
        }

        if (rideDirection > 0) {
            rb.AddForceAtPosition(transform.up * thrustForce, posMain);
        }

        float maxRotation = MaxRotationDegree * -1f;
        // Rotation is written directly. At a limit, spin is zeroed so the body doesn't keep
        // pushing against the clamp; for example, with a limit of 20, a rotation of 23 becomes 20
        // and the spin stops.
        rb.rotation = Mathf.Clamp(rb.rotation, maxRotation, MaxRotationDegree);
        bool isMaxedOut = rb.rotation == maxRotation || rb.rotation == MaxRotationDegree;
        if (isMaxedOut) {
            rb.angularVelocity = 0f;
        }

    }

    public bool IsLanded {
        get
        {
            // This is an exact zero-velocity test, so any residual drift reads as not landed.
            return rb.velocity == Vector2.zero;
        }
    }
}
