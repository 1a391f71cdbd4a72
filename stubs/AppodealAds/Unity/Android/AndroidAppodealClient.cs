// A plain stand-in for the Appodeal ad SDK on Android (an ad service is not rebuilt): a rewarded video
// is loaded once initialize names it, and showing one prints a line and runs the callbacks.
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android {
	public class AndroidAppodealClient : IAppodealAdsClient {
		private int loaded;
		private IRewardedVideoAdListener rewardedVideoListener;

		public void initialize(string appKey, int adTypes) {
			loaded |= adTypes & Appodeal.REWARDED_VIDEO;
		}

		// Nothing to check in the stand-in.
		public void disableLocationPermissionCheck() {
		}

		public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) {
			rewardedVideoListener = listener;
			if (isLoaded(Appodeal.REWARDED_VIDEO)) {
				listener.onRewardedVideoLoaded();
			}
		}

		public bool isLoaded(int adTypes) {
			return (loaded & adTypes) != 0;
		}

		// The video stays loaded after it is shown; no reward is set up here, so it names none.
		public bool show(int adTypes) {
			if (!isLoaded(adTypes)) {
				return false;
			}
			Console.WriteLine("ad rewarded video shown");
			rewardedVideoListener?.onRewardedVideoShown();
			rewardedVideoListener?.onRewardedVideoFinished(0, "");
			rewardedVideoListener?.onRewardedVideoClosed();
			return true;
		}
	}
}
