/*
 * Declares a callback signature that receives Unity Purchasing's purchase event arguments.
 */
using System;

public delegate void EventHandler(UnityEngine.Purchasing.PurchaseEventArgs e);
