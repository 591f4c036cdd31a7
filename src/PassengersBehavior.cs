/*
 * Keeps the list of picked-up passengers and shows each new one in a child sprite slot. Slots are
 * filled in order and wrap back to the first when all are used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PassengersBehavior : MonoBehaviour {
    public List<GameObject> Passengers { get; private set; }

	// Use this for initialization
    void Awake() {
        Passengers = new List<GameObject>();
        // Every SpriteRenderer under this object, including one on the object itself, becomes a
        // slot. ClearPassengers hides them all at start.
        PassengerSprites = GetComponentsInChildren<SpriteRenderer>();
        ClearPassengers();
	}

    private int LastAddedPassengerIndex = -1;
    private SpriteRenderer[] PassengerSprites;

    public void AddPassenger(GameObject dude) {
        Passengers.Add(dude);

        LastAddedPassengerIndex++;
        // With 3 slots, the fourth passenger goes back into slot 0 and overwrites the first
        // picture, while the list still holds all four.
        if(LastAddedPassengerIndex > PassengerSprites.Length-1) {
            LastAddedPassengerIndex = 0;
        }

        var placeholder = PassengerSprites[LastAddedPassengerIndex];
        placeholder.sprite = dude.GetComponentInChildren<SpriteRenderer>().sprite;
        placeholder.enabled = true;
    }

    public void ClearPassengers() {
        // Only the slots are hidden; the Passengers list and the slot index keep their values.
        foreach (var sr in PassengerSprites) {
            sr.enabled = false;
        }
    }
}
