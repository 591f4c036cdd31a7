/*
 * Tracks ship health from collisions. Every collision after the first costs relative speed times a
 * glass or bottom modifier, chosen by whether the contact is above the ship's center, while a
 * KillWall hit costs a flat 100. Each hit also emits particles, reports a bump to the score,
 * updates cracks and smoke, and plays a sound. At zero health, OnShipDestroyed replaces the ship
 * with a crashing prefab that launches the passengers, deactivates this object, and schedules the
 * share text and the repair scene.
 */
using UnityEngine;


[RequireComponent(typeof(Collider2D))]
public class ShipDamageBehavior : MonoBehaviour {
    public bool UsingDamage;
    public float Health = 100;
    public CameraShake CameraShake;

    [Tooltip("if hit glass then Health -= Impact magnitude * this percentage")]
    public float HitGlassModifier = 2f;
    [Tooltip("if hit bottom then Health -= Impact magnitude * this percentage")]
    public float HitBottomModifier = 0.5f;

    public GameObject CrashingShipPrefab;

    public AudioSource HitSoundBottom;
    public AudioSource HitSoundGlass;
    public ParticleSystem HitParticles1;
    public ParticleSystem HitParticles2;
    public ParticleSystem DamageSmoke;

    [Tooltip("What percentage of health left should cause the ship to smoke?")]
    public float StartSmokePercent;

    CrackSpriteDisplayBehavior cracks;

    float MaxHealth;
    public bool destroyed;
    bool _smokeActive;

    public float HealthPercent {
        get
        {
            // Zero or less health gives 0; for example, 25 of 100 gives 0.25.
            return Health > 0 ? Health / MaxHealth : 0;
        }
    }

    void Awake()
    {
        cracks = GetComponentInChildren<CrackSpriteDisplayBehavior>();
        // The inspector Health value becomes the maximum until SetStartHealth replaces both.
        MaxHealth = Health;
    }

    public void SetStartHealth(float health)
    {
        MaxHealth = Health = health;
    }

    public void OnShipDestroyed()
    {
        destroyed = true;

        // get passengers
        PassengersBehavior passengers = GetComponentInChildren<PassengersBehavior>();

        // spawn crashed out version of ship
        GameObject crashedShip = Instantiate(CrashingShipPrefab, transform.position, transform.rotation);
        CrashingShipBehavior crashingShip = crashedShip.GetComponent<CrashingShipBehavior>();
        // The list is passed by reference, so Explode also adds the Mok object to this ship's own
        // passenger list.
        crashingShip.Explode(passengers.Passengers);

        gameObject.SetActive(false);

        Invoke("TakeScreenshot", 0.5f);
        Invoke("GotoRepairScreen", 2f);
    }

    void TakeScreenshot() {
        ScoreManager score = FlightSceneManager.Instance.Score;
        string level = DranoLia.Utilities.TranslateLevelIndex(score.LevelIndex);

        int dudes = FlightSceneManager.Instance.DudePickupCount;
        string pickupText = string.Empty;
        if (dudes > 0) {
            // 0 dudes gives empty text, 1 gives " and 1 dude", and 3 gives " and 3 dudes".
            pickupText = dudes > 1 ? " and " + dudes + " dudes" : " and 1 dude";
        }

        string shareText = string.Format(GameConstants.ShareTextCrash, pickupText, score.Duration, level, GameConstants.MokGameUrl);
    }

    void GotoRepairScreen()
    {
        Singleton<GameManager>.Instance.LevelManager.LoadScene(SceneEnum.WaitForRepair);
    }

    bool _firstCollision = true;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (destroyed) { return; }

        // The first collision in this component's life causes no damage or effects.
        if(_firstCollision) {
            _firstCollision = false;
            return;
        }

        var yCollide = coll.contacts[0].point.y;
        // A contact above the ship's center counts as hitting the glass.
        var hitGlass = yCollide > gameObject.transform.position.y;

        HitParticles1.gameObject.SetActive(true);
        HitParticles1.Emit(10);
        
        FlightSceneManager.Instance.Score.OnBump(0);

        float healthLoss = coll.relativeVelocity.magnitude;

        // With the default modifiers, a relative speed of 10 costs 20 on the glass and 5 on the
        // bottom.
        healthLoss *= hitGlass ? HitGlassModifier : HitBottomModifier;

        if (coll.collider.CompareTag("KillWall")) {
            // A KillWall hit takes a flat 100, which destroys a ship at the default 100 health.
            healthLoss = 100;
        }
        Health -= healthLoss;

        // Destruction comes when Health reaches 0.
        if (Health <= 0)
        {
            // The rest of the method still runs for the fatal hit, so smoke, cracks and sound
            // update even though the ship is already deactivated.
            OnShipDestroyed();
        }
        // With StartSmokePercent 0.3, smoke turns on once health is at 30% or less.
        if(!_smokeActive && HealthPercent <= StartSmokePercent) {
            DamageSmoke.gameObject.SetActive(true);
        }

        // Negative health selects the first crack sprite.
        cracks.SetCrackByHealth(Health, MaxHealth);
        if (hitGlass) {
            HitSoundGlass.Play();
        }
        else {
            HitSoundBottom.Play();
        }
    }
}
