/*
 * Ad placement, gender targeting and in-app purchase contracts: a custom processor is handed a
 * purchase and reports a PurchaseResolutionType back through RecordResolution, while a default
 * processor checks SKUs and finishes completed results.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
		Center = 6,
	}

	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2,
	}

	public interface ICustomInAppPurchase
	{
		string ProductId { get; }

		/// <summary>
		/// The resolution records how the purchase ended, from Failure (0) to InvalidProduct (3).
		/// </summary>
		void RecordResolution(PurchaseResolutionType resolution);
	}

	public interface ICustomInAppPurchaseProcessor
	{
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}

	public interface IDefaultInAppPurchaseProcessor
	{
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		bool IsValidPurchase(string sku);

		string AndroidPublicKey { get; }
	}

	public interface IInAppPurchaseResult
	{
		string ProductId { get; }

		void FinishPurchase();
	}

	public enum NativeAdType
	{
		CustomTemplate = 0,
	}

	public enum PurchaseResolutionType
	{
		Failure = 0,
		Success = 1,
		Cancelled = 2,
		InvalidProduct = 3,
	}
}
