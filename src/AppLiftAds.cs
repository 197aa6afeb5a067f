using UnityEngine;
using AppLift;

public static class AppLiftAds {
	
	private static string publisherID = "YOUR_ADMOB_AD_UNIT_ID";
	public static string AndroidBannersUnityId = publisherID;//this is the provided AdUnitId when you create a banner ad on the dashboard.
	public static string IOSBannersUnityId = publisherID;//this is the provided AdUnitId when you create a banner ad on the dashboard.
	
	
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so this is true when the player paid or when the platform
	/// is neither Android nor iOS. The editor and desktop therefore never show ads.
	/// </summary>
	private static bool payedForAds
	{
		get{
			if(Player1.hasPaidForAds()||Application.platform!=RuntimePlatform.Android&&Application.platform!=RuntimePlatform.IPhonePlayer)
				return true;
			return false;
		}
	}
	
	//Start call only once at the beginning of the game.
	public static void StartAppLift() {
		if(payedForAds) return;
		
		// Init AppBrain:
		AppLift.AppBrain.Init();
		
		if(GoogleMobileAd.IsInited){
			string bannerId = AndroidBannersUnityId;
			if(Application.platform == RuntimePlatform.IPhonePlayer) bannerId = IOSBannersUnityId;
			// Ids are reset only if the current banner id differs from this platform's id. Both
			// platform ids are passed either way.
			if(!GoogleMobileAd.BannersUunitId.Equals(bannerId)){
				GoogleMobileAd.SetBannersUnitID(AndroidBannersUnityId, IOSBannersUnityId);
			}
		}
		else{
			GoogleMobileAd.Init(AndroidBannersUnityId, IOSBannersUnityId);
		}		
	}

	private static void admobInterstitials(){
		if (!payedForAds){
			// Start AdMob Ad:
			GoogleMobileAd.StartInterstitialAd();
		}
	}
	
	public static void showMeAds(){
		if (!payedForAds){
			AppBrain.GetAds().ShowInterstitial(false);
		}
	}
	
	public static void maybeShowMeAds(){
		// The integer range gives 0..21, so about 1 call in 22 starts an interstitial.
		if(!payedForAds&&Random.Range(0,22)==0){
			admobInterstitials();
		}
	}
	
	public static void quittingAdShow(){
		if (!payedForAds){
			AppBrain.GetAds().ShowInterstitial(true);//When the player exits we want to show the exit screen.
		}
		else Application.Quit();
	}
}
