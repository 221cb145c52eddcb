/*
 * Sells five consumable products through Unity IAP and adds their rewards to PlayerPrefs. Awake
 * keeps one persistent instance, and Start registers the products once. The store replies
 * asynchronously through OnInitialized or OnInitializeFailed. The controller and extension
 * provider are static, so they outlive any one instance, and IsInitialized checks them before
 * every purchase. UI buttons call the Purchase methods, and the store calls ProcessPurchase when a
 * transaction succeeds.
 */
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.Purchasing;


public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance;
    /// <summary>
    /// Store product IDs. ProcessPurchase matches them by exact ordinal comparison, so they must
    /// equal the IDs set up in the store.
    /// </summary>
    public static string iap_cashBundle = "bundle_one";
    public static string iap_goldBundle = "bundle_two";
    public static string iap_energyBundle = "bundle_three";
    public static string iap_tenShields = "shield_buy";
    public static string iap_megaBundle = "bundle_mega";
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;
    void Awake()
    {
        // A second copy destroys its own GameObject, so only the first one persists across scene
        // loads.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
       
    }
    void Start()
    {
        // The controller is static, so a later instance finds it already set and skips
        // initialization.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
      
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // All five products are consumable, so each can be bought again and is granted again on
        // every successful transaction.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(iap_cashBundle, ProductType.Consumable);
        builder.AddProduct(iap_goldBundle, ProductType.Consumable);
        builder.AddProduct(iap_energyBundle, ProductType.Consumable);
        builder.AddProduct(iap_tenShields, ProductType.Consumable);
        builder.AddProduct(iap_megaBundle, ProductType.Consumable);
        // Initialization is asynchronous; purchase requests are ignored until OnInitialized stores
        // the controller.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void PurchaseCashBundle()
    {
        BuyProductID(iap_cashBundle);
         
    }
    public void PurchaseGoldBundle()
    {
        BuyProductID(iap_goldBundle);

    }
    public void PurchaseEnergyBundle()
    {
        BuyProductID(iap_energyBundle);

    }
    public void PurchaseTenShields()
    {
        BuyProductID(iap_tenShields);

    }
    public void PurchaseMegaBundle()
    {
        BuyProductID(iap_megaBundle);

    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // If the ID is unknown to the store or the product is not available, the method
            // returns without starting a purchase or giving any feedback.
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {


                m_StoreController.InitiatePurchase(product);

            }
        }
    }


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return;
        }

    }




    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Storing both makes IsInitialized true, which lets BuyProductID go ahead.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Each branch sets ADSUNLOCK to 1 and adds to stored balances; for example, CASH 500
        // becomes 12500 after a cash bundle.
        if (String.Equals(args.purchasedProduct.definition.id, iap_cashBundle, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
             PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 12000);
             MainMenuManager.Instance.UpdateText();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_goldBundle, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 250);
            MainMenuManager.Instance.UpdateText();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_energyBundle, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 100);
            MainMenuManager.Instance.UpdateText();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else if (String.Equals(args.purchasedProduct.definition.id, iap_tenShields, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            PlayerPrefs.SetInt("SHIELDCOUNT", PlayerPrefs.GetInt("SHIELDCOUNT") + 10);
            // Refreshes through GameManager rather than MainMenuManager, so this branch needs a
            // GameManager instance.
            GameManager.Instance.UpdateText();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }

        else if (String.Equals(args.purchasedProduct.definition.id, iap_megaBundle, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("ADSUNLOCK", 1);
            PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 12000);
            PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 300);
            PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 100);
            PlayerPrefs.SetInt("SHIELDCOUNT", PlayerPrefs.GetInt("SHIELDCOUNT") + 10);
            // The bounds are inclusive, so this sets MODE-2 and MODE-3 to 1.
            for (int i = 2; i <=3; i++)
            {
                PlayerPrefs.SetInt("MODE-" + i, 1);
              
            }
            
            // Sets each weapon key to 1. Buying again rewrites the same flags, while the currency
            // amounts keep adding up.
            PlayerPrefs.SetInt("MP5", 1);
            PlayerPrefs.SetInt("MK16", 1);
            PlayerPrefs.SetInt("M4", 1);
            PlayerPrefs.SetInt("C46", 1);
            PlayerPrefs.SetInt("S32A", 1);
            PlayerPrefs.SetInt("KSR29", 1);
            PlayerPrefs.SetInt("AS50", 1);
            PlayerPrefs.SetInt("AK47", 1);
            
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, recognized or not, so the store finishes the
        // transaction and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Logs the store-specific ID, not the product ID used elsewhere in this class.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

    }


}
