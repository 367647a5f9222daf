/*
 * When its object starts, builds a fixed list of five currency offers and writes it as indented
 * JSON to currency_shop.json in the process's working directory, replacing any earlier file.
 */
using Newtonsoft.Json;
using System.IO;
using UnityEngine;

public class CurrencyShopTest : MonoBehaviour
{
	private void Start()
	{
		var config = new ShopConfig {
			new ShopProduct {
				// iconId runs 1 to 5 in offer order; popular and bestPrice are each set on one
				// offer only.
				productId = new PlatformSpecificString { Android = "com.example.SagaAdventure.currency.140", iOS = "com.example.SagaAdventure.currency.140" },
				iconId = 1,
				amount = 140
			},
			new ShopProduct
			{
				productId = new PlatformSpecificString { Android = "com.example.SagaAdventure.currency.700", iOS = "com.example.SagaAdventure.currency.700" },
				iconId = 2,
				amount = 800,
				popular = true
			},
			new ShopProduct
			{
				productId = new PlatformSpecificString { Android = "com.example.SagaAdventure.currency.1400", iOS = "com.example.SagaAdventure.currency.1400" },
				iconId = 3,
				amount = 1700
			},
			new ShopProduct
			{
				productId = new PlatformSpecificString { Android = "com.example.SagaAdventure.currency.3500", iOS = "com.example.SagaAdventure.currency.3500" },
				iconId = 4,
				amount = 4500
			},
			new ShopProduct
			{
				productId = new PlatformSpecificString { Android = "com.example.SagaAdventure.currency.7000", iOS = "com.example.SagaAdventure.currency.7000" },
				iconId = 5,
				amount = 9500,
				bestPrice = true
			}
		};
		File.WriteAllText("currency_shop.json", JsonConvert.SerializeObject(config, Formatting.Indented));
	}
}
