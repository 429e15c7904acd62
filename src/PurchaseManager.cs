using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sets up the store with the game's non-consumable products and passes its answers on as events.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    // Non-consumable product ids; index 0 is the no-ads purchase.
    public string[] NC_PRODUCTS;

    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;
    public static event Action<Product, PurchaseFailureReason> PurchaseFailed;

    IStoreController controller;
    static PurchaseManager inst;
    public static PurchaseManager Inst()
    {
        return inst;
    }

    void Awake()
    {
        inst = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance();
        foreach (string id in NC_PRODUCTS)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller)
    {
        this.controller = controller;
    }

    public void BuyNonConsumable(int index)
    {
        controller.InitiatePurchase(NC_PRODUCTS[index]);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        OnPurchaseNonConsumable?.Invoke(e);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PurchaseFailed?.Invoke(product, failureReason);
    }
}
