/*
 * Tracks the ship's fuel, subtracts it on demand and refills it from fuel boxes that touch the
 * ship's trigger collider. UseFuel and AddFuel raise OnFuelOut and OnFuelIn once per crossing of
 * zero. Two flags make this work: each event resets the other's flag, so repeated calls while
 * empty or refilled do not fire again.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class ShipFuelBehavior : MonoBehaviour
{
    public bool UsingFuel = false;
    public AudioSource PickupFuelSound;
    private bool _triggeredOnFuelOut = false;
    private bool _triggeredOnFuelIn = false;

    public delegate void FuelOut();
    public event FuelOut OnFuelOut;
    public delegate void FuelIn();
    public event FuelIn OnFuelIn;

    public string FuelBoxTag;

    public float Fuel;

    private void Awake()
    {
    }


    public bool UseFuel(float amount)
    {
        // When UsingFuel is off, every request succeeds and Fuel is left unchanged.
        if (!UsingFuel)
        {
            return true;
        }

        bool hardMode = false;
        if (hardMode)
        {
            if (amount > 0)
            {
                amount /= 2;
            }
        }
        else
        {
            if (amount > 0)
            {
                // Positive amounts are quadrupled, so a request of 0.1 removes 0.4 fuel.
                amount *= 4;
            }

        }
        

        Fuel -= amount;
        if (Fuel <= 0)
        {
            if (!_triggeredOnFuelOut)
            {
                _triggeredOnFuelOut = true;
                _triggeredOnFuelIn = false;

                if (OnFuelOut != null)
                {
                    OnFuelOut();
                }
            }
            // Returns false on every call while Fuel is at or below zero, so callers skip their
            // thrust.
            return false;
        }

        return true;
    }

    public void AddFuel(float amount)
    {
        bool prevFuelOut = Fuel <= 0;
        Fuel += amount;

        if (prevFuelOut && !_triggeredOnFuelIn)
        {
            _triggeredOnFuelOut = false;
            _triggeredOnFuelIn = true;
            if (OnFuelIn != null)
            {
                OnFuelIn();
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(this.FuelBoxTag))
        {
            FuelBoxBehavior fuelBox = other.gameObject.GetComponent<FuelBoxBehavior>();
            AddFuel(fuelBox.TakeFuel());
            if (!PickupFuelSound.isPlaying)
            {
                PickupFuelSound.Play();
            }
            Destroy(fuelBox.gameObject);
        }
    }
}
