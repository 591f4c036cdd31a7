/*
 * A pickup that gives out its fuel once: the first TakeFuel returns FuelAmount and zeroes it, and
 * later calls return 0.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider2D))]
public class FuelBoxBehavior : MonoBehaviour {

    public float FuelAmount = 1f;

    public bool Touched
    {
        get;
        private set;
    }

	public float TakeFuel()
    {
        if(Touched)
        {
            return 0f;
        }

        Touched = true;
        var result = FuelAmount;
        FuelAmount = 0f;
        return result;
    }
}
