/*
 * Turns a mouse press and release into a swipe that pushes the ship along the swipe direction.
 * Update records the press position through OnTouchStart. On release it passes that position with
 * the release position to ProcessSwipe, which counts a tap for the score, asks ShipFuelBehavior
 * for fuel and, if granted, applies a force scaled by both ExplosionForce and swipe length. The
 * last explosion source and radius are kept only for drawing gizmos.
 */
using Assets.Extensions;
using UnityEngine;

public class ShipSwipeMovement : MonoBehaviour
{
    public Rigidbody2D ship;
    private ShipFuelBehavior shipFuelBehavior;

    private Camera cam;

    public bool touching;

    private Vector3 startSwipe;

    public float FuelUsage = 0.01f;

    public float ExplosionForce = 10f;
    public float ExplosionRadius = 10f;

    private Vector2 touchpos;

    [Tooltip("Each tap will cause an explosion x units below the ship to control it")]
    public float DistanceBelowShip = 5f;

    private Vector3 _lastSwipeStart;
    private Vector3 _lastSwipeEnd;
    private Vector3 _lastExplosionSource;
    private float _lastExplosionRadius;

    void Start()
    {
        shipFuelBehavior = ship.gameObject.GetComponent<ShipFuelBehavior>();
        this.cam = Camera.main;
    }

    void Update()
    {
        if (this.touching)
        {
        }

        if (Input.GetMouseButtonUp(0))
        {
            Vector3 tapPosScreen = Input.mousePosition;
            // Depth 10 places the converted point 10 units in front of the camera for
            // ScreenToWorldPoint.
            tapPosScreen.z = 10.0f;
            Vector3 tapPos = cam.ScreenToWorldPoint(tapPosScreen);
            this.OnTouchEnd(tapPos);

        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 tapPosScreen = Input.mousePosition;
            tapPosScreen.z = 10.0f;
            Vector3 tapPos = cam.ScreenToWorldPoint(tapPosScreen);
            this.OnTouchStart(tapPos);
        }
    }

    public void OnTouchStart(Vector3 pos)
    {
        startSwipe = pos;
    }

    public void OnTouchEnd(Vector3 pos)
    {
        this.touching = false;

        this.ProcessSwipe(this.startSwipe, pos);
    }

    void ProcessSwipe(Vector3 startPos, Vector3 endPos)
    {
        Debug.DrawLine(startPos, endPos);

        Vector3 swipe = endPos - startPos;

        float swipePower = Vector3.Distance(endPos, startPos);

        FlightSceneManager.Instance.Score.OnTap();

        Vector3 explosionSource = new Vector3(ship.position.x, ship.position.y, 10) - swipe;

        // Fuel cost is fixed per swipe at ExplosionForce times FuelUsage, whatever the swipe
        // length.
        bool isFuelUsed = shipFuelBehavior.UseFuel(ExplosionForce * FuelUsage);
        if (isFuelUsed)
        {
            this._lastExplosionSource = explosionSource;
            this._lastExplosionRadius = ExplosionRadius;


            // A 3-unit swipe with ExplosionForce 10 adds a force of 30 along the swipe direction.
            ship.AddForce(((Vector2)swipe.normalized) * this.ExplosionForce * swipePower);
        }

        touchpos = startPos;
        this.touching = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(_lastSwipeStart, _lastSwipeEnd);
        Gizmos.DrawSphere(_lastExplosionSource, this._lastExplosionRadius);

    }
}
