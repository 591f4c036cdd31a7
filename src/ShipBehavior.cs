/*
 * Drives the ship's ground dust and landing event in Update, and its tilt limits and auto-leveling
 * in FixedUpdate. While the ship moves, a short downward raycast against wallLayer places the dust
 * under it and sets emission by height. Once velocity is exactly zero, OnLanded fires once per
 * touchdown and the dust stops. Spin is halted past ±MaxRotationDegree, and after autoCorrectDelay
 * seconds without spin, torque pushes the ship back inside a band 2 degrees short of the limit.
 */
using UnityEngine;

public class ShipBehavior : MonoBehaviour {

    public delegate void Landed();

    public event Landed OnLanded;

    public ParticleSystem dust;
    public LayerMask wallLayer;

    public float thrustForce = 2.0f;
    public float sideThrustForce = 2.0f;
    public float MaxRotationDegree = 20f;
    public float secondsPerTouch = 1f;
    public float RotationForce = 100f;
    public float AutoCorrectRotationSpeed = 2f;

    private Rigidbody2D rb;
    private FlightSceneManager fs;
    private float lastSideForceTime;
    private ShipFuelBehavior fuelBehavior;
    private bool _previousFrameWasLanded;
    private float lastTouch;
    private bool autoCorrectingRotation;
    private float autoCorrectTime;
    private float autoCorrectDelay = 0.25f;

    public bool IsLanded {
        get
        {
            return rb.velocity == Vector2.zero;
        }
    }

    void Awake() {
        rb = GetComponent<Rigidbody2D>();
        // Unparenting lets Update place the dust in world space under the ship without it moving
        // or turning with the ship.
        dust.transform.SetParent(null);
        fuelBehavior = GetComponent<ShipFuelBehavior>();
    }

    void Start() {
        fs = FlightSceneManager.Instance;
    }

    void Update() {
        if (!IsLanded) {
            // The ray is 1 unit long, so dust only shows within 1 unit above a wall-layer surface.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up, 1f, wallLayer);
            if (hit.collider != null) {
                float distance = Mathf.Abs(hit.point.y - transform.position.y);
                Vector2 dustPosition = hit.point + Vector2.down * 0.15f;
                dust.transform.position = dustPosition;

                if (distance > 0.5f) {
                    // Lerp clamps t to 0..1, so emission peaks at 35 at 0.5 units and falls to 0
                    // both at contact and at 1 unit. For example, distances of 0.25 and 0.75 both
                    // give 17.5.
                    dust.emissionRate = Mathf.Lerp(70f, 0f, distance);
                }
                else {
                    dust.emissionRate = Mathf.Lerp(0f, 70f, distance);
                }

                if (!dust.isPlaying) {
                    dust.Play();
                }
            }
            else {
                dust.Stop();
            }
            _previousFrameWasLanded = false;
        }
        else {
            // The flag makes OnLanded fire only on the first landed frame. Any moving frame clears
            // it, so the next touchdown fires again.
            if (!_previousFrameWasLanded) {
                _previousFrameWasLanded = true;
                if (OnLanded != null) {
                    OnLanded();
                }
            }
            if (dust.isPlaying) {
                dust.Stop();
            }
        }
    }

    void FixedUpdate() {
        AddRigidbodyForce();
    }

    void AddRigidbodyForce() {
        float maxRotation = MaxRotationDegree * -1f;
        // Spin is stopped only strictly past the limit, and rotation isn't clamped here, so the
        // tilt can stay beyond the limit until correction acts.
        bool isMaxedOut = rb.rotation < maxRotation || rb.rotation > MaxRotationDegree;
        if (isMaxedOut) {
            rb.angularVelocity = 0f;
        }

        if (autoCorrectingRotation && rb.rotation < 1f && rb.rotation > -1f) {
            rb.rotation = 0f;
            rb.angularVelocity = 0f;
            autoCorrectingRotation = false;
        }

        // Any spin restarts the delay, so correction torque is applied only after autoCorrectDelay
        // seconds of exactly zero angular velocity.
        if (rb.angularVelocity != 0f) {
            autoCorrectTime = Time.time;
        }

        if (rb.angularVelocity == 0f && autoCorrectTime + autoCorrectDelay < Time.time) {
            // With MaxRotationDegree 20 the band is -18..18, so a ship resting at 19 degrees gets
            // negative torque.
            float lowerLimit = maxRotation + 2f;
            float upperLimit = MaxRotationDegree - 2f;

            if (rb.rotation < lowerLimit) {
                // In FixedUpdate, deltaTime is the fixed step, so each correcting step applies
                // only a small push, and once spin starts no more push is added until it stops
                // again.
                rb.AddTorque(AutoCorrectRotationSpeed * Time.deltaTime);
                autoCorrectingRotation = true;
            }
            if (rb.rotation > upperLimit) {
                rb.AddTorque(AutoCorrectRotationSpeed * -1f * Time.deltaTime);
                autoCorrectingRotation = true;
            }
        }
    }
}
