/*
 * Sets up Unity IAP with one non-consumable remove-ads product and six consumable currency packs,
 * starts purchases, and applies each completed purchase to PlayerPrefs. The store controller and
 * extension provider are static; OnInitialized fills them, and BuyProductID does nothing until
 * both are set. ProcessPurchase writes RemoveAds as "Yes", which AdsNetwork reads, and adds the
 * bought amount to Gold or Cash.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so that one initialization serves every Purchaser instance and survives scene loads.
    /// </summary>
    static IStoreController iStoreController;
    static IExtensionProvider iExtensionProvider;

    public static string removeAdsProductId = "wg.removeads";
    public static string goldPack1ProductId = "az.goldpack1";
    public static string goldPack2ProductId = "az.goldpack2";
    public static string goldPack3ProductId = "az.goldpack3";
    public static string cashPack1ProductId = "az.cashpack1";
    public static string cashPack2ProductId = "az.cashpack2";
    public static string cashPack3ProductId = "az.cashpack3";

    void Start()
    {
        // Once a controller exists, another Purchaser's Start skips initialization.
        if (iStoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        iStoreController = controller;
        iExtensionProvider = extensions;
    }

    /// <summary>
    /// On failure both fields stay null, and every buy call silently does nothing.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }

    /// <summary>
    /// Each product ID is matched by an exact ordinal comparison, so one purchase matches at most
    /// one branch; an unknown ID grants nothing but is still reported as Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, removeAdsProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetString("RemoveAds", "Yes");
        }

        if (String.Equals(args.purchasedProduct.definition.id, goldPack1ProductId, StringComparison.Ordinal))
        {
            // Example: Gold at 200 plus pack 1 gives 700; packs 2 and 3 add 1500 and 3000, and a
            // missing key counts as 0.
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 500);
        }
        if (String.Equals(args.purchasedProduct.definition.id, goldPack2ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 1500);
        }
        if (String.Equals(args.purchasedProduct.definition.id, goldPack3ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + 3000);
        }

        if (String.Equals(args.purchasedProduct.definition.id, cashPack1ProductId, StringComparison.Ordinal))
        {
            // Cash packs add 5000, 15000 and 30000 in the same way.
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 5000);
        }
        if (String.Equals(args.purchasedProduct.definition.id, cashPack2ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 15000);
        }
        if (String.Equals(args.purchasedProduct.definition.id, cashPack3ProductId, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 30000);
        }

        // Complete tells Unity IAP the purchase is handled so it is not delivered again, which is
        // why the grants above happen before returning.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Remove ads is non-consumable because it is bought once and kept, while the currency
        // packs are consumable and can be bought repeatedly.
        builder.AddProduct(removeAdsProductId, ProductType.NonConsumable);
        builder.AddProduct(goldPack1ProductId, ProductType.Consumable);
        builder.AddProduct(goldPack2ProductId, ProductType.Consumable);
        builder.AddProduct(goldPack3ProductId, ProductType.Consumable);
        builder.AddProduct(cashPack1ProductId, ProductType.Consumable);
        builder.AddProduct(cashPack2ProductId, ProductType.Consumable);
        builder.AddProduct(cashPack3ProductId, ProductType.Consumable);
        // Initialization is asynchronous; its result arrives in OnInitialized or
        // OnInitializeFailed on this instance.
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        return iStoreController != null && iExtensionProvider != null;
    }

    /// <summary>
    /// Both buy wrappers behave the same, since the product type was fixed when the builder
    /// registered it.
    /// </summary>
    public void BuyConsumable(string _productId)
    {
        BuyProductID(_productId);
    }

    public void BuyNonConsumable(string _productId)
    {
        BuyProductID(_productId);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = iStoreController.products.WithID(productId);

            // An unregistered ID or an unavailable product is ignored; the outcome of a started
            // purchase arrives in ProcessPurchase or OnPurchaseFailed.
            if (product != null && product.availableToPurchase)
            {
                iStoreController.InitiatePurchase(product);
            }
        }
    }
}
