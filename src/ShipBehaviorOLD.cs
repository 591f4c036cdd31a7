using UnityEngine;
using System.Collections;

/// <summary>
/// Older ship controller: thrust drains fuel, impacts cost health equal to the impact speed, and a
/// platform refills both.
/// </summary>
public class ShipBehaviorOLD : MonoBehaviour {

    /// <summary>
    /// The thruster partices
    /// </summary>
    public ParticleSystem ThrusterParticles;

    /// <summary>
    /// The fuel bar
    /// </summary>
    [Tooltip("The fuel bar")]
    public MeterBehavior FuelMeter;

    /// <summary>
    /// The health bar
    /// </summary>
    [Tooltip("The health bar")]
    public MeterBehavior HealthMeter;

    /// <summary>
    /// The sprite renderer
    /// </summary>
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// The original color
    /// </summary>
    private Color originalColor;

    /// <summary>
    /// The original scale life bar
    /// </summary>
    private float originalScaleLifeBar, originalScaleFuelBar;

    /// <summary>
    /// The rigidbody
    /// </summary>
    private Rigidbody2D rb;

    /// <summary>
    /// If we automatically should correct the ship
    /// </summary>
    private bool autoCorrectingRotation;

    /// <summary>
    /// The last auto correct rotation
    /// </summary>
    private float lastAutoCorrectRotation;

    /// <summary>
    /// The thrust input
    /// </summary>
    private Vector2 thrust;

    /// <summary>
    /// For how many seconds the rotation should be autocorrected after the last thrust input
    /// </summary>
    [Tooltip("For how many seconds the rotation should be autocorrected after the last thrust input")]
    public float AutoCorrectRotationFor = 1.0f;

    /// <summary>
    /// The speed
    /// </summary>
    public float Speed = 1.0f;

    /// <summary>
    /// The damge per contact
    /// </summary>
    public float DamagePerContact = 0.01f;

    /// <summary>
    /// The health
    /// </summary>
    public float Health = 1f;

    /// <summary>
    /// The fuel
    /// </summary>
    public float Fuel = 1f;

    /// <summary>
    /// The explosion
    /// </summary>
    public GameObject explosion;

    /// <summary>
    /// The hit flare
    /// </summary>
    public GameObject hitFlare;

    /// <summary>
    /// The life bar
    /// </summary>
    public GameObject lifeBar, fuelBar;

    /// <summary>
    /// The hit color
    /// </summary>
    public Color HitColor = Color.red;

    /// <summary>
    /// Awakes this instance.
    /// </summary>
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalColor = spriteRenderer.color;

        // Stores the bar heights at full value so Update can scale them down in proportion to
        // Health and Fuel.
        originalScaleLifeBar = lifeBar.transform.localScale.y;
        originalScaleFuelBar = fuelBar.transform.localScale.y;
    }

    /// <summary>
    /// Update is called every frame.
    /// </summary>
    private void Update()
    {
        var thrust = this.thrust * Speed * Time.deltaTime;
        // Sideways thrust is divided by 5, so horizontal input pushes much more weakly than
        // vertical.
        thrust.x = thrust.x / 5;

        rb.AddRelativeForce(thrust);

        Vector3 life = lifeBar.transform.localScale;
        // Health 0.5 with an original height of 2 gives a bar height of 1; Lerp clamps the value
        // to between 0 and 1.
        life.y = Mathf.Lerp(0f, originalScaleLifeBar, Health);
        lifeBar.transform.localScale = life;

        Vector3 fuel = fuelBar.transform.localScale;
        fuel.y = Mathf.Lerp(0f, originalScaleFuelBar, Fuel);
        fuelBar.transform.localScale = fuel;


        ThrusterParticles.emissionRate = this.thrust.y * 100;

        if (autoCorrectingRotation)
        {
            // Rotation is set from the frame-scaled sideways thrust, so with no sideways input the
            // ship snaps upright.
            rb.MoveRotation(thrust.x * -45);
        }
    }

    /// <summary>
    /// Sets the thrust.
    /// </summary>
    /// <param name="t">The t.</param>
    public void SetThrust(Vector2 t)
    {
        // Sideways thrust either way, or upward thrust, turns auto-correction on.
        bool movedInput = t.x != 0 || t.y > 0;
        if(movedInput) {
            autoCorrectingRotation = true;
            lastAutoCorrectRotation = Time.time;
        }

        thrust = t;

        // Fuel drops by t.y / 500 on each call, so the drain depends on how often this is called,
        // not on elapsed time.
        DeductThrustFromFuel(t.y);
    }

    /// <summary>
    /// Deducts from fuel.
    /// </summary>
    public void DeductThrustFromFuel(float thrust)
    {
        this.Fuel -= thrust / 500f;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // A wreck that is already dead does not die again.
        if (Health <= 0)
        {
            return;
        }
        var velo = coll.relativeVelocity.magnitude;
        // Health starts at 1, so any impact faster than 1 unit per second kills the ship at once.
        Health -= velo;

        if (Health <= 0)
        {
            Die();
        }
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        // Any sustained contact stops auto-correction; resting on a Platform also refills fuel and
        // health every physics step.
        autoCorrectingRotation = false;
        if (coll.gameObject.CompareTag("Platform"))
        {
            Fuel = 1;
            Health = 1;
        }
    }

    /// <summary>
    /// Dies this instance.
    /// </summary>
    private void Die()
    {
        Vector3 myPos = transform.position;
        spriteRenderer.enabled = false;
        // The reload starts before this object's visuals are torn down; the coroutine waits 1.5 s
        // and then reloads the current scene.
        StartCoroutine(Reload());
        Destroy(hitFlare);
        Instantiate(explosion, myPos, Quaternion.identity);
    }

    /// <summary>
    /// Reloads this instance.
    /// </summary>
    /// <returns></returns>
    private IEnumerator Reload()
    {
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(Application.loadedLevel);
    }



    /// <summary>
    /// Called when the Collider2D stops touching another Collider2D.
    /// </summary>
    private void OnCollisionExit2D()
    {
        spriteRenderer.color = originalColor;
    }
}
