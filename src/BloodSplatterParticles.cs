/*
 * Collects the particle collisions against each object that is hit, logging their count and
 * reusing one event buffer.
 */
using UnityEngine;

public class BloodSplatterParticles : MonoBehaviour {

	public ParticleSystem part;
	public ParticleCollisionEvent[] collisionEvents;

	// Use this for initialization
	void Start () {
		part = GetComponent<ParticleSystem>();
		collisionEvents = new ParticleCollisionEvent[16];
	}
	
	void OnParticleCollision(GameObject other)
	{
		int safeLength = part.GetSafeCollisionEventSize();
        // The 16-slot buffer grows to the system's safe size first, so GetCollisionEvents can
        // store every event.
        if (collisionEvents.Length < safeLength)
        {
            collisionEvents = new ParticleCollisionEvent[safeLength];
        }
		
		int numCollisionEvents = part.GetCollisionEvents(other, collisionEvents);
        Debug.Log(numCollisionEvents);
	}
}
