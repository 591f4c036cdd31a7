/*
 * Connects the purchasing system to game code. Init registers the two wrench products and starts
 * initialization, and the IStoreListener callbacks either store the controller or forward results
 * to events. Buy and GetPrice both use controller, which stays null until OnInitialized runs.
 */
using System;
using UnityEngine.Purchasing;

public class MyIAPManager : IStoreListener
{
    public IStoreController controller;
    public IExtensionProvider extensions;

    public event Initialized OnInitializedStore;
    public event OnPurchaseFailedHandler OnPurchaseFailedEvent;
    public event OnInitializeFailedHandler OnInitializeFailedEvent;
    public event EventHandler OnPurchaseComplete;

    public void Init()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(GameConstants.SmallWrenchPackId, ProductType.Consumable);
        builder.AddProduct(GameConstants.GoldenWrenchId, ProductType.NonConsumable);
        // Initialization is asynchronous; this object receives OnInitialized or OnInitializeFailed
        // later.
        UnityPurchasing.Initialize(this, builder);
    }

    public string GetPrice(string key)
    {
        var product = controller.products.WithID(key);
        // Returns the store's localized price text for display.
        return product.metadata.localizedPriceString;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        var products = "";
        foreach (Product p in controller.products.all)
        {
            products += p.definition.storeSpecificId + " ";
        }

        // Subscribers are optional; each event is raised only when one is attached.
        if(OnInitializedStore != null)
        {
            OnInitializedStore(controller, extensions);
        }
    }

    public void Buy(string itemId)
    {
        controller.InitiatePurchase(itemId);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        if(OnInitializeFailedEvent != null)
        {
            OnInitializeFailedEvent(error);
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(e);
        }

        // Returning Complete tells the purchasing system the transaction is finished as soon as
        // the subscribers have run.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        if (OnPurchaseFailedEvent != null)
        {
            OnPurchaseFailedEvent(i, p);
        }
    }

    public delegate void Initialized(IStoreController controller, IExtensionProvider extensions);
}
