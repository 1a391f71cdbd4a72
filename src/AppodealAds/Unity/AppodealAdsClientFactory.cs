/*
 * Supplies the ads client by always constructing a new Android implementation, whatever the
 * platform.
 */
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;

namespace AppodealAds.Unity {
    class AppodealAdsClientFactory {
        internal static IAppodealAdsClient GetAppodealAdsClient() {
            return new AndroidAppodealClient();
        }
    }
}
