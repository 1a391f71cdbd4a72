using UnityEngine;

namespace AppodealAds.Unity.Common
{
	/// <summary>
	/// Callbacks for banner ad lifecycle events.
	/// </summary>
	public interface IBannerAdListener
	{
		void onBannerLoaded();

		void onBannerFailedToLoad();

		void onBannerShown();

		void onBannerClicked();
	}

	/// <summary>
	/// Callbacks with the result code of each runtime permission request.
	/// </summary>
	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse(int result);

		void accessCoarseLocationResponse(int result);
	}

	/// <summary>
	/// Callbacks for rewarded video ad lifecycle events.
	/// </summary>
	public interface IRewardedVideoAdListener
	{
		/// <summary>A rewarded video is loaded and can be shown.</summary>
		void onRewardedVideoLoaded();

		/// <summary>No rewarded video could be loaded.</summary>
		void onRewardedVideoFailedToLoad();

		/// <summary>The rewarded video is on the screen.</summary>
		void onRewardedVideoShown();

		/// <summary>The rewarded video was watched to the end and earns its reward.</summary>
		void onRewardedVideoFinished(int amount, string name);

		/// <summary>The rewarded video was closed.</summary>
		void onRewardedVideoClosed();
	}
}
