/*
 * Stores on/off flags for the left and right thrusters, keyed by the exact strings "Left" and
 * "Right"; other names are ignored on set and read as false.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour {

    public Button LeftButton;
    

    bool leftThrusterActive;
    bool rightThrusterActive;

    private void Awake() {
		
	}
	
	void Update () {
		
	}

    /// <summary>
    /// The comparison is case-sensitive, so "left" changes nothing.
    /// </summary>
    public void SetThrusterActive(string thruster, bool active)
    {
        if(thruster == "Left")
        {
            leftThrusterActive = active;
        }

        if (thruster == "Right")
        {
            rightThrusterActive = active;
        }
    }

    public bool IsThrusterActive(string thruster)
    {
        if (thruster == "Left")
        {
            return leftThrusterActive;
        }

        if (thruster == "Right")
        {
            return rightThrusterActive;
        }

        return false;
    }
}
