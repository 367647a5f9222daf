/*
 * Opens the coin shop for a reason: it starts the payment funnel with the item that sent the
 * player there (hci), the kind of transaction (hct) and the item's id (iid), then shows the shop
 * screen, loading it unless it is open already.
 */
public static class UIScreenShop
{
	private const string SHOP_PATH = ContentConstants.UI_SCREEN_PATH + "/CurrencyShop";

	public static UIScreen Open(string hci, Tracker.HCT hct, string iid = null)
	{
		PaymentFunnelTracker.CreateFunnel(hci, hct.ToString(), iid);
		return UIScreenLoader.LoadIfNotAlreadyPresent<ShopController>(SHOP_PATH);
	}
}
