using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api {
	/// <summary>
	/// The game's entry to the ad SDK. Each call hands on to the one client that
	/// AppodealAdsClientFactory gives, made on first use.
	/// </summary>
	public class Appodeal {
		public const int REWARDED_VIDEO = 1;

		private static IAppodealAdsClient client;

		private static IAppodealAdsClient getInstance() {
			if (client == null) {
				client = AppodealAdsClientFactory.GetAppodealAdsClient();
			}
			return client;
		}

		public static void initialize(string appKey, int adTypes) {
			getInstance().initialize(appKey, adTypes);
		}

		public static void disableLocationPermissionCheck() {
			getInstance().disableLocationPermissionCheck();
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) {
			getInstance().setRewardedVideoCallbacks(listener);
		}

		public static bool isLoaded(int adTypes) {
			return getInstance().isLoaded(adTypes);
		}

		public static bool show(int adTypes) {
			return getInstance().show(adTypes);
		}
	}
}
