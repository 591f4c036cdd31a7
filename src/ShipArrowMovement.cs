/*
 * Lets the arrow keys drive the ship by feeding made-up touch positions into the required
 * ShipTouchMovement component. A key press starts a touch at a point offset from the ship. The
 * touch ends once no arrow key is held, which stops the continuous thrust ShipTouchMovement
 * applies while touching.
 */
using Assets.Extensions;
using UnityEngine;

[RequireComponent(typeof(ShipTouchMovement))]
public class ShipArrowMovement : MonoBehaviour
{
    private Rigidbody2D rb;

    private Camera cam;

    public float TouchDistance = 2f;

    private ShipTouchMovement touchMove;

    private bool keyPressed;



    void Start()
    {
        touchMove = this.GetComponent<ShipTouchMovement>();
        this.rb = GetComponent<Rigidbody2D>();
        this.cam = Camera.main;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // With TouchDistance 2 the point is 2 units left of and 2 below the ship; Right
            // mirrors it to the right, and Up puts it 4 units straight below.
            Vector3 ForceAtPosition = touchMove.ship.transform.position - new Vector3(this.TouchDistance, this.TouchDistance);
            touchMove.OnTouchStart(ForceAtPosition);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Vector3 ForceAtPosition = touchMove.ship.transform.position - new Vector3(-this.TouchDistance, this.TouchDistance);
            touchMove.OnTouchStart(ForceAtPosition);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Vector3 ForceAtPosition = touchMove.ship.transform.position - new Vector3(0f, this.TouchDistance * 2);
            touchMove.OnTouchStart(ForceAtPosition);
        }

        keyPressed = false;
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow))
        {
            keyPressed = true;
        }

        if (!keyPressed && touchMove.touching)
        {
            touchMove.OnTouchEnd();
        }
    }
}
