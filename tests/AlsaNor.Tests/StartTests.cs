/*
 * Starts the launcher activity as the platform would, and lets the game run ten frames once the
 * content view is set, recording the screen stack each frame. It then checks that the main menu
 * sits above the background and that the activity belongs to the game. It also checks that the
 * content frame holds a loaded ad view with a listener.
 */
using System.Linq;
using Android.Gms.Ads;
using Android.Views;
using Microsoft.Xna.Framework;
using Xunit;

namespace AlsaNor.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheLauncherStartsTheGameToItsMainMenu()
        {
            var activity = new Activity1();
            int frames = 0;
            GameScreen[] screens = null;
            // The count passed in is the number of frames so far, and returning true stops the
            // game.
            activity.ContentViewSet = () => GameRun.ExitWhen(GameRun.Current, count =>
            {
                screens = AlsaNor.screenManager.GetScreens();
                return (frames = count) >= 10;
            });

            activity.PerformCreate(null);

            Assert.Equal(10, frames);
            Assert.IsType<MainMenuScreen>(screens[^1]);
            Assert.IsType<BackgroundScreen>(screens[^2]);
            Assert.Same(activity, Game.Activity);
            Assert.NotNull(AlsaNor.AdProvider);
            var frame = (ViewGroup)activity.ContentView;
            var adView = frame.Children.OfType<ViewGroup>().SelectMany(group => group.Children).OfType<AdView>().Single();
            Assert.True(adView.IsLoaded);
            Assert.NotNull(adView.AdListener);
        }
    }
}
