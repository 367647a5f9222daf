/*
 * The game's side of in-app purchases. Init sets the store up with the products of the currency
 * shop config and wires its events; the service's state (connecting, connected, failed) and each
 * purchase's progress and outcome go to its listener, the open shop. A transaction is finished
 * only once the receipt validation server has validated its receipt, and a finished purchase
 * credits the product's coins.
 */
using System.Linq;
using Alsanor.InAppPurchase;
using Alsanor.PaymentService;
using Alsanor.Services.InAppPurchase;
using Promises;

public class PaymentService
{
	private static PaymentService _instance;

	public static PaymentService instance
	{
		get { return _instance ?? (_instance = new PaymentService()); }
	}

	private ShopConfig _shopConfig;
	private LegacyStore _store;
	private IPaymentServiceListener _listener = new NullPaymentServiceListener();

	public PaymentServiceState state { get; private set; }

	/// <summary>
	/// Who hears about the service's state and the purchases; null means no one.
	/// </summary>
	public IPaymentServiceListener listener
	{
		set { _listener = value ?? new NullPaymentServiceListener(); }
	}

	/// <summary>
	/// The configured products on sale that the store offers, in config order.
	/// </summary>
	public ShopProduct[] availableProducts
	{
		get
		{
			if (state != PaymentServiceState.Connected)
				return new ShopProduct[0];
			return _shopConfig.Where(p => p.isAvailable && GetStoreProduct(p) != null).ToArray();
		}
	}

	public void Init(ShopConfig shopConfig)
	{
		_shopConfig = shopConfig;
		_store = (LegacyStore)Store.GetStore();
		_store.ProductsLoadedEvent = OnProductsLoaded;
		_store.ShouldFinishTransactionEvent = ValidateTransaction;
		_store.TransactionSucceededEvent = OnTransactionSucceeded;
		_store.TransactionDeferredEvent = productId => SetPurchaseState(PurchaseState.Deferred, productId);
		_store.TransactionCancelledEvent = (productId, message) => SetPurchaseState(PurchaseState.Cancelled, productId, message);
		_store.TransactionFailedEvent = (productId, errorCode, message) => SetPurchaseState(PurchaseState.Failed, productId, errorCode + ": " + message);
		_store.LogNativeMessageEvent = (type, message) => NLog.Log.Debug("Store: " + message);
		Connect();
	}

	/// <summary>
	/// Asks the store for the products; the shop retries this after a failed connection.
	/// </summary>
	public void Connect()
	{
		SetState(PaymentServiceState.Connecting);
		_store.Setup(new StoreInitData
		{
			productIds = _shopConfig.Select(p => p.productId.ForCurrentPlatform).ToArray(),
			publicKey = BundleInfo.googlePlayLicenseKey
		});
	}

	public Product GetStoreProduct(ShopProduct product)
	{
		var products = _store != null ? _store.products : null;
		return products == null ? null : products.FirstOrDefault(p => p.productId == product.productId.ForCurrentPlatform);
	}

	public void Purchase(string productId)
	{
		if (state != PaymentServiceState.Connected)
		{
			SetPurchaseState(PurchaseState.Failed, productId, "the store is not connected");
			return;
		}
		SetPurchaseState(PurchaseState.InProgress, productId);
		_store.Purchase(productId);
	}

	private void OnProductsLoaded(Product[] products, ProductQueryState queryState)
	{
		var connected = queryState == ProductQueryState.Success || queryState == ProductQueryState.LessThanExpected;
		SetState(connected ? PaymentServiceState.Connected : PaymentServiceState.ConnectionFailed);
	}

	private Promise<bool> ValidateTransaction(Transaction transaction)
	{
		var validation = ReceiptValidation.Validate(transaction);
		validation.OnFulfilled += valid => SetPurchaseState(valid ? PurchaseState.ValidatedTransaction : PurchaseState.InvalidTransaction, transaction.productId);
		return validation;
	}

	private void OnTransactionSucceeded(string productId)
	{
		var product = _shopConfig.FirstOrDefault(p => p.productId.ForCurrentPlatform == productId);
		if (product != null)
			Pools.meta.AddCurrency(product.amount);
		SetPurchaseState(PurchaseState.Successful, productId);
	}

	private void SetState(PaymentServiceState newState)
	{
		state = newState;
		_listener.OnPaymentServiceStateChanged(newState);
	}

	private void SetPurchaseState(PurchaseState purchaseState, string productId, string message = null)
	{
		_listener.OnPurchaseStateChanged(purchaseState, productId, message);
	}
}
