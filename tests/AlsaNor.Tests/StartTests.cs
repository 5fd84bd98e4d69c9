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
        public void TheLauncherStartsTheGameWhichRunsFramesAndExits()
        {
            var activity = new Activity1();
            int frames = 0;
            activity.ContentViewSet = () => GameRun.ExitWhen(GameRun.Current, count => (frames = count) >= 10);

            activity.PerformCreate(null);

            Assert.Equal(10, frames);
            Assert.Same(activity, Game.Activity);
            Assert.NotNull(AlsaNor.AdProvider);
            var frame = (ViewGroup)activity.ContentView;
            var adView = frame.Children.OfType<ViewGroup>().SelectMany(group => group.Children).OfType<AdView>().Single();
            Assert.True(adView.IsLoaded);
            Assert.NotNull(adView.AdListener);
        }
    }
}
