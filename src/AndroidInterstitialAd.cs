using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Gms.Ads;

namespace AlsaNor
{
    //
    // Interstitial Ad Example
    //
    // Before coding this example, replace "YOUR_AD_UNIT_ID" with your ad unit id. 
    //
    // You might want to build your own interface for 
    // displaying interstitial ads rather than using the 
    // default one shown here. If you do, then you would 
    // set your ad's AdListener.AdClosed events to invoke 
    // RequestNewInterstitial(). The next  interstitial ad 
    // will be requested after the current one is closed.
    //

    class AndroidInterstitialAd
    {
        /// <summary>
        /// The placeholder must be replaced with a real ad unit id before any ad can load.
        /// </summary>
        private static string AD_UNIT_ID = "YOUR_AD_UNIT_ID";
        /// <summary>
        /// Static so the nested listener can reach the instance; a second construction replaces the
        /// ad the listener will show.
        /// </summary>
        internal static InterstitialAd interstitial;

        public AndroidInterstitialAd(Activity activity)
        {
            // Create the interstitial.
            interstitial = new InterstitialAd(activity)
            {
                AdUnitId = AD_UNIT_ID,
                AdListener = new AdListener(activity)
            };
        }

        // Request an interstitial ad from the Google Mobile Ads SDK.
        internal void RequestNewInterstitial()
        {
            // Each call builds a fresh request; TagForChildDirectedTreatment(false) marks the
            // request as not child-directed.
            AdRequest request = new AdRequest.Builder()
                .TagForChildDirectedTreatment(false)
                .Build();

            interstitial.LoadAd(request);
        }


        // Lifecycle Ad Listener allows activity to take advantage of the 
        // life cycle events fired by interstitial adds.
        internal class AdListener : Android.Gms.Ads.AdListener
        {
            private Activity activity;

            public AdListener(Activity activity)
            {
                this.activity = activity;
            }

            public override void OnAdLoaded()
            {
                 // Shows the ad as soon as it loads, so requesting one means it appears
                 // immediately over the game.
                 AndroidInterstitialAd.interstitial.Show();
            }

            public override void OnAdFailedToLoad(int errorCode)
            {
                // Code to be executed when an ad request fails.
            }

            public override void OnAdOpened()
            {
                // Code to be executed when the ad is displayed.
            }

            public override void OnAdLeftApplication()
            {
                // Code to be executed when the user has left the app.
            }

            /// <summary>
            /// Empty, so closing an ad requests no new one; call RequestNewInterstitial again to
            /// get the next.
            /// </summary>
            public override void OnAdClosed()
            {
            }
        }
    }
}
