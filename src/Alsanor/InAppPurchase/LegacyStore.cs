/*
 * Adapts a purchasing controller to the app's IStore contract. Setup checks the handlers,
 * configures the Apple, Google Play or stub store and starts initialization with this object as
 * listener. OnInitialized or OnInitializedFailed then sets the query state and reports products
 * through the loaded handler. Each purchase given to ProcessPurchase stays pending until the
 * should-finish handler approves it, and is then confirmed. Approved product ids are saved in
 * PlayerPrefs, so a later report for the same product is confirmed without asking again, until
 * OnTransactionSucceeded removes the id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Services.InAppPurchase;
using Promises;
using Alsanor.Services.InAppPurchase.Configuration;

namespace Alsanor.InAppPurchase
{
	public class LegacyStore : IStore, IStoreListener, IDeprecatedStoreListener
	{
		/// <summary>
		/// PlayerPrefs key for the approved product ids, stored as one string joined by
		/// IDS_DELIMITER.
		/// </summary>
		public const string VALIDATED_TRANSACTIONS_PREF_KEY = "ValidatedTransactions";
		private const char IDS_DELIMITER = '|';
		protected ProductQueryState _queryState;
		/// <summary>
		/// Loaded lazily by the validatedTransactions property; read it through that property so
		/// the saved list is loaded first.
		/// </summary>
		protected List<string> _validatedTransactions;
		protected ProductsLoadedEventHandler _productsLoadedEvent;
		protected ShouldFinishTransactionEventEventHandler _shouldFinishTransactionEvent;
		protected LogNativeMessageEventHandler _LogNativeMessageEvent;
		protected TransactionSucceededEventHandler _transactionSucceededEvent;
		protected TransactionDeferredEventHandler _transactionDeferredEvent;
		protected TransactionCancelledEventHandler _transactionCancelledEvent;
		protected TransactionFailedEventHandler _transactionFailedEvent;

		/// <summary>
		/// Set only in OnInitialized and null before then, which is why products and productWithId
		/// return null early.
		/// </summary>
		private IStoreController _storeController;
		/// <summary>
		/// Kept so OnInitialized can compare the returned product count with the requested ids.
		/// </summary>
		private StoreInitData _configuration;

		public LegacyStore()
		{
			_queryState = ProductQueryState.None;
		}

		public Product[] products
		{
			get
			{
				if (_storeController == null)
					return null;

				return _storeController.Products.ToArray();
			}
		}

		public ProductQueryState queryState
		{
			get { return _queryState; }
		}

		protected List<string> validatedTransactions
		{
			get
			{
				if (_validatedTransactions == null)
				{
					string[] idArr = PlayerPrefs.GetString(VALIDATED_TRANSACTIONS_PREF_KEY).Split(IDS_DELIMITER);
					_validatedTransactions = new List<string>(idArr);
				}
				return _validatedTransactions;
			}
		}

		public ProductsLoadedEventHandler ProductsLoadedEvent { set { _productsLoadedEvent = value; } }

		public ShouldFinishTransactionEventEventHandler ShouldFinishTransactionEvent
		{
			set { _shouldFinishTransactionEvent = value; }
		}

		/// <summary>
		/// A product id already approved is confirmed at once inside a promise that resolves to
		/// true. Otherwise the should-finish handler decides, and its result is handled on the main
		/// thread: true saves the id and confirms the purchase; false raises a ValidationError
		/// failure and leaves the purchase unconfirmed.
		/// </summary>
		protected virtual Promise<bool> OnShouldFinishTransaction(Transaction transaction)
		{
			if (validatedTransactions.Contains(transaction.productId))
			{
				return Promise.WithAction(() =>
				{
					_storeController.ConfirmPendingPurchase(productWithId(transaction.productId));
					return true;
				});
			}

			return _shouldFinishTransactionEvent(transaction).QueueOnMainThread(result =>
			{
				if (result)
				{
					validatedTransactions.Add(transaction.productId);
					persistValidatedTransactions();
					_storeController.ConfirmPendingPurchase(productWithId(transaction.productId));
				}
				else
				{
					OnTransactionFailed(transaction.productId, TransactionErrorCode.ValidationError, string.Empty);
				}
			});
		}

		public LogNativeMessageEventHandler LogNativeMessageEvent { set { _LogNativeMessageEvent = value; } }
		public TransactionSucceededEventHandler TransactionSucceededEvent { set { _transactionSucceededEvent = value; } }

		/// <summary>
		/// Removing the id first means the next purchase of this product goes through the
		/// should-finish handler again.
		/// </summary>
		public void OnTransactionSucceeded(string productId)
		{
			validatedTransactions.Remove(productId);
			persistValidatedTransactions();

			_transactionSucceededEvent(productId);
		}

		public TransactionDeferredEventHandler TransactionDeferredEvent
		{
			set { _transactionDeferredEvent = value; }
		}

		protected virtual void OnTransactionDeferred(string productId)
		{
			_transactionDeferredEvent(productId);
		}

		public TransactionCancelledEventHandler TransactionCancelledEvent
		{
			set { _transactionCancelledEvent = value; }
		}

		protected virtual void OnTransactionCancelled(string productId, string message)
		{
			_transactionCancelledEvent(productId, message);
		}

		public TransactionFailedEventHandler TransactionFailedEvent
		{
			set { _transactionFailedEvent = value; }
		}

		protected virtual void OnTransactionFailed(string productId, TransactionErrorCode errorCode, string message)
		{
			_transactionFailedEvent(productId, errorCode, message);
		}

		/// <summary>
		/// Every handler except the log handler is required. The query state becomes InProgress
		/// here and stays so when disableInitialization skips the start.
		/// </summary>
		public virtual void Setup(StoreInitData data)
		{
			if (_productsLoadedEvent == null || _shouldFinishTransactionEvent == null ||
			    _transactionSucceededEvent == null || _transactionFailedEvent == null || _transactionDeferredEvent == null ||
			    _transactionCancelledEvent == null)
			{
				throw new InvalidOperationException(
					"You have to set all event handlers before you can call Setup Method.");
			}

			_configuration = data;

			_queryState = ProductQueryState.InProgress;


			if (data.disableInitialization)
				return;

			var builder = new ConfigurationBuilder();
			builder.AddConsumableProducts(data.productIds);

			// A real store is configured only on an iPhone or Android device outside the editor
			// with forceStubStore false; all other cases use the stub store.
			if (!data.forceStubStore && Application.platform == RuntimePlatform.IPhonePlayer && !Application.isEditor)
			{
				builder.Configure<IAppleStoreConfiguration>().SetApplicationUserName(data.appUserName);
			}
			else if (!data.forceStubStore && Application.platform == RuntimePlatform.Android && !Application.isEditor)
			{
				builder.Configure<IGooglePlayConfiguration>().SetPublicKey(data.publicKey);
			}
			else
			{
				// Stub prices follow the index: ids a, b and c get prices 0, 1 and 2 and price
				// texts $0, $1 and $2.
				List<Product> list = new List<Product>();
				for (int i = 0; i < data.productIds.Length; i++)
				{
					string pIds = data.productIds[i];
					var stubProduct = new Product();
					stubProduct.productId = pIds;
					stubProduct.title = "Title" + pIds;
					stubProduct.description = "Description" + pIds;
					stubProduct.priceAmount = i * 1.0f;
					stubProduct.priceText = "$" + i;
					list.Add(stubProduct);
				}
				builder.Configure<IStubStoreConfiguration>().SetProducts(list);
			}

			AlsanorPurchasing.Initialize(this, builder);
		}

		/// <summary>
		/// A known product starts a purchase; a loaded list without the id raises a
		/// ProductNotAvailable failure; a controller without a product list throws.
		/// </summary>
		public void Purchase(string productId)
		{
			var product = productWithId(productId);
			if (product != null)
			{
				_storeController.InitiatePurchase(product);
			}
			else if (_storeController.Products != null)
			{
				OnTransactionFailed(productId, TransactionErrorCode.ProductNotAvailable, "product does not exist");
			}
			else
			{
				throw new InvalidOperationException("You didn't wait for products to load, or didn't use a product id received from the store. QueryState: " + _queryState + " productId: " + productId);
			}
		}

		private Product productWithId(string productId)
		{
			if (_storeController == null || _storeController.Products == null)
				return null;

			return _storeController.Products.Find(p => p.productId == productId);
		}

		private void persistValidatedTransactions()
		{
			// The whole list is rewritten each time; product ids must not contain IDS_DELIMITER or
			// they split apart when read back.
			string idString = string.Join(IDS_DELIMITER.ToString(), validatedTransactions.ToArray());
			PlayerPrefs.SetString(VALIDATED_TRANSACTIONS_PREF_KEY, idString);
		}

		public void OnInitialized(IStoreController controller)
		{
			_storeController = controller;
			// Fewer products than requested is not a failure: 5 ids and 4 products give
			// LessThanExpected, 5 or more give Success.
			if (controller.Products.Count < _configuration.productIds.Length)
			{
				_queryState = ProductQueryState.LessThanExpected;
			}
			else
			{
				_queryState = ProductQueryState.Success;
			}


			_productsLoadedEvent(_storeController.Products.ToArray(), _queryState);
		}

		public void OnInitializedFailed(InitializationFailureReason error)
		{
			// Reasons not listed leave the query state unchanged, normally InProgress from Setup.
			switch (error)
			{
				case InitializationFailureReason.PurchasingUnavailable:
					_queryState = ProductQueryState.PaymentIsDisabled;
					break;
				case InitializationFailureReason.AppNotKnown:
					_queryState = ProductQueryState.Failed;
					break;
				case InitializationFailureReason.NoProductsAvailable:
					_queryState = ProductQueryState.Failed;
					break;
			}
			// Products are null on failure, so handlers must rely on the query state.
			_productsLoadedEvent(null, _queryState);
		}

		/// <summary>
		/// Returns Pending; ConfirmPendingPurchase in OnShouldFinishTransaction completes the
		/// purchase once approval arrives.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			OnShouldFinishTransaction(e.transaction).QueueOnMainThread((r) =>
			{
			});

			return PurchaseProcessingResult.Pending;
		}

		public void OnPurchaseFailed(PurchaseFailedEventArgs e)
		{
			// Cancellation raises the cancelled event; declined, pending or unavailable products
			// become PaymentNotAllowed, store unavailability ProductNotAvailable, a bad signature
			// ValidationError, anything else Unknown.
			switch (e.reason)
			{
				case PurchaseFailureReason.UserCancelled:
					OnTransactionCancelled(e.purchasedProduct.productId, e.message);
					break;

				case PurchaseFailureReason.ExistingPurchasePending:
				case PurchaseFailureReason.ProductUnavailable:
				case PurchaseFailureReason.PaymentDeclined:
					OnTransactionFailed(e.purchasedProduct.productId, TransactionErrorCode.PaymentNotAllowed, e.message);
					break;

				case PurchaseFailureReason.PurchasingUnavailable:
					OnTransactionFailed(e.purchasedProduct.productId, TransactionErrorCode.ProductNotAvailable, e.message);
					break;

				case PurchaseFailureReason.SignatureInvalid:
					OnTransactionFailed(e.purchasedProduct.productId, TransactionErrorCode.ValidationError, e.message);
					break;

				case PurchaseFailureReason.Unknown:
				default:
					OnTransactionFailed(e.purchasedProduct.productId, TransactionErrorCode.Unknown, e.message);
					break;
			}
		}

		public void OnLogNativeMessage(LogType type, string message)
		{
			// Optional, unlike the handlers Setup checks.
			if (_LogNativeMessageEvent != null)
				_LogNativeMessageEvent(type, message);
		}

		public void OnPurchaseDeferred(string productId)
		{
			OnTransactionDeferred(productId);
		}
	}
}
