/*
 * Wraps Unity IAP for eight consumable balloon products. A single instance comes either from
 * Instance(), which builds a GameObject, or from Awake on a scene object. Init registers the
 * products, builds the receipt validator and starts UnityPurchasing. OnInitialized stores the
 * controller and sets ready. InitiatePurchase and GetPrice index into products.all.
 * ProcessPurchase validates the receipt and maps its product ID to an index 0–7 through a fixed
 * switch, then passes that index to onPurchaseComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class IAPController : MonoBehaviour, IStoreListener 
{
    private static IAPController instance;
	
    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;	
		
	public Text log;
	
	private bool inited = false;
    private int purchasedItem = -1;
    private bool ready = false;
    private bool m_PurchaseInProgress;
    private Selectable m_InteractableSelectable;
	
	private CrossPlatformValidator validator;

    public Action<int> onPurchaseComplete = null;
    
    static Dictionary<string, int> itemByName;
    
    /// <summary>
    /// AddComponent runs Awake, which already assigns instance and calls Init. The inited flag
    /// makes the explicit Init call here return early.
    /// </summary>
    public static IAPController Instance()
    {
		if (instance == null) {
			var iap = new GameObject ("IAPController");
			instance = iap.AddComponent<IAPController> ();
            instance.Init();
		}
		
		return instance;
    }

    /// <summary>
    /// Unity IAP calls this after Initialize succeeds. ready is set last, so Ready() turns true
    /// only once the controller is stored.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions> ();
        // Deferred purchases are only logged. No purchase state changes here.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
            
        Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Log(string.Join(" - ", new[]
                {
                    item.metadata.localizedTitle,
                    item.metadata.localizedDescription,
                    item.metadata.isoCurrencyCode,
                    item.metadata.localizedPrice.ToString(),
                    item.metadata.localizedPriceString
                }));
            }
        }
        
        ready = true;
    }
	
	/// <summary>
	/// Writes to the console and, when a log Text is assigned, appends a line to it.
	/// </summary>
	private void Log(string s) {
		Debug.Log (s);

        if (log == null)
            return;

		log.text += s + "\n";
	}

	/// <summary>
	/// A null object is still sent to Debug.Log but is not appended to the Text.
	/// </summary>
	private void Log(object s) {
		Debug.Log (s);

		if (log == null)
			return;
        
        if (s == null)
            return;

		log.text += s.ToString() + "\n";
	}
	
	/// <summary>
	/// Unity IAP calls this for each purchase. Returning Complete marks the consumable as finished
	/// on every path. The receipt is validated and onPurchaseComplete is called only on Android,
	/// iPhone and OSX players.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Log("Purchased item " + purchasedItem);

        Log("Purchase OK: " + e.purchasedProduct.definition.id);
        
        m_PurchaseInProgress = false;
		
		if(Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer
			|| Application.platform == RuntimePlatform.OSXPlayer) {
			// Local validation is available for GooglePlay and Apple stores
			try {
				var result = validator.Validate(e.purchasedProduct.receipt);
				Log("Receipt is valid. Contents:");
				foreach (IPurchaseReceipt productReceipt in result) {
					Log(productReceipt.productID);
					Log(productReceipt.purchaseDate);
					Log(productReceipt.transactionID);
					
					Log("Calling onPurchaseComplete");

                    // Reset for each receipt, so an unlisted product ID reaches the callback as
                    // -1. For example, "600ballons_discounted" maps to 5.
                    purchasedItem = -1;

                    switch (productReceipt.productID)
                    {
                        case "100ballons":
                            purchasedItem = 0;
                            break;
                        case "600ballons":
                            purchasedItem = 1;
                            break;
                        case "1500ballons":
                            purchasedItem = 2;
                            break;
                        case "3000ballons":
                            purchasedItem = 3;
                            break;
                        case "5000ballons":
                            purchasedItem = 4;
                            break;

                        case "600ballons_discounted":
                            purchasedItem = 5;
                            break;
                        case "1500ballons_discounted":
                            purchasedItem = 6;
                            break;
                        case "3000ballons_discounted":
                            purchasedItem = 7;
                            break;
                    }
                    
                    if (onPurchaseComplete != null)
                        onPurchaseComplete(purchasedItem);
                }
			} catch (Exception ex) {
				// If validation throws, the error is logged and no callback runs, but the purchase
				// is still returned as Complete.
				Log("Invalid receipt, not unlocking content "+ex.ToString());
                return PurchaseProcessingResult.Complete;
			}
		}

		
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Clears the in-progress flag so InitiatePurchase accepts a new request.
	/// </summary>
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		Log("Purchase failed: " + item.definition.id);
        Log(r);

        m_PurchaseInProgress = false;
	}
	
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Log("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Log("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			Log("No products available for purchase!");
			break;
		}
	}
	
	/// <summary>
	/// A second instance removes only its component, not its GameObject, and skips Init.
	/// </summary>
	public void Awake()
	{
		if (instance == null)
		{
                instance = this;
		}
		else if (instance != this)
		{
			Destroy (this);
			return;
		}
        
        if (!inited)
            Init();
	}

    /// <summary>
    /// Products and the validator must be set up before UnityPurchasing.Initialize, because the
    /// store uses the builder and ProcessPurchase uses the validator.
    /// </summary>
    public void Init()
    {
        if (inited)
            return;

        var module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_LICENSE_KEY");

        // The IDs entry gives the Mac App Store its own product ID. Other stores use the base ID.
        builder.AddProduct("100ballons", ProductType.Consumable, new IDs{
                {"100ballons.mac", MacAppStore.Name},
            });

        builder.AddProduct("600ballons", ProductType.Consumable, new IDs{
                    {"600ballons.mac", MacAppStore.Name},
            });

        builder.AddProduct("1500ballons", ProductType.Consumable, new IDs{
                    {"1500ballons.mac", MacAppStore.Name},
            });

        builder.AddProduct("3000ballons", ProductType.Consumable, new IDs{
                    {"3000ballons.mac", MacAppStore.Name},
            });

        builder.AddProduct("5000ballons", ProductType.Consumable, new IDs{
                    {"5000ballons.mac", MacAppStore.Name},
            });


        builder.AddProduct("600ballons_discounted", ProductType.Consumable, new IDs{
                    {"600ballons_discounted.mac", MacAppStore.Name},
            });

        builder.AddProduct("1500ballons_discounted", ProductType.Consumable, new IDs{
                    {"1500ballons_discounted.mac", MacAppStore.Name},
            });

        builder.AddProduct("3000ballons_discounted", ProductType.Consumable, new IDs{
                    {"3000ballons_discounted.mac", MacAppStore.Name},
            });
	
		// Built from the Google Play and Apple tangle data plus the bundle identifier, which
		// receipts are checked against.
		validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
        
        UnityPurchasing.Initialize(this, builder);

        inited = true;
    }
    
    void OnTransactionsRestored(bool success)
    {
        Log("Transactions restored.");
    }
    
    void OnDeferred(Product item)
    {
        Log("Purchase deferred: " + item.definition.id);
    }
    
    public void CheckBuyedProducts() {
        if (m_Controller == null)
            return;

        for (int i = 0; i < m_Controller.products.all.Length; i++)
        {
        }

    }

    /// <summary>
    /// Requires OnInitialized to have run, because m_Controller is read directly. Requests are
    /// ignored while another purchase is in progress or when i is outside products.all.
    /// </summary>
    public void InitiatePurchase(int i)
    {
        Log("Initiate purchase " + i + " " + m_PurchaseInProgress);
        if (m_PurchaseInProgress) return;
        if (i < 0 || i >= m_Controller.products.all.Length) return;

        // This index is logged by ProcessPurchase but then overwritten by the index mapped from
        // the receipt.
        purchasedItem = i;
        m_PurchaseInProgress = true;
        m_Controller.InitiatePurchase(m_Controller.products.all[i]);
    }

    public bool Ready()
    {
        return ready;
    }

    /// <summary>
    /// Returns an empty string for an out-of-range index. Like InitiatePurchase, it needs
    /// m_Controller to be set.
    /// </summary>
    public string GetPrice(int i)
    {
        if (i < 0 || i >= m_Controller.products.all.Length)
            return string.Empty;
        var item = m_Controller.products.all[i];
        return item.metadata.localizedPriceString;
    }
}
