/*
 * Declares a callback signature taking a Unity Purchasing product and purchase failure reason.
 */
using UnityEngine.Purchasing;

public delegate void OnPurchaseFailedHandler(Product i, PurchaseFailureReason p);
