/*
 * While Pulsing is true, the object's scale swings between two sizes derived from its starting
 * scale. It moves at PulseSpeed units per second and reverses on reaching either end.
 */
using UnityEngine;

public class PulseObjectBehavior : MonoBehaviour
{
    public bool Pulsing = false;
    public float MaxPulse = 1f;
    public float MinPulse = 0f;
    public float PulseSpeed = 1;

    Vector3 OriginalScale;
    Vector3 MaxPulseVector;
    Vector3 MinPulseVector;

    bool PulseUp;


    // Use this for initialization
    void Start()
    {
        OriginalScale = transform.localScale;
        // MaxPulse and MinPulse are fractions added to the original scale: with scale 2, MaxPulse
        // 0.5 gives 3 and MinPulse 0 gives 2.
        MaxPulseVector = OriginalScale + OriginalScale * MaxPulse;
        MinPulseVector = OriginalScale + OriginalScale * MinPulse;
    }

    // Update is called once per frame
    void Update()
    {
        if (!Pulsing)
            return;

        if (PulseUp)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, MaxPulseVector, Time.deltaTime * PulseSpeed);
            if (transform.localScale == MaxPulseVector)
            {
                PulseUp = false;
            }
        }
        else
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, MinPulseVector, Time.deltaTime * PulseSpeed);
            if (transform.localScale == MinPulseVector)
            {
                PulseUp = true;
            }
        }
    }
}
