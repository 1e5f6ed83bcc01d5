// Stand-in for AdMob (Google Mobile Ads): the demo script whose interstitial the game shows, which prints a line,
// and the GoogleMobileAds.Api classes that src/GoogleMobileAds/Common names, with no members, since nothing calls them.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial()
	{
		print("AdMob: interstitial shown");
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdSize
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
