/*
 * Boots the game on Android. The launcher activity initializes the mobile ads SDK and builds a
 * frame that stacks the game's view under a horizontal strip holding a banner ad. It then hands
 * that banner to the game as its ad provider and starts the game.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Android.Gms.Ads;
using Java.Security;
using Java.Security.Spec;
using Android.Telephony;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
	[Activity(Label = "CCHoldemFREE"
		, MainLauncher = true
		, Icon = "@drawable/icon"
		, Theme = "@style/Theme.Splash"
		, AlwaysRetainTaskState = true
		, LaunchMode = LaunchMode.SingleInstance
		, ScreenOrientation = ScreenOrientation.SensorLandscape
        , ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	class Activity1 : AndroidGameActivity
	{
		private const string key = "YOUR_LICENSE_PUBLIC_KEY";

		private static readonly byte[] Salt = new byte[20];

		protected AdView adView;

		private static readonly string AdMobAppId = "ca-app-pub-0000000000000000~0000000000";

		private static readonly string BannerAdUnitId = "ca-app-pub-0000000000000000/0000000000";


		protected override void OnCreate(Bundle bundle)
		{
            Trace.WriteLine(EventLevel.Informational, "OnCreate");

			base.OnCreate(bundle);

			MobileAds.Initialize(this, AdMobAppId);

			AlsaNor game = new AlsaNor();

			var activity = Game.Activity;

			FrameLayout frame = new FrameLayout(activity);

			LinearLayout surface = new LinearLayout (activity);
			surface.Orientation = Orientation.Horizontal;
            // Bottom and centre gravity put the banner at the foot of the screen, centred
            // horizontally.
            surface.SetGravity (GravityFlags.Bottom | GravityFlags.CenterHorizontal);

			// The game's rendering view comes from its service container and is added first, so
			// the ad strip added next draws on top of it.
			frame.AddView((View)game.Services.GetService(typeof(View)));

			adView = new AdView(activity)
			{
				AdUnitId = BannerAdUnitId,
				AdSize =  AdSize.Banner
			};
			surface.AddView(adView);

			frame.AddView (surface);

			activity.SetContentView(frame);

			// This is set before Run, so the provider is in place when the game loop starts.
			AlsaNor.AdProvider = new AndroidProgrammaticAd(adView);

			game.Run ();
        }
	}
}
