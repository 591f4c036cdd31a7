/*
 * Reacts to particle collisions on the ship: cloud particles play a sound and push the ship away,
 * and spike particles trigger ShipDamageBehavior's destruction.
 */
using UnityEngine;

public class ShipParticleBounceBehavior : MonoBehaviour {


    public AudioSource HitCloudSound;

    public float HitByCloudForce = 50;



    void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Cloud"))
        {
            OnHitByCloud(other);
        }

        if (other.CompareTag("Spike"))
        {
            GetComponent<ShipDamageBehavior>().OnShipDestroyed();
        }
    }

    private void OnHitByCloud(GameObject other)
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        if (!HitCloudSound.isPlaying)
        {
            HitCloudSound.Play();
        }

        if (rb != null)
        {
            if (rb.velocity.sqrMagnitude > 0)
            {
                Vector2 dir = transform.position - other.transform.position;
                dir = dir.normalized;
                // The push scales with squared speed, so at speed 2 and HitByCloudForce 50 the
                // impulse is 200 along the direction away from the cloud.
                rb.AddForce(dir * HitByCloudForce * rb.velocity.sqrMagnitude, ForceMode2D.Impulse);
            }
        }
    }

}
