// Stand-in for Unity IAP (UnityEngine.Purchasing and .Security): a billing service is not rebuilt.
// Initialize answers OnInitialized with the products the builder added, each with a price string;
// InitiatePurchase answers unpaid (OnPurchaseFailed). Only a test's own call to
// StoreStandIn.PayNextPurchase makes the next purchase pay: ProcessPurchase then gets a receipt
// that the CrossPlatformValidator stand-in reads back. The tangles hold no key data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public interface IStoreConfiguration { }

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
		public decimal localizedPrice { get; internal set; }
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal Product[] items;

		public Product[] all { get { return items; } }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, string store) { ids[store] = id; }

		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public static class MacAppStore
	{
		public const string Name = "MacAppStore";
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)this; }

		public void SetPublicKey(string key) { }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StoreStandIn(listener, builder.products);
			// Calls OnInitialized at once with every added product and never calls
			// OnInitializeFailed, unlike Unity IAP, which answers later, once the store replies.
			listener.OnInitialized(store, store);
		}
	}

	// The store: prices are made up from the amount in the product's id.
	public class StoreStandIn : IStoreController, IExtensionProvider, IAppleExtensions
	{
		static bool payNext;
		static int transactions;
		readonly IStoreListener listener;
		readonly ProductCollection collection = new ProductCollection();

		internal StoreStandIn(IStoreListener listener, List<ProductDefinition> definitions)
		{
			this.listener = listener;
			collection.items = definitions.Select(d => new Product
			{
				definition = d,
				metadata = Metadata(d.id),
			}).ToArray();
		}

		static ProductMetadata Metadata(string id)
		{
			string digits = new string(id.TakeWhile(char.IsDigit).ToArray());
			// Unlike Unity IAP, whose prices come from the store, the price is the id's leading
			// digits read as cents, halved when the id contains "discounted", minus one cent, so
			// "499gems" gives 4.99 - 0.01 = 4.98 and an id with no leading digits gives 0.99.
			decimal price = Math.Round((digits.Length == 0 ? 100 : int.Parse(digits)) / 100m * (id.Contains("discounted") ? 0.5m : 1m) - 0.01m, 2);
			return new ProductMetadata
			{
				localizedTitle = id,
				localizedDescription = id,
				isoCurrencyCode = "USD",
				localizedPrice = price,
				localizedPriceString = "$" + price.ToString(System.Globalization.CultureInfo.InvariantCulture),
			};
		}

		// For tests only: the next purchase is paid.
		public static void PayNextPurchase() { payNext = true; }

		public ProductCollection products { get { return collection; } }

		public void InitiatePurchase(Product product)
		{
			if (!payNext)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			payNext = false;
			transactions++;
			product.receipt = Security.StandInReceipt.Write(product.definition.id, "T" + transactions, DateTime.UtcNow);
			// The Complete or Pending result is ignored, unlike Unity IAP, which keeps a Pending
			// purchase open until it is confirmed.
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string transactionID { get; }
		string productID { get; }
		DateTime purchaseDate { get; }
	}

	class StandInReceipt : IPurchaseReceipt
	{
		public string transactionID { get; set; }
		public string productID { get; set; }
		public DateTime purchaseDate { get; set; }

		const string Store = "StandInStore";

		internal static string Write(string product, string transaction, DateTime date)
		{
			return string.Join("|", Store, product, transaction, date.Ticks.ToString());
		}

		internal static StandInReceipt Read(string receipt)
		{
			string[] p = (receipt ?? "").Split('|');
			if (p.Length != 4 || p[0] != Store || !long.TryParse(p[3], out long ticks))
				throw new IAPSecurityException("receipt not from the store");
			return new StandInReceipt { productID = p[1], transactionID = p[2], purchaseDate = new DateTime(ticks, DateTimeKind.Utc) };
		}
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		// Reads back the stand-in store's receipt; anything else is invalid.
		public IPurchaseReceipt[] Validate(string unityIAPReceipt) { return new IPurchaseReceipt[] { StandInReceipt.Read(unityIAPReceipt) }; }
	}

	// No key data.
	public static class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public static class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}
}
