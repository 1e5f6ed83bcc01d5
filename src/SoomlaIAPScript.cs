/*
 * Defines the store catalogue given to the Soomla store through IStoreAssets: one virtual
 * currency, one lifetime good sold through the market, and one market-bought pack that adds 10 of
 * that currency. The static fields hold the items, and each Get method returns them as arrays.
 */
using UnityEngine;
using Soomla.Store;
public class SoomlaIAPScript: MonoBehaviour, IStoreAssets 
{
	
	/// <summary>
	/// Always 0, so the catalogue reports the same version whatever items are listed below.
	/// </summary>
	public int GetVersion() {
		return 0;
	}
	
	/** Virtual Currency **/
	public static VirtualCurrency COINS = new VirtualCurrency(
		"Coins",															// Name
		"My Coins" 											// Description
		,"coins_id" 										// Item ID
		);
	
	/** Lifetime VG **/
	
	public static string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
	/// <summary>
	/// A lifetime good is owned once bought; it is priced at 2.99 through the market rather than in
	/// coins.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
        "Unlock All Cars", 											// Name
        "Lets unlock everything and have more fun with this game!", 						// Description
		NO_ADS_LIFETIME_PRODUCT_ID, 						// Product ID
		new PurchaseWithMarket("com.pelritia.extreme.chained.car.driving.unlockall", 2.99));	
	
	/** Currency Packs **/
	
	public static string COINS_ID = "coins_id";
	public static string COINS_PACK10_ID = "coins10_ID";
    /// <summary>
    /// The pack's currency ID must match the item ID given to COINS ("coins_id") for its 10 coins
    /// to be credited to that currency.
    /// </summary>
    public static VirtualCurrencyPack COINS10 = new VirtualCurrencyPack( 
        "10 Pack",													// Name
        "10 coins", 										// Description
		COINS_PACK10_ID, 									// Product ID
		10, 												// Number of currencies in the pack
		COINS_ID, 											// Currency ID
		new PurchaseWithMarket("com.game.pack10", 0.99)); 						// Purchase type	
	
	
	/** Categories **/
	
	public VirtualCategory[] GetCategories() {
		// No categories are defined, so an empty array is returned rather than null.
		return new VirtualCategory[]{};
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{COINS};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{NO_ADS_LTVG};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{COINS10};
	}


}
