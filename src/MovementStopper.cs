/*
 * Disables the required AutoMove component on the first frame the MoveStopperObject renderer is
 * visible to any camera. The _stopped flag keeps that from repeating.
 */
using UnityEngine;

[RequireComponent(typeof(SelmeRen.AutoMove))]
public class MovementStopper : MonoBehaviour
{
    [Tooltip("Will stop the movement script when this object appears on the screen")]
    public Renderer MoveStopperObject;

    bool _stopped;

    void Start()
    {

    }

    void Update()
    {
        Debug.Log(MoveStopperObject.isVisible);

        if (!_stopped && MoveStopperObject.isVisible)
        {
            Debug.Log("movement stopper");
            GetComponent<SelmeRen.AutoMove>().enabled = false;
            _stopped = true;
        }
    }
}
