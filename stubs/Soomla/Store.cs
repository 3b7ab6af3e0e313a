// Stand-in for the Soomla store: it keeps the game's store assets and asks a market that answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soomla {
	/// <summary>The platform market. It never takes payment; only a test's own call makes it pay.</summary>
	public static class Market {
		static bool pays;
		public static void PayForTest(bool value) { pays = value; }
		internal static void Clear() { pays = false; }

		internal static bool Purchase(string productId, double price) {
			Console.WriteLine("market: " + productId + " " + price.ToString(CultureInfo.InvariantCulture));
			return pays;
		}
	}
}

namespace Soomla.Highway {
	public static class SoomlaHighway {
		public static bool Initialized;
		public static void Initialize() { Initialized = true; }
	}
}

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class PurchaseType {
	}

	public class PurchaseWithMarket : PurchaseType {
		public string ProductId;
		public double Price;
		public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
	}

	public class VirtualItem {
		public string Name, Description, ItemId;
		public VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;
		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualCategory {
		public string Name;
		public List<string> GoodItemIds;
		public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
	}

	public static class SoomlaStore {
		internal static IStoreAssets assets;
		public static bool IabServiceStarted;

		public static void Initialize(IStoreAssets storeAssets) { assets = storeAssets; }
		public static void StartIabServiceInBg() { IabServiceStarted = true; }

		internal static void Clear() {
			assets = null;
			IabServiceStarted = false;
			Highway.SoomlaHighway.Initialized = false;
			Market.Clear();
			StoreEvents.OnMarketPurchase = delegate { };
			StoreEvents.OnMarketRefund = delegate { };
		}
	}

	public static class StoreInventory {
		public static void BuyItem(string itemId) {
			List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>(SoomlaStore.assets.GetCurrencyPacks());
			items.AddRange(SoomlaStore.assets.GetGoods());
			PurchasableVirtualItem item = items.Find(i => i.ItemId == itemId);
			// An unknown id throws ArgumentException here; Soomla throws its own
			// VirtualItemNotFoundException.
			if(item == null) throw new ArgumentException("No store item with id " + itemId);
			// Soomla sends market items to the platform's billing flow and reports the outcome
			// later through events; here Market answers at once, and a refused payment raises no
			// event.
			if(item.PurchaseType is PurchaseWithMarket market && Market.Purchase(market.ProductId, market.Price)) {
				StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
			}
		}
	}
}
