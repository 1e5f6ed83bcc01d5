/*
 * Runs the vehicle shop. The arrows move the 1-based selectedCar through the cars; each move
 * repositions lock icons and price text, shows only that car's object, and lets VehicleSelected
 * decide whether Next or Buy is offered. Ownership is the PlayerPrefs count vehiclesUnlocked: cars
 * unlock in order, and an active lock GameObject marks a car as not owned. Buying spends the saved
 * coins and raises that count. UnLockEveryThing sets the count to 5 and hides the buy options for
 * good.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class vehiclePurchasing : MonoBehaviour 
{
	public GameObject NotEnoughCashDialog;
	public GameObject[] locks;
	public Text[] vehiclesPrice_text;
	public GameObject[] vehicles;
	int coins;
	public Text coins_text;

	/// <summary>
	/// 1-based car index: selectedCar n matches vehicles[n - 1] and locks[n - 1]. Car 1 starts
	/// unlocked and is never charged for.
	/// </summary>
	int selectedCar = 1;
	/// <summary>
	/// RightArrow hides the right arrow on reaching this value, so it sets the last reachable car.
	/// </summary>
	public int maxVehicles;

	public GameObject right_Arrow;
	public GameObject left_Arrow;
	public GameObject nextButton;
	public GameObject buyButton;

	public GameObject PurchasingPanel;
	public GameObject LevelSelectionPanel;

	public GameObject UnlockButton;

	void Start()
	{
		// UnLockEveryThing saves UnlockButton as 2, which hides both purchase buttons on every
		// later visit.
		if (PlayerPrefs.GetInt ("UnlockButton", 1) == 2) {
			UnlockButton.SetActive (false);
			buyButton.SetActive (false);
		}
		coins = PlayerPrefs.GetInt("coins", 0);
		coins_text.text = coins.ToString ();

		// Each visit starts with car 1 chosen, matching selectedCar's starting value.
		PlayerPrefs.SetInt("carChosed", 1);
		vehiclesUnlocked ();
	}

	public void vehiclesUnlocked()
	{
		// Cars are unlocked in order: the first unlockedVehicles locks are hidden, so locks needs
		// at least that many entries.
		int unlockedVehicles = PlayerPrefs.GetInt ("vehiclesUnlocked", 1);
		for (int i = 0; i < unlockedVehicles; i++) 
		{
			locks [i].SetActive (false);
		}
	}

	public void PurchaseVehicle()
	{
		int cash = 0;
		// For cars 2 to 5 the price comes from vehicles[n - 1]; car 1 and unmatched values leave
		// cash at 0, and the purchase below runs only when selectedCar is above 1.
		switch (selectedCar) 
		{
		case 2:
			cash = vehicles [1].GetComponent<vehiclePrice> ().price;
			break;
		case 3:
			cash = vehicles [2].GetComponent<vehiclePrice> ().price;
			break;
		case 4:
			cash = vehicles [3].GetComponent<vehiclePrice> ().price;
			break;
		case 5:
			cash = vehicles [4].GetComponent<vehiclePrice> ().price;
			break;

		case 6:
			cash = vehicles [4].GetComponent<vehiclePrice> ().price;
			break;
		case 7:
			cash = vehicles [4].GetComponent<vehiclePrice> ().price;
			break;
		case 8:
			cash = vehicles [4].GetComponent<vehiclePrice> ().price;
			break;
		case 9:
			cash = vehicles [4].GetComponent<vehiclePrice> ().price;
			break;
		case 10:
			cash = vehicles [4].GetComponent<vehiclePrice> ().price;
			break;
		default:
			break;
		}
		if (selectedCar > 1) {
			// A price equal to the balance is allowed: 200 coins buys a car priced 200 and leaves
			// 0.
			if (cash <= coins) {
				coins -= cash;
				PlayerPrefs.SetInt ("coins", coins);
				coins_text.text = coins.ToString ();

				// The count rises by one and vehiclesUnlocked hides the locks up to it.
				// VehicleSelected then rereads the lock of the shown car to choose between Next
				// and Buy.
				int unlockedVehicles = PlayerPrefs.GetInt ("vehiclesUnlocked", 1);
				unlockedVehicles++;
				PlayerPrefs.SetInt ("vehiclesUnlocked", unlockedVehicles);
				vehiclesUnlocked ();
				VehicleSelected ();
				nextButton.SetActive (true);
			} else {
				StartCoroutine (ShowNotEnoughCashDialog ());
			}
		}
	}

	public void RightArrow()
	{
		selectedCar++;
		// With maxVehicles 5, pressing Right from car 4 reaches 5 and hides the right arrow; the
		// left arrow is shown again.
		if (selectedCar == maxVehicles) {
			right_Arrow.gameObject.SetActive (false);
		}
		left_Arrow.SetActive (true);
		// Lock positions are updated before the car is shown and before VehicleSelected reads lock
		// state; only activeSelf matters there, not position.
		locksPositionsAndPrices ();
		ViewVehicle (selectedCar);
		VehicleSelected ();
	}

	public void LeftArrow()
	{
		selectedCar--;
		// Reaching car 1 hides the left arrow.
		if (selectedCar == 1) {
			left_Arrow.gameObject.SetActive (false);
		}
		right_Arrow.SetActive (true);
		locksPositionsAndPrices ();
		ViewVehicle (selectedCar);
		VehicleSelected ();
	}


	public void locksPositionsAndPrices()
	{
		// The lock for the shown car is placed at (-54.4, -57.1) and the others are moved to x
		// 900. That car's price text gets its price followed by "  XP", and car 1 clears price
		// text 0.
		switch (selectedCar) {
		case 1:
			locks [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [5].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [9].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [6].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [3].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [7].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			locks [8].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900, -57.1f);
			vehiclesPrice_text [0].text = string.Empty;
			break;

		case 2:
			locks [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-54.4f, -57.1f);
			locks [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2(900,-57.1f);
			locks[5].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[8].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[6].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[9].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[4].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[7].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);

			vehiclesPrice_text [1].text = vehicles[1].GetComponent<vehiclePrice>().price.ToString()+"  XP";
			break;

		case 3:
			locks [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-54.4f, -57.1f);
			locks[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[4].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			vehiclesPrice_text [2].text = vehicles [2].GetComponent<vehiclePrice> ().price.ToString()+"  XP";
			break;

		case 4:
			locks [3].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-54.4f, -57.1f);
			locks[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[4].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			vehiclesPrice_text [3].text = vehicles[3].GetComponent<vehiclePrice>().price.ToString()+"  XP";
			break;

		case 5:
			locks [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-54.4f, -57.1f);
			locks[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			locks[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(900,-57.1f);
			vehiclesPrice_text [4].text = vehicles[4].GetComponent<vehiclePrice>().price.ToString()+"  XP";
			break;
		default:
			break;
		}
	}

	public void VehicleSelected()
	{
		// A car whose lock is active is not owned, so carChosed falls back to 1 and Buy replaces
		// Next; an owned car is saved as carChosed. Cars beyond 5 fall to default and leave the
		// buttons as they were.
		switch (selectedCar) 
		{
		case 1:
			PlayerPrefs.SetInt ("carChosed", 1);
			nextButton.SetActive (true);
			buyButton.SetActive (false);
			break;
		case 2:
			if (locks [1].activeSelf == true) 
			{
				PlayerPrefs.SetInt ("carChosed", 1);		// reset carChosed
				nextButton.SetActive (false);
				buyButton.SetActive (true);
			} 
			else 
			{
				PlayerPrefs.SetInt ("carChosed", 2);
				nextButton.SetActive (true);
				buyButton.SetActive (false);
			}
			break;

		case 3:
			if (locks [2].activeSelf == true) 
			{
				PlayerPrefs.SetInt ("carChosed", 1);
				nextButton.SetActive (false);
				buyButton.SetActive (true);
			} 
			else 
			{
				PlayerPrefs.SetInt ("carChosed", 3);
				nextButton.SetActive (true);
				buyButton.SetActive (false);
			}
			break;

		case 4:
			if (locks [3].activeSelf == true) 
			{
				PlayerPrefs.SetInt ("carChosed", 1);
				nextButton.SetActive (false);
				buyButton.SetActive (true);
			} 
			else 
			{
				PlayerPrefs.SetInt ("carChosed", 4);
				nextButton.SetActive (true);
				buyButton.SetActive (false);
			}
			break;

		case 5:
			if (locks [4].activeSelf == true) 
			{
				PlayerPrefs.SetInt ("carChosed", 1);
				nextButton.SetActive (false);
				buyButton.SetActive (true);
			} 
			else 
			{
				PlayerPrefs.SetInt ("carChosed", 5);
				nextButton.SetActive (true);
				buyButton.SetActive (false);
			}
			break;
		default:
			break;
		}
	}

	public void ViewVehicle(int x)
	{
		// x is 1-based: x = 3 shows vehicles[2] and hides every other entry.
		int s = x - 1;
		for (int i = 0; i < vehicles.Length; i++)
		{
			vehicles [i].SetActive (false);
			if (i == s)
			{
				vehicles [i].SetActive (true);
			}
		}
	}

	IEnumerator ShowNotEnoughCashDialog()
	{
		NotEnoughCashDialog.SetActive (true);
		// Shows the dialog for half a second and then hides it again.
		yield return new WaitForSeconds (0.5f);
		NotEnoughCashDialog.SetActive (false);
	}

	public void NextButton()
	{
		PurchasingPanel.SetActive (false);
		LevelSelectionPanel.SetActive (true);
	}


	public void unlockAllButtonClicked()
	{
	}


	public void UnLockEveryThing()
	{
		UnlockButton.SetActive (false);
		buyButton.SetActive (false);

		// Saving UnlockButton as 2 makes Start hide both buttons next time. A count of 5 makes
		// vehiclesUnlocked hide locks 0 to 4, and VehicleSelected then re-evaluates the shown car.
		PlayerPrefs.SetInt ("UnlockButton", 2);
		PlayerPrefs.SetInt ("vehiclesUnlocked", 5);
		vehiclesUnlocked ();
		VehicleSelected ();
	}

	public void onSoomlaStoreInitialized()
	{
	}
}
