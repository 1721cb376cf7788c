/*
 * Links one coin pack's product id to its price text, coin amount text, coin icons and
 * first-purchase panel.
 */
using UnityEngine;

[System.Serializable]
public class CoinsCart
{
    [SerializeField]
    private ProductID _productId;
    public tk2dTextMesh RealPriseText;
    public tk2dTextMesh CoinsAmountText;
    public GameObject FirstBuyPanel;
    private bool _firstBuyComplete;

    public tk2dSprite CoinIcon;
    public tk2dSprite TextCoinIcon;

    public ProductID ProductId
    {
        get { return _productId; }
    }

    public bool FirstBuyComplete
    {
        get { return _firstBuyComplete; }
        // Setting the flag also switches the panel, which is shown only while the first purchase
        // is not complete, so FirstBuyPanel must be assigned before this is set.
        set
        {
            _firstBuyComplete = value;
            FirstBuyPanel.SetActive(!_firstBuyComplete);
        }
    }
}
