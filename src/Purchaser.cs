using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's side of the store's billing, made on first use and kept for the whole run. It names
/// every product the store sells (the coin and acorn packs, the special offers and the first-time
/// offer) and buys one at a time: the buyer's success action runs only once the store reports the
/// purchase paid, the failure action on anything else.
/// </summary>
public class Purchaser : IStoreListener
{
    public const string FirstTimeOfferProduct = "first_time_offer";

    private static Purchaser _instance;

    public static Purchaser Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Purchaser();
            }
            return _instance;
        }
    }

    private IStoreController _controller;
    private string _pendingProduct;
    private Action _onSuccess;
    private Action _onFail;

    private Purchaser()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ProductID product in Enum.GetValues(typeof(ProductID)))
        {
            builder.AddProduct(product.ToString(), ProductType.Consumable);
        }
        foreach (SpecialOffer offer in Enum.GetValues(typeof(SpecialOffer)))
        {
            builder.AddProduct(offer.ToString(), ProductType.Consumable);
        }
        builder.AddProduct(FirstTimeOfferProduct, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Fails at once while the store is not ready or another purchase is still open.
    /// </summary>
    public void BuyProduct(string productId, Action onSuccess, Action onFail)
    {
        if (_controller == null || _pendingProduct != null)
        {
            Debug.Log("Purchase of " + productId + " not started");
            if (onFail != null)
            {
                onFail();
            }
            return;
        }
        _pendingProduct = productId;
        _onSuccess = onSuccess;
        _onFail = onFail;
        _controller.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store not available: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string productId = e.purchasedProduct.definition.id;
        Debug.Log("Purchase paid: " + productId);
        if (productId == _pendingProduct)
        {
            Action onSuccess = _onSuccess;
            Clear();
            if (onSuccess != null)
            {
                onSuccess();
            }
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + " " + failureReason);
        Action onFail = _onFail;
        Clear();
        if (onFail != null)
        {
            onFail();
        }
    }

    private void Clear()
    {
        _pendingProduct = null;
        _onSuccess = null;
        _onFail = null;
    }
}
