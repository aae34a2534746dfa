// Stand-ins for the ad SDKs: Unity Ads, AdMob, Heyzap, StartApp and AppLovin. No network: each call prints a line
// naming the SDK and the call, and no ad is ever ready here, so the game's fall-backs run.
using System;

namespace UnityEngine.Advertisements {
	/// <summary>
	/// Every call only prints its name. Initialize, Show and the AdMob, Heyzap, StartApp and
	/// AppLovin calls below contact no ad network.
	/// </summary>
	public static class Advertisement {
		public static void Initialize (string gameId) { Console.WriteLine ("Unity Ads: Initialize"); }

		/// <summary>
		/// Always returns false, whereas Unity Ads reports whether an ad is ready to show.
		/// </summary>
		public static bool IsReady () {
			Console.WriteLine ("Unity Ads: IsReady");
			return false;
		}

		public static void Show () { Console.WriteLine ("Unity Ads: Show"); }
	}
}

namespace admob {
	public enum AdSize { Banner }

	public enum AdPosition { TOP_RIGHT }

	public class Admob {
		static readonly Admob instance = new Admob ();

		public static Admob Instance () { return instance; }

		public void initAdmob (string bannerId, string interstitialId) { Console.WriteLine ("AdMob: initAdmob"); }

		public void loadInterstitial () { Console.WriteLine ("AdMob: loadInterstitial"); }

		public void showInterstitial () { Console.WriteLine ("AdMob: showInterstitial"); }

		public void showBannerRelative (AdSize size, AdPosition position, int marginY) { Console.WriteLine ("AdMob: showBannerRelative"); }

		public void removeBanner () { Console.WriteLine ("AdMob: removeBanner"); }
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public static void Start (string publisherId, int options) { Console.WriteLine ("Heyzap: Start"); }
	}

	public static class HZInterstitialAd {
		public static void Fetch () { Console.WriteLine ("Heyzap: HZInterstitialAd.Fetch"); }

		/// <summary>
		/// Always returns false, whereas Heyzap reports whether an interstitial has been fetched.
		/// </summary>
		public static bool IsAvailable () {
			Console.WriteLine ("Heyzap: HZInterstitialAd.IsAvailable");
			return false;
		}

		public static void Show () { Console.WriteLine ("Heyzap: HZInterstitialAd.Show"); }
	}
}

namespace StartApp {
	public static class StartAppWrapper {
		public static void init () { Console.WriteLine ("StartApp: init"); }

		public static void loadAd () { Console.WriteLine ("StartApp: loadAd"); }

		public static void showAd () { Console.WriteLine ("StartApp: showAd"); }

		public static bool onBackPressed (string gameObjectName) {
			Console.WriteLine ("StartApp: onBackPressed");
			return false;
		}
	}
}

public static class AppLovin {
	public static void SetSdkKey (string sdkKey) { Console.WriteLine ("AppLovin: SetSdkKey"); }

	public static void InitializeSdk () { Console.WriteLine ("AppLovin: InitializeSdk"); }

	public static void PreloadInterstitial () { Console.WriteLine ("AppLovin: PreloadInterstitial"); }

	/// <summary>
	/// Always returns false, whereas AppLovin reports whether an interstitial is preloaded.
	/// </summary>
	public static bool HasPreloadedInterstitial () {
		Console.WriteLine ("AppLovin: HasPreloadedInterstitial");
		return false;
	}

	public static void ShowInterstitial () { Console.WriteLine ("AppLovin: ShowInterstitial"); }
}
