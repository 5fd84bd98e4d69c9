using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;

namespace AlsaNor
{

    class AndroidProgrammaticAd
    {
        /// <summary>
        /// Static flags are shared by every instance, so two banners would overwrite each other's
        /// state.
        /// </summary>
        static bool isLoaded = false;
        static bool isEnabled = false;
        protected AdView adView;

        /// <summary>
        /// Any exception while wiring or loading the ad is swallowed, leaving the banner without a
        /// listener or request.
        /// </summary>
        public AndroidProgrammaticAd (AdView adView)
        {
            // Create your ad view.
            try
            {
                this.adView = adView;
                AdRequest adRequest;

                // Register for ad events.
                adView.AdListener = new AdListener(Microsoft.Xna.Framework.Game.Activity);

                // Build an ad request.
                adRequest = new AdRequest.Builder()
                    .TagForChildDirectedTreatment(false)
                    .Build();

                adView.LoadAd(adRequest);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This hides the Admob banner ad.  It's still there, so this can be toggled.
        /// </summary>
        internal void SetVisibleAd(bool visible)
        {
            // Toggling is ignored until the listener reports a load, so calls made before then are
            // lost, not queued.
            if (!isLoaded)
            {
                return;
            }

            // Guarded by isEnabled so Resume and Pause are never issued twice in a row for the
            // same state.
            if (visible && !isEnabled)
            {
                adView.Resume();
                adView.Visibility = ViewStates.Visible;
                isEnabled = true;
                return;
            }
             
            if (!visible && isEnabled)
            {
                adView.Pause();
                // Gone rather than Invisible, so the banner also gives up its layout space while
                // hidden.
                adView.Visibility = ViewStates.Gone;
                isEnabled = false;
            }
        }

        /// <summary>
        /// Resumes the view only after a successful load.
        /// </summary>
        private void LoadingAd(object sender, object e) //OnLoaded_Callback
        {
            if (!isLoaded)
            {
                return;
            }
            adView.Resume();
        }

        // Lifecycle events are fired by the programmatic AdView. Adding this AdListener
        // allows the activity to take advantage of these events. 
        internal class AdListener : Android.Gms.Ads.AdListener
        {
            private Activity activity;

            public AdListener(Activity activity)
            {
                this.activity = activity;
            }

            public override void OnAdLoaded()
            {
                // Set from the SDK callback; SetVisibleAd depends on this before acting.
                isLoaded = true;
                // The loaded banner shows, so the first SetVisibleAd(false) must hide it.
                isEnabled = true;
            }

            public override void OnAdFailedToLoad(int errorCode)
            {
                // A failed load blocks SetVisibleAd again until a later load succeeds.
                isLoaded = false;
                // Code to be executed when an ad request fails.
            }

            public override void OnAdOpened()
            {
                // Code to be executed when an ad opens an overlay that
                // covers the screen.
            }

            public override void OnAdLeftApplication()
            {
                // Code to be executed when the user has left the app.
            }

            public override void OnAdClosed()
            {
            }
        }
    }
}
