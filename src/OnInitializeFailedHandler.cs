/*
 * Declares a callback signature carrying Unity Purchasing's reason for a failed initialization.
 */
using UnityEngine.Purchasing;

public delegate void OnInitializeFailedHandler(InitializationFailureReason p);
