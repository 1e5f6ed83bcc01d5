// Stand-in for the Soomla store (Soomla.Store): the catalogue that the game hands in, BuyItem and the purchase event.
// No market is reachable here: it answers unpaid, and only a test's own call (Market.Pays) makes it pay.
using System;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();

		VirtualCurrency[] GetCurrencies();

		VirtualGood[] GetGoods();

		VirtualCurrencyPack[] GetCurrencyPacks();

		VirtualCategory[] GetCategories();
	}

	public class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		public VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
		{
		}
	}

	public class VirtualCategory
	{
	}

	public class PurchaseWithMarket
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string itemId) : base("No virtual item with ID " + itemId)
		{
		}
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		/// <summary>
		/// Only keeps the assets for BuyItem to search; Soomla's own Initialize also sets up its
		/// store data and market billing, which this stub leaves out.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
		}
	}

	public static class StoreEvents
	{
		public static event Action<PurchasableVirtualItem> OnMarketPurchase;

		internal static void MarketPurchased(PurchasableVirtualItem item)
		{
			OnMarketPurchase?.Invoke(item);
		}
	}

	/// <summary>
	/// The market that BuyItem asks. It answers unpaid; Pays is set only by a test's own call.
	/// </summary>
	public static class Market
	{
		public static bool Pays;

		internal static void Purchase(PurchasableVirtualItem item)
		{
			Console.WriteLine("Market: " + item.PurchaseType.ProductId + (Pays ? " paid" : " not paid"));
			if (Pays)
			{
				StoreEvents.MarketPurchased(item);
			}
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = null;
			if (SoomlaStore.assets != null)
			{
				item = SoomlaStore.assets.GetGoods().Concat<PurchasableVirtualItem>(SoomlaStore.assets.GetCurrencyPacks()).FirstOrDefault(i => i.ItemId == itemId);
			}
			if (item == null)
			{
				throw new VirtualItemNotFoundException(itemId);
			}
			Market.Purchase(item);
		}
	}
}
