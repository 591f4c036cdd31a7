/*
 * Explode spawns an inactive copy of the Mok prefab and adds it to the given list. It then
 * re-enables every passenger at the ship's position, resets its scale, collider and kinematic
 * flag, and launches it with a random upward impulse and spin. From then on, Update keeps lowering
 * Time.timeScale.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(AudioSource))]
public class CrashingShipBehavior : MonoBehaviour {
    public GameObject MokPassengerPrefab;

    public float ExplosionForceMin = 10f;

    public float ExplosionForceMax = 10f;

    bool slowingDownTime;

    public void Explode(List<GameObject> passengers) {

        // add player
        GameObject mok = Instantiate(MokPassengerPrefab, transform.position, Quaternion.identity);
        mok.SetActive(false);
        // The caller's list is modified in place, so the Mok object stays in it after Explode
        // returns.
        passengers.Add(mok);

        // Each passenger needs DudeBehavior, BoxCollider2D and Rigidbody2D. If any is missing,
        // GetComponent returns null and the chained access throws.
        foreach (GameObject passenger in passengers) {
            Debug.Log(passenger.name);

            // reset stuff
            passenger.GetComponent<DudeBehavior>().FreezeOnFirstContact = false;
            passenger.transform.position = transform.position;
            passenger.SetActive(true);
            passenger.transform.localScale = Vector3.one;
            passenger.GetComponent<BoxCollider2D>().enabled = true;

            // explode
            Rigidbody2D rb = passenger.GetComponent<Rigidbody2D>();
            rb.isKinematic = false;

            float xForce = Random.Range(-1f, 1f);
            // The y component is fixed at 1 and x is random in -1..1, so every launch goes upward
            // at up to 45 degrees off vertical. The vector isn't normalized, so the most sideways
            // launches are up to about 1.41 times stronger.
            Vector2 dir = new Vector2(xForce, 1);

            float explosionForce = Random.Range(ExplosionForceMin, ExplosionForceMax);

            rb.AddForce(dir * explosionForce);
            rb.AddTorque(Random.Range(-3f, 3f));

        }

        slowingDownTime = true;

    }

    void Update()
    {
        if (slowingDownTime)
        { 
            // Time.deltaTime is scaled by timeScale, so each frame's reduction shrinks as time
            // slows.
            Time.timeScale -= Time.deltaTime * 0.3f;
        }
        
        
    }
}
