// Stand-in for the maker SDK's in-app purchase layer (Alsanor.InAppPurchase.IStore,
// Alsanor.Services.InAppPurchase and its .Configuration). There is no app store on this machine:
// the store offers the products the game configures, and every purchase fails as unavailable,
// so nothing is ever paid for.
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Configuration;
using Promises;
using UnityEngine;

namespace Alsanor.InAppPurchase
{
	public interface IStore
	{
	}
}

namespace Alsanor.Services.InAppPurchase
{
	public enum ProductQueryState
	{
		None,
		InProgress,
		Success,
		LessThanExpected,
		PaymentIsDisabled,
		Failed
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		AppNotKnown,
		NoProductsAvailable
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		Unknown
	}

	public enum PurchaseProcessingResult
	{
		Pending
	}

	public enum TransactionErrorCode
	{
		Unknown,
		ProductNotAvailable,
		PaymentNotAllowed,
		ValidationError
	}

	public delegate void ProductsLoadedEventHandler(Product[] products, ProductQueryState queryState);
	public delegate Promise<bool> ShouldFinishTransactionEventEventHandler(Transaction transaction);
	public delegate void LogNativeMessageEventHandler(LogType type, string message);
	public delegate void TransactionSucceededEventHandler(string productId);
	public delegate void TransactionDeferredEventHandler(string productId);
	public delegate void TransactionCancelledEventHandler(string productId, string message);
	public delegate void TransactionFailedEventHandler(string productId, TransactionErrorCode errorCode, string message);

	public class Product
	{
		public string productId { get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public float priceAmount { get; set; }
		public string priceText { get; set; }
	}

	public class Transaction
	{
		/// <summary>
		/// No setter and no constructor fill this in, so in this stub it is always null, while a
		/// transaction from a store carries the id of the product bought.
		/// </summary>
		public string productId { get; }
	}

	public class PurchaseEventArgs
	{
		/// <summary>
		/// Nothing in this stub sets this, so it is always null.
		/// </summary>
		public Transaction transaction { get; }
	}

	public class PurchaseFailedEventArgs
	{
		public PurchaseFailedEventArgs(Product purchasedProduct, PurchaseFailureReason reason, string message)
		{
			this.purchasedProduct = purchasedProduct;
			this.reason = reason;
			this.message = message;
		}

		public Product purchasedProduct { get; private set; }
		public PurchaseFailureReason reason { get; private set; }
		public string message { get; private set; }
	}

	public interface IStoreController
	{
		List<Product> Products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);
		void OnPurchaseFailed(PurchaseFailedEventArgs e);
	}

	// The older listener calls; the store reports its own messages through it.
	public interface IDeprecatedStoreListener
	{
		void OnLogNativeMessage(LogType type, string message);
	}

	public static class AlsanorPurchasing
	{
		class UnpaidStore : IStoreController
		{
			readonly IStoreListener _listener;

			public UnpaidStore(IStoreListener listener, List<Product> products)
			{
				_listener = listener;
				Products = products;
			}

			public List<Product> Products { get; private set; }

			public void InitiatePurchase(Product product)
			{
				Report("purchase of " + product.productId + " failed: no app store on this machine");
				_listener.OnPurchaseFailed(new PurchaseFailedEventArgs(product, PurchaseFailureReason.PurchasingUnavailable,
					"No app store on this machine"));
			}

			// No purchase ever goes through, so none is pending.
			public void ConfirmPendingPurchase(Product product)
			{
				Report("no pending purchase of " + product.productId + " to confirm");
			}

			internal void Report(string message)
			{
				var deprecated = _listener as IDeprecatedStoreListener;
				if (deprecated != null)
					deprecated.OnLogNativeMessage(LogType.Log, message);
				Debug.Log("[Store] " + message);
			}
		}

		// Offers the products given to the stub store configuration, else one per product id.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var products = builder._configuration._stubProducts;
			if (products == null)
			{
				products = new List<Product>();
				foreach (var id in builder._productIds)
					products.Add(new Product { productId = id });
			}
			var store = new UnpaidStore(listener, products);
			store.Report("offering " + products.Count + " products; purchases are unavailable");
			listener.OnInitialized(store);
		}
	}
}

namespace Alsanor.Services.InAppPurchase.Configuration
{
	public interface IAppleStoreConfiguration
	{
		void SetApplicationUserName(string userName);
	}

	public interface IGooglePlayConfiguration
	{
		void SetPublicKey(string publicKey);
	}

	public interface IStubStoreConfiguration
	{
		void SetProducts(List<Product> products);
	}

	public class ConfigurationBuilder
	{
		internal class StoreConfiguration : IAppleStoreConfiguration, IGooglePlayConfiguration, IStubStoreConfiguration
		{
			internal List<Product> _stubProducts;

			// Only the stub store's products matter here: there is no Apple or Google store.
			public void SetApplicationUserName(string userName)
			{
			}

			public void SetPublicKey(string publicKey)
			{
			}

			public void SetProducts(List<Product> products)
			{
				_stubProducts = products;
			}
		}

		internal readonly List<string> _productIds = new List<string>();
		internal readonly StoreConfiguration _configuration = new StoreConfiguration();

		public void AddConsumableProducts(string[] productIds)
		{
			_productIds.AddRange(productIds);
		}

		public T Configure<T>()
		{
			return (T)(object)_configuration;
		}
	}
}
