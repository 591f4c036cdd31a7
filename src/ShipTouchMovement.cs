/*
 * Moves the ship with explosion forces placed below it where the player presses, and keeps pushing
 * while the press is held. OnTouchStart is used by mouse input here and also called by
 * ShipArrowMovement. It counts the tap, places the explosion point, spends fuel for an initial
 * blast, applies torque and sets touching. Each later frame, ProcessTouch spends fuel again and
 * reapplies a smaller, frame-time-scaled blast at the stored point until OnTouchEnd clears
 * touching. Child thrusters are told each blast position.
 */
using Assets.Extensions;
using UnityEngine;

public class ShipTouchMovement : MonoBehaviour
{
    public Rigidbody2D ship;
    private ShipFuelBehavior shipFuelBehavior;

    private Camera cam;

    public bool touching;

    public float FuelUsage = 0.01f;

    public float ExplosionForce = 10f;
    public float ExplosionRadius = 10f;

    private Vector2 touchpos;

    [Tooltip("Each tap will cause an explosion x units below the ship to control it")]
    public float DistanceBelowShip = 5f;

    private IThruster[] _thrusters;
    private bool _invertControls = false;

    void Start()
    {
        this.shipFuelBehavior = this.ship.gameObject.GetComponent<ShipFuelBehavior>();
       
        this.cam = Camera.main;
        this._thrusters = ship.GetComponentsInChildren<IThruster>();

        // Read once at Start, so a change to the saved setting only takes effect when this
        // component starts again.
        this._invertControls = Singleton<GameManager>.Instance.SaveGame.ControlsInverted;
    }

    void Update()
    {
        if (this.touching)
        {
            this.ProcessTouch();
        }

        if (Input.GetMouseButtonUp(0))
        {
            this.OnTouchEnd();
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 tapPos = Input.mousePosition;
            tapPos.z = 10.0f;
            tapPos = cam.ScreenToWorldPoint(tapPos);
            // The tap's height is discarded; the explosion always sits DistanceBelowShip under the
            // ship.
            tapPos.y = ship.position.y - this.DistanceBelowShip;
            this.OnTouchStart(tapPos);
        }
    }

    public void OnTouchStart(Vector3 pos)
    {
        FlightSceneManager.Instance.Score.OnTap();
        // sideDistance is the horizontal gap to the ship, negative when the tap is to its right.
        Vector3 alignedWithShip = new Vector3(this.ship.transform.position.x, pos.y, pos.z);
        float sideDistance = Vector3.Distance(pos, alignedWithShip);

        if (pos.x > this.ship.transform.position.x)
        {
            sideDistance *= -1;
        }

        if (!_invertControls)
        {
            // Without inversion the point is mirrored across the ship: a tap 3 units left becomes
            // 3 units right, so the blast pushes the ship toward the tapped side.
            pos.x += sideDistance * 2;
        }

        bool isFuelUsed = this.shipFuelBehavior.UseFuel(this.ExplosionForce * this.FuelUsage);

        if (isFuelUsed)
        {
            ship.AddExplosionForce(this.ExplosionForce, pos, this.ExplosionRadius);
            this.UpdateThrusterInput(pos);
        }

        touchpos = pos;

        if (_invertControls)
        {
            sideDistance *= -1;
        }
        ship.AddTorque(sideDistance);
        this.touching = true;
    }

    public void OnTouchEnd()
    {
        this.touching = false;
    }

    private void ProcessTouch()
    {
        bool isFuelUsed = this.shipFuelBehavior.UseFuel(this.ExplosionForce * this.FuelUsage);
        if (!isFuelUsed)
        {
            return;
        }

        ship.AddExplosionForce(this.ExplosionForce * Time.deltaTime * 1.5f, this.touchpos, this.ExplosionRadius);
        this.UpdateThrusterInput(this.touchpos);
    }

    private void UpdateThrusterInput(Vector2 pos)
    {
        foreach (var thruster in this._thrusters)
        {
            thruster.SetThrusterByTapInput(pos);
        }
    }
}
