/*
 * Controls a dude waiting in a flight scene. Once the ship tagged Ship has landed within 1.5
 * units, the dude shrinks while moving onto the ship. On arrival it is added to the ship's
 * PassengersBehavior and deactivated. A FlightSceneManager, if one is found by name, plays the
 * pickup sound and gets the pickup callback. If Start finds no ship, Update does nothing.
 */
using UnityEngine;

public class DudeBehavior : MonoBehaviour
{
    public bool pickedUp { get; private set; }

    ShipBehavior Ship;
    ShipDamageBehavior ShipDamage;

    public bool pickingUp;

    public Animator Animator;
    public NewDudePanelBehavior NewDudePanel;

    public Sprite UISprite;
    public int StarsRequired;
    public string Title;

    FlightSceneManager fs;

    private EyeBehavior MainEye;
	
    bool _init = true;
    [Tooltip("If dude should disable rb and boxC when hitting something, just for first init")]
    public bool FreezeOnFirstContact = true;

    public bool IsUnlocked(int stars)
    {
        // For example, a dude needing 3 stars is unlocked at 3 or more.
        return StarsRequired <= stars;
    }

    void Awake()
    {
        GameObject fsGo = GameObject.Find("FlightSceneManager");
        if (fsGo != null)
            fs = fsGo.GetComponent<FlightSceneManager>();

        MainEye = GetComponentInChildren<EyeBehavior>();
    }

    // Use this for initialization
    void Start ()
    {
        GameObject ship = GameObject.FindGameObjectWithTag("Ship");
        if (ship != null)
        {
            Ship = ship.GetComponent<ShipBehavior>();
            ShipDamage = ship.GetComponent<ShipDamageBehavior>();
            MainEye.LookTarget = Ship.gameObject;
        }
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (!_init)
            return;

        _init = true;

        if (!FreezeOnFirstContact)
            return;

        // Making the body kinematic with zero velocity and disabling the collider pins the dude
        // where it touched down, so nothing can push it afterwards.
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0;
        GetComponent<BoxCollider2D>().enabled = false;
    }

    void Update()
    {
        if (pickedUp) return;
        if (Ship == null) return;

        //detect dude picked up
        if (!pickingUp)
        {
            bool near = Vector2.Distance(transform.position, Ship.transform.position) < 1.5f;
            if (near && Ship.IsLanded)
            {
                // With collider and physics off, the dude can slide into the ship without pushing
                // it, and pickingUp moves Update to the animation branch.
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().isKinematic = true;
                pickingUp = true;
                // fs is null when no FlightSceneManager exists.
                if (fs != null)
                {
                    fs.PlayDudePickupSound();
                }
            }
        }
        //play pickup animation until everything is hidden
        else
        {
            // While the ship is destroyed the animation freezes and the pickup never completes.
            if (ShipDamage.destroyed)
                return;

            // The dude moves 2 units per second toward the ship while its x and y scale shrink by
            // 1 per second.
            transform.position = Vector2.MoveTowards(transform.position, Ship.transform.position, 2.0f * Time.deltaTime);
            transform.localScale -= new Vector3(Time.deltaTime, Time.deltaTime);

            //check if dude pickup animation finished
            if (transform.position == Ship.transform.position)
            {
                // MoveTowards lands exactly on its target, so the equality check does end the
                // animation, and pickedUp makes every later Update return at once.
                pickedUp = true;
                if (fs != null)
                {
                    fs.OnDudePickedUp(gameObject);
                }

                Ship.GetComponentInChildren<PassengersBehavior>().AddPassenger(gameObject);
                gameObject.SetActive(false);
            }
        }
    }
}
