/*
 * When the object hits a collider tagged Wall, it spawns a StainSprite at its own position, turns
 * the stain to face the first contact point, pushes it along that direction and then destroys
 * itself.
 */
using UnityEngine;

public class BloodStainBehavior : MonoBehaviour {
    public GameObject StainSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Wall"))
        {
            Vector3 myPos = transform.position;

            Vector2 contactpoint = new Vector2(transform.position.x, transform.position.y);

            var wallPosition = coll.contacts[0].point;


            GameObject sprite = GameObject.Instantiate(StainSprite, myPos, Quaternion.identity);
            Vector2 diff = wallPosition - new Vector2(myPos.x, myPos.y);
            // This is the angle of the offset to the wall in degrees. For example, an offset of
            // (0, 1) gives 90, so the stain's x axis points at the wall.
            var rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

            sprite.transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);

            // A max step of 20 reaches any target closer than 20, so the stain lands at
            // contactpoint plus 4.5 times the offset, and contactpoint equals myPos's x and y. For
            // example, an offset of (0.1, 0) places the stain 0.45 to the right.
            sprite.transform.position = Vector2.MoveTowards(myPos, contactpoint + (diff * 4.5f), 20f);

            Destroy(gameObject);
        }
    }
}
