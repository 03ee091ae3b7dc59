/*
 * Connects the game's IapProduct data to Unity IAP. Start takes the product list from GameData,
 * builds lookups keyed by IapKey, registers every product as consumable under its IapKey, and
 * hands the builder to UnityPurchasing. Once the store calls OnInitialized, localized prices are
 * copied back onto the IapProduct objects and BuyProduct can start purchases. Purchase outcomes
 * are not returned to callers; they are posted as "iap_event" notifications through EventCenter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using ZendaRa;

namespace ZendaRa
{
    public class XJIAPManager : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes
        /// and after it is destroyed; a later instance overwrites it.
        /// </summary>
        private static XJIAPManager instance;
        private IStoreController controller;
        private IExtensionProvider extensions;

        private List<IapProduct> iapProductDataList;
        /// <summary>
        /// Keyed by the game's product Id; BuyProduct turns its argument into the store id through
        /// this map.
        /// </summary>
        private Dictionary<string, IapProduct> iapIdProductDataDictionary;
        /// <summary>
        /// Keyed by IapKey, which is the id registered with the store, so OnInitialized can find
        /// the IapProduct behind each store product.
        /// </summary>
        private Dictionary<string, IapProduct> iapKeyToProductDataDictionary;
        /// <summary>
        /// Maps a store id back to the game's Id for ProcessPurchase.
        /// </summary>
        private Dictionary<string, string> iapKeyToIapIdDictionary;

        public static XJIAPManager Instance
        {
            get
            {
                return instance;
            }
        }

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        void Start()
        {
			// controller and extensions are set only by OnInitialized, so this skips registering
			// again once the store has reported in.
			if (IsInitialized())
			{
				return;
			}
			
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			iapProductDataList = GameData.Instance.iapProductList;
			iapIdProductDataDictionary = GameData.Instance.iapProductDictionary;
			// ToDictionary throws if two products share an IapKey, which stops Start before
			// UnityPurchasing.Initialize is reached.
			iapKeyToProductDataDictionary = iapProductDataList.ToDictionary((IapProduct dd) => dd.IapKey, (IapProduct dd) => dd);
			iapKeyToIapIdDictionary = iapProductDataList.ToDictionary((IapProduct dd) => dd.IapKey, (IapProduct dd) => dd.Id);
			for (int i = 0; i < iapProductDataList.Count; ++i)
			{
				IapProduct product = iapProductDataList[i];
				// The IapKey doubles as the store-specific id for Google Play and the Mac App
				// Store, so the ids in those stores must equal it.
				builder.AddProduct(product.IapKey, ProductType.Consumable, new IDs()
				{
					{ product.IapKey, GooglePlay.Name },
					{ product.IapKey, MacAppStore.Name },
				});
			}
			
			// Initialization is asynchronous; the store later calls OnInitialized or
			// OnInitializeFailed on this listener.
			UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return controller != null && extensions != null;
        }

        /// <summary>
        /// productId is the game's Id, not the IapKey. An Id missing from GameData's dictionary
        /// throws KeyNotFoundException before any store call. Before OnInitialized, the call only
        /// logs.
        /// </summary>
        public void BuyProduct(string productId)
        {
			if (IsInitialized())
			{
                Product product = controller.products.WithID(iapIdProductDataDictionary[productId].IapKey);

				// product is available to purchase
				if (product != null && product.availableToPurchase)
				{
					Debugx.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					controller.InitiatePurchase(product);
				}
				else
                {
					Debugx.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else
			{
				Debugx.Log("BuyProductID FAIL. Not initialized.");
			}
        }
		
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
            this.controller = controller;
			this.extensions = extensions;

            // Writes into the IapProduct objects shared with GameData, so the localized prices
            // show up wherever those objects are read.
            foreach (var product in controller.products.all)
			{
                if (iapKeyToProductDataDictionary.ContainsKey(product.definition.id))
                {
                    IapProduct data = iapKeyToProductDataDictionary[product.definition.id];
                    data.Price = (float)(product.metadata.localizedPrice);
                    data.PriceTag = product.metadata.localizedPriceString;
                }
                else
                {
                    Debugx.LogError("iap product List not contain this key:" + product.definition.id);
                }
            }
			
			// On iOS and macOS, transactions are restored right after initialization, and a
			// successful restore is announced as "non_consumable_restore".
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
			{
				var appleExt = extensions.GetExtension<IAppleExtensions>();
				appleExt.RestoreTransactions(delegate(bool result)
				{
					if (result)
					{
						EventCenter.Instance.PostNotification("non_consumable_restore", this, null);
					}
				});
			}
			else
            {
				Debugx.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
        }

        /// <summary>
        /// Failure is ignored, so controller stays null and BuyProduct keeps logging that it is not
        /// initialized.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // An id not in the map throws KeyNotFoundException. Returning Complete tells Unity IAP
            // the purchase is finished, so it is not delivered again.
            string name = iapKeyToIapIdDictionary[e.purchasedProduct.definition.id];
			EventCenter.Instance.PostNotification("iap_event", this, new IapEventArgs(true, name));
			return PurchaseProcessingResult.Complete;
  		}
        
        public void OnPurchaseFailed(Product product, PurchaseFailureReason p)
        {
            // The failure carries the store product id, which is the IapKey.
            EventCenter.Instance.PostNotification("iap_event", this, new IapEventArgs(false, product.definition.id));
        }
    }
}
