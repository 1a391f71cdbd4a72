namespace AppodealAds.Unity.Common {
	/// <summary>
	/// What a platform's ad client does for the Appodeal calls.
	/// </summary>
	public interface IAppodealAdsClient {
		void initialize(string appKey, int adTypes);

		void disableLocationPermissionCheck();

		void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);

		bool isLoaded(int adTypes);

		bool show(int adTypes);
	}
}
