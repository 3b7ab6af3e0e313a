using Soomla.Store;


/// <summary>
/// Coin pack definitions for Soomla; pack item ids must equal the cases handled in
/// onMarketPurchase.
/// </summary>
public class Store : IStoreAssets {
	
	public int GetVersion() {
		// Soomla compares this number with its stored value to decide whether to reload these
		// asset definitions.
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		
		return new VirtualCurrency[] {COIN_CURRENCY};
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[0];
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {THOUSAND_COINS, THREE_THOUSAND_COINS, TEN_THOUSAND_COINS};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] {GENERAL_CATEGORY};
	}
	
	public const string COIN_CURRENCY_ITEM_ID = "Coin";
	
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "Coins",															// name
		string.Empty,														// description
        COIN_CURRENCY_ITEM_ID												// item id
    );
	
	/// <summary>
	/// Product id in the platform store; it differs from the in-game item id "1000Coins".
	/// </summary>
	public const string THOUSAND_COINS_ID = "coins1000";						// id
	// Packs for virtual currencies
	public static VirtualCurrencyPack THOUSAND_COINS = new VirtualCurrencyPack (
        "1000 Coins",														// name
        string.Empty,														// description
        "1000Coins",														// item id
        1000,																// number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,												// the currency associated with this pack
		new PurchaseWithMarket(THOUSAND_COINS_ID, .99)						// purchase type
	);
	
	public const string THREE_THOUSAND_COINS_ID = "coins3000";				// id
	// Packs for virtual currencies
	public static VirtualCurrencyPack THREE_THOUSAND_COINS = new VirtualCurrencyPack (
        "3000 Coins",														// name
        string.Empty,														// description
        "3000Coins",														// item id
        3000,																// number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,												// the currency associated with this pack
		new PurchaseWithMarket(THREE_THOUSAND_COINS_ID, 1.99)				// purchase type
	);
	
	public const string TEN_THOUSAND_COINS_ID = "coins10000";				// id
	// Packs for virtual currencies
	public static VirtualCurrencyPack TEN_THOUSAND_COINS = new VirtualCurrencyPack (
        "10000 Coins",														// name
        string.Empty,														// description
        "10000Coins",														// item id
        10000,																// number of currencies in the pack
        COIN_CURRENCY_ITEM_ID,												// the currency associated with this pack
		new PurchaseWithMarket(TEN_THOUSAND_COINS_ID, 4.99)					// purchase type
	);
	
	// Category definitions for the store
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory (
        "General", new System.Collections.Generic.List<string>(new string[] {})
    );
}
