using UnityEngine;

/// <summary>
/// Marks the camera that ShipDamageBehavior refers to; nothing is called on it.
/// </summary>
public class CameraShake : MonoBehaviour
{
}
