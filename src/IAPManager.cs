/*
 * Sells six consumable products through Unity IAP and pays them out locally. Start registers the
 * catalogue once per process and wires six shop buttons to buy handlers. Each handler plays a
 * click and asks the store controller to start a purchase. The store answers asynchronously:
 * OnInitialized keeps the controller, and ProcessPurchase routes each completed purchase to
 * BuyComlete. BuyComlete updates the shop UI, adds coins through AddCoin, sets the ad-removal flag
 * and raises a running total, all saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public Button btnBuy200Coin;
    public Button btnBuy300Coin;
    public Button btnBuy500Coin;
    public Button btnBuy1000Coin;
    public Button btnBuy5000Coin;
    public Button btnBuyBatMan;
    /// <summary>
    /// Static, so the store connection outlives this component; once it is set, a later instance's
    /// Start skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        // Only the first instance to start initializes the store, but the listeners below are
        // still added to this instance's buttons.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        btnBuy200Coin.onClick.AddListener(Buy200Gold);
        btnBuy300Coin.onClick.AddListener(Buy300Gold);
        btnBuy500Coin.onClick.AddListener(Buy500Gold);
        btnBuy1000Coin.onClick.AddListener(Buy1000Gold);
        btnBuy5000Coin.onClick.AddListener(Buy5000Gold);
        btnBuyBatMan.onClick.AddListener(BuyBatMan);
    }
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Initialization is asynchronous: until OnInitialized runs, IsInitialized stays false and
        // purchase attempts only log a failure. All six ids are consumables, so each can be bought
        // repeatedly.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(id200coin, ProductType.Consumable);
        builder.AddProduct(id300coin, ProductType.Consumable);
        builder.AddProduct(id500coin, ProductType.Consumable);
        builder.AddProduct(id1000coin, ProductType.Consumable);
        builder.AddProduct(id5000coin, ProductType.Consumable);
        builder.AddProduct(idbatman, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }
    public static string id200coin = "id200coin";
    public static string id300coin = "id300coin";
    public static string id500coin = "id500coin";
    public static string id1000coin = "id1000coin";
    public static string id5000coin = "id5000coin";
    public static string idbatman = "idbatman";
    private bool IsInitialized()
    {
        // OnInitialized sets both values together, and nothing here clears them again.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    private void Buy200Gold()
    {
        SoundManager.instance.PlayClick();
        BuyProductID(id200coin);
    }
    private void Buy300Gold()
    {
        SoundManager.instance.PlayClick();
        BuyProductID(id300coin);
    }
    private void Buy500Gold()
    {
        SoundManager.instance.PlayClick();
        BuyProductID(id500coin);
    }
    private void Buy1000Gold()
    {
        SoundManager.instance.PlayClick();
        BuyProductID(id1000coin);
    }
    private void Buy5000Gold()
    {
        SoundManager.instance.PlayClick();
        BuyProductID(id5000coin);
    }
    private void BuyBatMan()
    {
        SoundManager.instance.PlayClick();
        BuyProductID(idbatman);
    }
    /// <summary>
    /// Looks the id up in the controller's catalogue. An unknown id, or one the store marks
    /// unavailable, is only logged and is not reported to the player. The purchase result arrives
    /// later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on iPhone and macOS players, through the Apple extension. The callback
        // only reports whether the restore request finished.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    static System.Action<bool> md;
  
    /// <summary>
    /// Compares the purchased id ordinally against the six known ids and credits the one that
    /// matches; an id that matches none is not credited. Returning Complete tells Unity IAP the
    /// purchase is finished, so the consumable is not delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, id200coin, System.StringComparison.Ordinal))
        {
            BuyComlete(id200coin);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, id300coin, System.StringComparison.Ordinal))
        {
            BuyComlete(id300coin);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, id500coin, System.StringComparison.Ordinal))
        {
            BuyComlete(id500coin);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, id1000coin, System.StringComparison.Ordinal))
        {
            BuyComlete(id1000coin);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, id5000coin, System.StringComparison.Ordinal))
        {
            BuyComlete(id5000coin);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, idbatman, System.StringComparison.Ordinal))
        {
            BuyComlete(idbatman);
        }
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
    /// <summary>
    /// Rewards a purchase by id. Each coin case shows the confirm panel with icon[0] and the
    /// amount, adds the coins, sets ReMoveAds to 1 and adds a fixed amount to the float stored
    /// under totalInApp. Example: a stored total of 1.0 followed by id500coin gives 2.2.
    /// </summary>
    private void BuyComlete(string _productID)
    {
        if (ShopManager.instance != null)
        {
            ShopManager.instance.ViewCollect();
        }
        float totali = 0;
        // PlayerPrefs.GetFloat returns 0 when the key was never saved, so the first purchase
        // starts from zero.
        totali = PlayerPrefs.GetFloat(KeySave.totalInApp);
        // The cases are string literals equal to the static id fields' initial values; if those
        // fields were assigned other values, every purchase would fall to default.
        switch (_productID)
        {
            case "id200coin":
                {
                    ShopManager.instance.PanelConfirm.SetActive(true);
                    ShopManager.instance.Icon.sprite = ShopManager.instance.icon[0];
                    ShopManager.instance.txtAmount.text = string.Empty + 200;
                    // The coins are saved inside AddCoin before the total below is saved.
                    AddCoin(200);
                    PlayerPrefs.SetInt(KeySave.ReMoveAds, 1);
                    totali += 0.99f;
                    PlayerPrefs.SetFloat(KeySave.totalInApp, totali);
                    PlayerPrefs.Save();
                }
                break;
            case "id300coin":
                {
                    ShopManager.instance.PanelConfirm.SetActive(true);
                    ShopManager.instance.Icon.sprite = ShopManager.instance.icon[0];
                    ShopManager.instance.txtAmount.text = string.Empty + 300;
                    AddCoin(300);
                    PlayerPrefs.SetInt(KeySave.ReMoveAds, 1);
                    totali += 1f;
                    PlayerPrefs.SetFloat(KeySave.totalInApp, totali);
                    PlayerPrefs.Save();
                }
                break;
            case "id500coin":
                    {
                        ShopManager.instance.PanelConfirm.SetActive(true);
                        ShopManager.instance.Icon.sprite = ShopManager.instance.icon[0];
                        ShopManager.instance.txtAmount.text = string.Empty + 500;
                        AddCoin(500);
                        PlayerPrefs.SetInt(KeySave.ReMoveAds, 1);
                        totali += 1.2f;
                        PlayerPrefs.SetFloat(KeySave.totalInApp, totali);
                        PlayerPrefs.Save();
                    }
                    break;
            case "id1000coin":
                {
                    ShopManager.instance.PanelConfirm.SetActive(true);
                    ShopManager.instance.Icon.sprite = ShopManager.instance.icon[0];
                    ShopManager.instance.txtAmount.text = string.Empty + 1000;
                    AddCoin(1000);
                    PlayerPrefs.SetInt(KeySave.ReMoveAds, 1);
                    totali += 2.99f;
                    PlayerPrefs.SetFloat(KeySave.totalInApp, totali);
                    PlayerPrefs.Save();
                }
                break;
            case "id5000coin":
                {
                    ShopManager.instance.PanelConfirm.SetActive(true);
                    ShopManager.instance.Icon.sprite = ShopManager.instance.icon[0];
                    ShopManager.instance.txtAmount.text = string.Empty + 5000;
                    AddCoin(5000);
                    PlayerPrefs.SetInt(KeySave.ReMoveAds, 1);
                    totali += 4.99f;
                    PlayerPrefs.SetFloat(KeySave.totalInApp, totali);
                    PlayerPrefs.Save();
                }
                break;
            // Reached by idbatman and by any id not listed above. It hands the reward to
            // ShopManager.BuyBatMan instead of showing a coin amount, then adds 2.99 to the total.
            default:
                {
                    ShopManager.instance.BuyBatMan();
                    PlayerPrefs.SetInt(KeySave.ReMoveAds, 1);
                    totali += 2.99f;
                    PlayerPrefs.SetFloat(KeySave.totalInApp, totali);
                    PlayerPrefs.Save();
                }
                break;
        }
    }

    /// <summary>
    /// Reads TotalCoin, which is 0 if unset, adds the amount and writes it back; for example, 150
    /// stored plus 200 gives 350. The label is refreshed only when it is assigned.
    /// </summary>
    private void AddCoin(int _coin)
    {
        int tong = 0;
        tong = PlayerPrefs.GetInt(KeySave.TotalCoin);
        int _tong = tong + _coin;
        PlayerPrefs.SetInt(KeySave.TotalCoin, _tong);
        if (txtCoin != null)
        {
            txtCoin.text = string.Empty + _tong;
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Optional coin label; AddCoin writes to it only when it is set.
    /// </summary>
    public Text txtCoin;
}
