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
}
