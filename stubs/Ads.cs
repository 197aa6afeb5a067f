// Stand-in for the ad plug-ins (AppLift's AppBrain SDK and the GoogleMobileAd / AdMob plug-in):
// no ads are fetched or shown. It keeps the unit ids and whether it is set up, and writes each
// ad it would show as a log line ("ad: ...").
using UnityEngine;

namespace AppLift
{
	public static class AppBrain
	{
		static readonly AdService ads = new AdService ();

		public static bool IsInited { get; private set; }

		public static void Init ()
		{
			IsInited = true;
			Debug.Log ("ad: AppBrain set up");
		}

		public static AdService GetAds ()
		{
			return ads;
		}
	}

	public class AdService
	{
		public void ShowInterstitial (bool isExit)
		{
			if (!AppBrain.IsInited) {
				Debug.Log ("ad: none (AppBrain not set up)");
				return;
			}
			Debug.Log (isExit ? "ad: interstitial (exit)" : "ad: interstitial");
		}
	}
}

public static class GoogleMobileAd
{
	static string androidBannerId = "";
	static string iosBannerId = "";

	public static bool IsInited { get; private set; }

	/// <summary>The banner unit id for the current platform (iOS id on IPhonePlayer, else Android).</summary>
	public static string BannersUunitId {
		get { return Application.platform == RuntimePlatform.IPhonePlayer ? iosBannerId : androidBannerId; }
	}

	public static void Init (string androidId, string iosId)
	{
		androidBannerId = androidId ?? "";
		iosBannerId = iosId ?? "";
		IsInited = true;
		Debug.Log ("ad: AdMob set up (banner unit " + BannersUunitId + ")");
	}

	public static void SetBannersUnitID (string androidId, string iosId)
	{
		androidBannerId = androidId ?? "";
		iosBannerId = iosId ?? "";
		Debug.Log ("ad: AdMob banner unit " + BannersUunitId);
	}

	public static void StartInterstitialAd ()
	{
		if (!IsInited) {
			Debug.Log ("ad: none (AdMob not set up)");
			return;
		}
		Debug.Log ("ad: interstitial (AdMob)");
	}
}
