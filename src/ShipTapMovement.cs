using Assets.Extensions;
using UnityEngine;

public class ShipTapMovement : MonoBehaviour {

    CircleCollider2D coll;
    public Rigidbody2D ship;
    Camera cam;

    Vector2 InactivePosition = new Vector2(1000, 1000);
    public float ScaleSpeed = 1;

    public float ExplosionForce = 10f;
    public float ExplosionRadius = 10f;

    void Awake ()
    {
        coll = GetComponent<CircleCollider2D>();
	}
	
	// Use this for initialization
	void Start ()
	{
        cam = UnityEngine.Camera.main;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	    if (Input.GetMouseButtonDown(0))
	    {
	        Vector3 screenPos = Input.mousePosition;
	        screenPos.z = 10.0f;
	        Vector3 pos = cam.ScreenToWorldPoint(screenPos);

	        // This object sits at the tap only on the press frame and is parked at
	        // InactivePosition on every other frame.
	        this.transform.position = pos;

            ship.AddExplosionForce(ExplosionForce, pos, ExplosionRadius);
	        Vector3 alignedWithShip = new Vector3(ship.transform.position.x, pos.y, pos.z);
	        // sideDistance is the horizontal gap between the tap and the ship, negated when the tap
	        // is left of the ship, and used directly as torque.
	        float sideDistance = Vector3.Distance(pos, alignedWithShip);

	        if (pos.x < ship.transform.position.x)
	        {
	            sideDistance*= -1;
	        }

	        ship.AddTorque(sideDistance);

	    }


	    else
	    {
	        this.transform.position = InactivePosition;
	    }
	}
}
