/*
 * Drives a vehicle selection screen. The arrows step selectedCar between 1 and maxVehicles,
 * CarStatus and ViewVehicle then refresh the buttons, lock badges and visible model, and
 * PurchaseVehicle spends the coin balance kept in PlayerPrefs. Ownership is saved in PlayerPrefs
 * keys Car<n>Status (1 = owned) and vehiclesUnlocked, so it carries over between visits. A Soomla
 * purchase of the no-ads product arrives through the OnMarketPurchase event and unlocks
 * everything; the handler is subscribed in Start and removed in OnDestroy. NextButton writes
 * carChosed and loads the gameplay scene only for an owned vehicle.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System.Collections;
using ChartboostSDK;
using UnityEngine.SceneManagement;
using Soomla.Store;


public class vehiclePurchasing1: MonoBehaviour {

	public GameObject loadingSCreen;
	public GameObject NotEnoughCashDialog;

	/// <summary>
	/// Lock badges indexed by vehicle number minus one; CarStatus moves entries 1 to 9, so the
	/// array needs at least ten.
	/// </summary>
	public GameObject[] locks;

	public Text[] vehiclesPrice_text;
	public GameObject[] vehicles;

	/// <summary>
	/// Cached copy of the coins PlayerPrefs value; each spend writes both, so they stay equal.
	/// </summary>
	int coins;
	public Text coins_text;

	/// <summary>
	/// 1-based number of the vehicle on screen; every array lookup subtracts one.
	/// </summary>
	int selectedCar=1;

	/// <summary>
	/// Highest selectedCar value; RightArrow hides itself when it reaches this.
	/// </summary>
	public int maxVehicles;

	public GameObject right_Arrow;
	public GameObject left_Arrow;


	public GameObject nextButton;
	public GameObject buyButton;

	public GameObject PurchasingPanel;
	public GameObject LevelSelectionPanel;

	public GameObject UnlockButton;


	void Start () {

		// The catalogue is handed to the store once a run; soomlaInit lives on across scene loads.
		if (!GameConstant.soomlaInit)
		{
			SoomlaStore.Initialize (gameObject.AddComponent<SoomlaIAPScript> ());
			GameConstant.soomlaInit = true;
		}
		StoreEvents.OnMarketPurchase += onMarketPurchase;

		// Vehicle 1 is marked owned on every start, so it can be played without buying.
		PlayerPrefs.SetInt ("Car1Status", 1);

		// A stored 2 means UnLockEveryThing has already run; the default of 1 leaves both buttons
		// showing.
		if(PlayerPrefs.GetInt("UnlockButton",1)==2)
		{
			UnlockButton.SetActive(false);
			buyButton.SetActive(false);
		}


		coins = PlayerPrefs.GetInt ("coins", 0);
		coins_text.text = coins.ToString ();

		// Resets the chosen vehicle to 1 each time the screen opens, matching selectedCar's
		// starting value.
		PlayerPrefs.SetInt ("carChosed",1);

		vehiclesUnlocked ();
	}

	public void vehiclesUnlocked()
	{
		// locks needs at least this many entries, which is 10 after UnLockEveryThing.
		int unlockedVehicles = PlayerPrefs.GetInt ("vehiclesUnlocked",1);
		for (int i = 0; i < unlockedVehicles; i++) {
			locks [i].SetActive (false);
		}
	}

	#region newVehicles

	public void PurchaseVehicle()
	{
		// The price is read before the guard, so vehicles needs an entry for selectedCar even when
		// it is 1.
		int price = vehicles [selectedCar-1].GetComponent<vehiclePrice> ().price;
	
		// Vehicle 1 is never charged. Example: with 500 coins and a price of 300, the balance
		// drops to 200, Car<n>Status becomes 1, and CarStatus swaps Buy for Next.
		if (selectedCar > 1) {
			if (price <= coins) {

				coins -= price;
                PlayerPrefs.SetInt ("coins", coins);
                coins_text.text = coins.ToString ();
				PlayerPrefs.SetInt ("Car" + selectedCar + "Status", 1);
					CarStatus (selectedCar);
			} else
            {
				StartCoroutine (ShowNotEnoughCashDialog ());
			}
		}
	}

	/// <summary>
	/// Re-reads the stored status for car and sets the buttons and badges; the three checks run in
	/// order, so for car 1 the last block decides the result.
	/// </summary>
	void CarStatus(int car)
	{


		// GetInt defaults to 0, so a vehicle that was never written counts as unowned.
		int carStatus = PlayerPrefs.GetInt ("Car" + car + "Status");

		print ("Car Status : " + carStatus);

		if (carStatus == 0)
		{
			buyButton.SetActive (true);
			nextButton.SetActive (false);



			// Parks badges 1 to 9 off to the side at x 900, then brings back only the badge for
			// the selected vehicle.
			locks [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [3].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [5].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [6].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [7].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [8].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [9].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);

			locks [selectedCar-1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-54.4f, -57.1f);
			// Fills the selected vehicle's price label with its price and an XP suffix.
			vehiclesPrice_text [selectedCar - 1].text = vehicles [selectedCar - 1].GetComponent<vehiclePrice> ().price.ToString () + "  XP";
		} 
		if (carStatus == 1)
		{
			buyButton.SetActive (false);
			nextButton.SetActive (true);

			// An owned vehicle shows Next, with every badge moved off screen.
			locks [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [3].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [5].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [6].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [7].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [8].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [9].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
		}
		if (car == 1) 
		{
			buyButton.SetActive (false);
			nextButton.SetActive (true);

			locks [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [3].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [5].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [6].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [7].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [8].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
			locks [9].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, -57.1f);
		}
	}





	public void RightArrow()
	{
		// Relies on the arrow being hidden at maxVehicles to keep selectedCar from going past it.
		selectedCar++;
		if (selectedCar == maxVehicles)
		{
			right_Arrow.SetActive (false);
		}
		left_Arrow.SetActive (true);

		CarStatus (selectedCar);
		ViewVehicle (selectedCar);
	}

	public void LeftArrow()
	{
		// Mirrors RightArrow; hiding the left arrow at 1 keeps selectedCar from reaching 0.
		selectedCar--;
		if (selectedCar == 1)
		{
			left_Arrow.SetActive (false);
		}
		right_Arrow.SetActive (true);

		CarStatus (selectedCar);
		ViewVehicle (selectedCar);
	}


	/// <summary>
	/// Hides every model, then shows entry x-1, so exactly one model is active afterwards.
	/// </summary>
	public void ViewVehicle(int x)
	{
		int v = x - 1;
		for (int i = 0; i < vehicles.Length; i++)
		{
			vehicles [i].SetActive (false);
		}
		vehicles [v].SetActive (true);
	}



	/// <summary>
	/// Shows the dialog for half a second; each call starts its own timer.
	/// </summary>
	IEnumerator ShowNotEnoughCashDialog()
	{
		NotEnoughCashDialog.SetActive (true);

		yield return new WaitForSeconds (.5f);
		NotEnoughCashDialog.SetActive (false);
	}



	public void NextButton()
	{
		int carStatus = PlayerPrefs.GetInt ("Car" + selectedCar + "Status");
		// An unowned vehicle reuses the cash dialog; only status 1 records the choice and changes
		// scene.
		if (carStatus == 0)
		{
			StartCoroutine (ShowNotEnoughCashDialog ());
		}


		if (carStatus == 1)
		{
			// Saved before LoadScene so the next scene can read which vehicle was chosen.
			PlayerPrefs.SetInt ("carChosed", selectedCar);

			loadingSCreen.SetActive (true);
			SceneManager.LoadScene ("test4");
		}
	}



	/// <summary>
	/// Starts two store purchases; only the no-ads product triggers an unlock in onMarketPurchase.
	/// </summary>
	public void unlockAllButtonClicked() {
									StoreInventory.BuyItem (SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);
									StoreInventory.BuyItem (SoomlaIAPScript.COINS_PACK10_ID);
								}




	void onMarketPurchase(PurchasableVirtualItem item)
	{
		// Other item ids, such as the coin pack, pass through here with no effect.
		if (item.ItemId == SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)
		{
			UnLockEveryThing ();
		}
	}

	void OnDestroy()
	{
		// Unsubscribing stops the static store event from calling into this destroyed component.
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
	}

	/// <summary>
	/// Hides both buttons now and saves UnlockButton as 2 so that Start hides them on later visits;
	/// vehiclesUnlocked set to 10 then clears the first ten lock badges.
	/// </summary>
	public void UnLockEveryThing()
	{
		UnlockButton.SetActive (false);
		buyButton.SetActive (false);
		PlayerPrefs.SetInt ("UnlockButton", 2);
		PlayerPrefs.SetInt ("vehiclesUnlocked", 10);
		vehiclesUnlocked ();
	}



	#endregion


}
