// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network is reachable here, so no ad is ever ready.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId)
		{
		}

		public static bool IsReady()
		{
			return false;
		}

		public static void Show()
		{
			Console.WriteLine("Unity Ads: video ad shown");
		}
	}
}
