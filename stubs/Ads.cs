// Stand-ins for the ad SDKs (MoPub, Melrovik, GSS and its mini icon ad): no ad is shown and no network
// is asked; each call only prints what it was asked.
using System;
using UnityEngine;

public static class MoPubAds
{
	public static string _interstitialOnSelectionId = "interstitialOnSelection";
	public static string _interstitialOnVideo = "interstitialOnVideo";
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";

	public static void showAd (string adUnitId) => Console.WriteLine ("MoPub showAd " + adUnitId);
	public static void showRewardVideo (string adUnitId) => Console.WriteLine ("MoPub showRewardVideo " + adUnitId);
	public static void showBanner () => Console.WriteLine ("MoPub showBanner");
	public static void hideBanner () => Console.WriteLine ("MoPub hideBanner");
}

public static class MelrovikAds
{
	public static void init (string data) => Console.WriteLine ("MelrovikAds init " + (data ?? "null"));
}

public class MiniADdIcon_script : MonoBehaviour
{
	// The mini icon ad's link, as the SDK last loaded it.
	public static string miniicon_url;
}

namespace GssAdSdk
{
	// The SDK's network handler calls these with its answer.
	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
	{
		public abstract void NetworkCallSuccess (string data);
		public abstract void NetworkCallFailure (string errorMsg);
	}
}
