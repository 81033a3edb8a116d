using UnityEngine;
using GoogleMobileAds.Api;

public class MyAdmobController : MonoBehaviour {

	public static BannerView bannerView;
	public static InterstitialAd interstitial;

	public static MyAdmobController instance;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;
		}



		
		DontDestroyOnLoad(gameObject);

		RequestBanner ();
		RequestInterstitial ();

	
	}

	public static void RequestBanner () {

		#if UNITY_ANDROID
		string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "ca-app-pub-3940256099942544/2934735716";
		#else
		string adUnitId = "unexpected_platform";
		#endif
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.Hide();
	}

	public static void RequestInterstitial(){
		#if UNITY_ANDROID
		string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "ca-app-pub-3940256099942544/4411468910";
		#else
		string adUnitId = "unexpected_platform";
		#endif
		interstitial = new InterstitialAd (adUnitId);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}

	public static void ShowBanner(){
		bannerView.Show ();
	}

	public static void ShowFull(){
		if (interstitial != null && interstitial.IsLoaded ())
			interstitial.Show ();
	}

	public static void HideBanner(){
		if(bannerView != null)
			bannerView.Hide ();
	}
}
