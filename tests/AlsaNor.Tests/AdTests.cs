/*
 * Drives the running game with taps and reads the stub ads' recorded state: the banner's
 * visibility and pause flag around the options screen, and the interstitial's show count after one
 * request.
 */
using Android.Gms.Ads;
using Android.Views;
using Microsoft.Xna.Framework;
using Xunit;

namespace AlsaNor.Tests
{
    public class AdTests
    {
        [Fact]
        public void OptionsHidesTheBannerOnEntryAndShowsItOnLeaving()
        {
            var game = GameRun.Start();
            // The banner as Activity1 builds it: loaded at once, and shown.
            var adView = new AdView(Game.Activity);
            AlsaNor.AdProvider = new AndroidProgrammaticAd(adView);

            SoundTests.Tap(20, 430);
            Assert.IsType<ChooseOptionsScreen>(AlsaNor.screenManager.GetScreens()[^1]);
            // On entry the options screen both hides and pauses the banner; the tuple checks the
            // two together.
            Assert.Equal((ViewStates.Gone, true), (adView.Visibility, adView.IsPaused));
            SoundTests.Tap(740, 430);
            Assert.Equal((ViewStates.Visible, false), (adView.Visibility, adView.IsPaused));
        }

        [Fact]
        public void AnInterstitialRequestShowsOnceLoaded()
        {
            new AndroidInterstitialAd(Game.Activity).RequestNewInterstitial();

            // Show counts only on a loaded ad, so 1 means this one request both loaded and showed
            // it.
            Assert.Equal(1, AndroidInterstitialAd.interstitial.ShowCount);
        }
    }
}
