/*
 * Holds the object's world rotation fixed at its Awake value by reapplying it every LateUpdate.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{
    private Quaternion rotation;

    private void Awake()
    {
        rotation = this.transform.rotation;
    }

    void LateUpdate()
    {
        this.transform.rotation = rotation;
    }
}
