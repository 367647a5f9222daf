/*
 * Buying coins in the shop opened from the world map: the store here answers unpaid, so the
 * purchase fails, the shop says so and no coins are added.
 */
using Xunit;
using static GameStart;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class PaymentServiceTests
{
    [Fact]
    public void ACoinPurchaseInTheShopIsRefused()
    {
        StartOnWorldMap(NewSaveFolder());
        var coins = Pools.meta.GetResource(ResourceType.Currency);

        Click(Object.FindObjectOfType<CurrencyShopButtonBehaviour>());
        var shop = Object.FindObjectOfType<ShopController>();
        Click(shop.transform.Find(ConfigService.GetConfig<ShopConfig>()[0].productId.ForCurrentPlatform));

        Assert.Equal(Localization.shopPurchaseFailedText, shop.statusText.text);
        Assert.Equal(coins, Pools.meta.GetResource(ResourceType.Currency));
    }
}
