/*
 * The coin shop screen, opened through UIScreenShop. It lists the coin products the store offers,
 * one button each (named after the product, labelled with its coins, the store's price and its
 * tag), and buys a product when its button is tapped. While open it is the payment service's
 * listener: the status line shows the store's state and a purchase's outcome, and each step goes
 * to the payment funnel, which closing ends.
 */
using System.Collections.Generic;
using Alsanor.PaymentService;
using TMPro;
using UnityEngine.UI;

public class ShopController : UIScreen, IPaymentServiceListener
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI statusText;
	public Button closeButton;
	public Button retryButton;
	public Button productButtonPrototype;

	private readonly List<Button> _productButtons = new List<Button>();

	public override bool isPopup
	{
		get { return true; }
	}

	public override void Init()
	{
		title.SetText(Localization.shopTitle);
		productButtonPrototype.gameObject.SetActive(false);
		closeButton.onClick.AddListener(Close);
		retryButton.onClick.AddListener(PaymentService.instance.Connect);
		onAndroidBackButton += HandleBackButton;

		PaymentService.instance.listener = this;
		OnPaymentServiceStateChanged(PaymentService.instance.state);
	}

	public void OnPaymentServiceStateChanged(PaymentServiceState state)
	{
		PaymentFunnelTracker.TrackPaymentServiceState(state);

		var connected = state == PaymentServiceState.Connected;
		var failed = state == PaymentServiceState.ConnectionFailed;
		statusText.SetText(connected ? string.Empty : failed ? Localization.shopConnectionFailed : Localization.shopLoading);
		retryButton.gameObject.SetActive(failed);
		ShowProducts();
	}

	public void OnPurchaseStateChanged(PurchaseState state, string productId = null, string message = null)
	{
		PaymentFunnelTracker.TrackPurchaseState(state, productId, message);

		switch (state)
		{
			case PurchaseState.Successful:
				statusText.SetText(Localization.shopPurchaseSuccessful);
				break;
			case PurchaseState.Deferred:
				statusText.SetText(Localization.shopPurchaseDeferred);
				break;
			case PurchaseState.Failed:
				statusText.SetText(Localization.shopPurchaseFailedText);
				break;
		}
	}

	private void ShowProducts()
	{
		foreach (var button in _productButtons)
			Destroy(button.gameObject);
		_productButtons.Clear();

		foreach (var product in PaymentService.instance.availableProducts)
		{
			var productId = product.productId.ForCurrentPlatform;
			var button = Instantiate(productButtonPrototype, productButtonPrototype.transform.parent);
			button.name = productId;
			button.gameObject.SetActive(true);
			button.onClick.AddListener(() => Buy(productId));

			var label = button.GetComponentInChildren<TextMeshProUGUI>(true);
			if (label != null)
				label.SetText(GetLabel(product));
			_productButtons.Add(button);
		}
	}

	private static string GetLabel(ShopProduct product)
	{
		var label = product.amount + "  " + PaymentService.instance.GetStoreProduct(product).priceText;
		if (product.bestPrice)
			label += "  " + Localization.shopBestdeal;
		else if (product.popular)
			label += "  " + Localization.shopMostpopular;
		return label;
	}

	private void Buy(string productId)
	{
		PaymentFunnelTracker.TrackProductClicked(productId);
		PaymentService.instance.Purchase(productId);
	}

	private void HandleBackButton()
	{
		if (IsBackButtonReciever())
			Close();
	}

	private void Close()
	{
		onAndroidBackButton -= HandleBackButton;
		PaymentService.instance.listener = null;
		PaymentFunnelTracker.Close();
		Pools.meta.AddSoundEffect(SoundEffectName.UIPopupClose);
		CloseScreen();
	}
}
