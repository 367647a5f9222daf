/// <summary>
/// Shop product data: an icon id, store identifiers per platform, amount, euro price, and popular,
/// best-price and availability flags, with availability defaulting to true.
/// </summary>
public struct PlatformSpecificString
{
	public string Android;
	public string iOS;


	public string ForCurrentPlatform
	{
		get {
			return Android;
		}
	}

	override public string ToString()
	{
		return string.Format("[PlatformSpecificString: Android=\"{0}\", iOS=\"{1}\"]", Android, iOS);
	}
}

public class ShopProduct
{
	public int iconId;

	public PlatformSpecificString productId;
	public int amount;
	public double priceEUR;
	public bool popular;
	public bool bestPrice;
	public bool isAvailable = true;
}
