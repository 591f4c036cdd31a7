/*
 * Keeps a circle collider at a fixed offset from the ship while the ship is in the air, and
 * switches it off when ground lies within one unit below the ship.
 */
using UnityEngine;

public class BlastRadiusBehavior : MonoBehaviour {

    public ShipBehavior Ship;
    public Vector3 DistanceToShip;

    CircleCollider2D Collider;

    void Awake()
    {
        Collider = GetComponent<CircleCollider2D>();
        Collider.enabled = false;
    }

    private void Update()
    {
        // hide if near ground
        var hit = Physics2D.Raycast(Ship.transform.position, -Vector2.up, 2, Ship.wallLayer);
        // When the 2-unit downward ray hits nothing, position and collider state stay as they
        // were. Example: ground 0.8 below turns the collider off, while ground 1.5 below moves it
        // and turns it on.
        if(hit.collider != null)
        {
            var groundDist = Mathf.Abs(hit.point.y - Ship.transform.position.y);
            if(groundDist <= 1)
            {
                if(Collider.enabled)
                { 
                    Collider.enabled = false;
                }
            }
            else
            {
                transform.position = Ship.transform.position + DistanceToShip;

                if(!Collider.enabled)
                {
                    Collider.enabled = true;
                }
            }
        }
    }
}
