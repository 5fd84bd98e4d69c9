using System;
using System.Net;
using Android.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlsaNor
{
	internal class CreditsScreen : MenuScreen
	{
		private enum Credit
		{
			Design,
			Programming,
			Graphics,
			Sound,
			Testing,
			Thanks
		}

		private Texture2D backgroundTexture;

		private Texture2D logoTexture;

		private Vector2 leftTextPosition;

		private Vector2 rightTextPosition;

		private Vector2 logoPosition;

		private string statusText;

		private bool featureEnabled;

		internal override void __naa52cd823b66ae2f51565341()
		{
			// fq(false) runs before the screen is built and fq(true) on back only for game am, so
			// the setting may stay off after leaving for other games.
			if (AlsaNor.buz())
			{
				AlsaNor.fq(false);
			}
			backgroundTexture = AlsaNor.fd.hy["control"];
			logoTexture = AlsaNor.fd.hy["logowhite"];
			MenuEntry item = new MenuEntry(CSStrings.ox);
			item.bts += bmn;
			// Entries are inserted at fixed indices 0 to 5 and then addressed by those indices, so
			// the insertion order must match the btp assignments that follow.
			btt.Insert(0, item);
			btt[0].btp = AlsaNor.co;
			MenuEntry item2 = new MenuEntry(CSStrings.om);
			item2.bts += OnFirstLinkSelected;
			btt.Insert(1, item2);
			// Rectangles are authored in base coordinates and scaled per axis: fl for X and width,
			// fk for Y and height. With fl = 1.5, the X of 312 becomes 468.
			btt[1].btp = new Rectangle((int)(312f * AlsaNor.fl), (int)(136f * AlsaNor.fk), (int)(384f * AlsaNor.fl), (int)(30f * AlsaNor.fk));
			MenuEntry menuEntry2 = new MenuEntry(CSStrings.oq);
			menuEntry2.bts += OnTrackedLinkSelected;
			btt.Insert(2, menuEntry2);
			btt[2].btp = new Rectangle((int)(118f * AlsaNor.fl), (int)(270f * AlsaNor.fk), (int)(332f * AlsaNor.fl), (int)(30f * AlsaNor.fk));
			MenuEntry menuEntry = new MenuEntry(CSStrings.ou);
			menuEntry.bts += OnSecondLinkSelected;
			btt.Insert(3, menuEntry);
			btt[3].btp = new Rectangle((int)(342f * AlsaNor.fl), (int)(378f * AlsaNor.fk), (int)(136f * AlsaNor.fl), (int)(64f * AlsaNor.fk));
			item = new MenuEntry(CSStrings.ov);
			item.bts += OnFourthLinkSelected;
			btt.Insert(4, item);
			btt[4].btp = new Rectangle((int)(500f * AlsaNor.fl), (int)(378f * AlsaNor.fk), (int)(136f * AlsaNor.fl), (int)(64f * AlsaNor.fk));
			item = new MenuEntry(CSStrings.ow);
			item.bts += OnSupportSelected;
			btt.Insert(5, item);
			// Horizontally centered on the viewport minus a fixed 32 pixels, while the width
			// scales with fl, so the box is only exactly centered when 80 * fl equals 64.
			btt[5].btp = new Rectangle(((GameScreen)this).btc.GraphicsDevice.Viewport.Bounds.Width / 2 - 32, 12, (int)(80f * AlsaNor.fl), (int)(80f * AlsaNor.fk));
			leftTextPosition = new Vector2(110f * AlsaNor.fl, 40f * AlsaNor.fk);
			rightTextPosition = new Vector2(550f * AlsaNor.fl, 40f * AlsaNor.fk);
			// The logo shares the X of the entry at index 5, so moving that entry moves the logo
			// with it.
			logoPosition = new Vector2(btt[5].btp.X, 21f * AlsaNor.fk);
			// Captured once at load; the draw loop uses this snapshot even if buz() changes later.
			featureEnabled = AlsaNor.buz();
			base.__naa52cd823b66ae2f51565341();
		}

		protected override void __n975e9af3745c3aacf3f48ae9(PlayerIndex playerIndex)
		{
			if (AlsaNor.buz() && AlsaNor.cu == Games.am)
			{
				AlsaNor.fq(true);
			}
			ExitScreen();
		}

		private void OnFirstLinkSelected(object sender, EventArgs e)
		{
			// NewTask is required because the application context, not an activity, starts the
			// browser; without it Android throws when starting an activity from a non-activity
			// context.
			Intent intent = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse(CSStrings.pz));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);
		}

		private void OnTrackedLinkSelected(object sender, EventArgs e)
		{
			Intent intent = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse(CSStrings.pb));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);
			// The request body is four zero bytes; the upload is fired asynchronously and its
			// result is never observed, so a failure does not block or alter the browser launch
			// above.
			byte[] data = new byte[4];
			WebClient webClient = new WebClient();
			Uri address = new Uri(CSStrings.pc);
			webClient.UploadDataAsync(address, CSStrings.pd, data);
		}

		private void OnSecondLinkSelected(object sender, EventArgs e)
		{
			Intent intent = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse(CSStrings.oy));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);
		}

		private void OnThirdLinkSelected(object sender, EventArgs e)
		{
			Intent intent = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse(CSStrings.oz));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);
		}

		private void OnUnusedSelected(object sender, EventArgs e)
		{
		}

		private void OnEmptySelected(object sender, EventArgs e)
		{
		}

		private void OnFourthLinkSelected(object sender, EventArgs e)
		{
			Intent intent = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse(CSStrings.pa));
			intent.AddFlags(ActivityFlags.NewTask);
			Android.App.Application.Context.StartActivity(intent);
		}

		private void OnSupportSelected(object sender, EventArgs e)
		{
			OnThirdLinkSelected(sender, e);
		}

		internal override void ajl(GameTime gameTime)
		{
			if (AlsaNor.eb)
			{
				((GameScreen)this).btc.btu.Draw(whitebackground, ((GameScreen)this).btc.GraphicsDevice.Viewport.Bounds, Color.White);
			}
			else
			{
				((GameScreen)this).btc.btu.Draw(whitebackground, AlsaNor.fm, Color.White);
			}
			if (AlsaNor.eb)
			{
				((GameScreen)this).btc.btu.Draw(backgroundTexture, ((GameScreen)this).btc.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
			}
			else
			{
				((GameScreen)this).btc.btu.Draw(backgroundTexture, AlsaNor.fm, Color.White * TransitionAlpha);
			}
			// Both positions draw the same string, chosen by the snapshot taken at load.
			statusText = featureEnabled ? CSStrings.om : CSStrings.oo;
			((GameScreen)this).btc.btu.DrawString(AlsaNor.fd.bsf, statusText, leftTextPosition, Color.DarkOrange, 0f, Vector2.Zero, AlsaNor.fl, SpriteEffects.None, 0f);
			((GameScreen)this).btc.btu.DrawString(AlsaNor.fd.bsf, statusText, rightTextPosition, Color.DarkOrange, 0f, Vector2.Zero, AlsaNor.fl, SpriteEffects.None, 0f);
			if (featureEnabled)
			{
				((GameScreen)this).btc.btu.Draw(logoTexture, logoPosition, Color.White);
			}
			// Called last so the base menu drawing lands on top of the background and text.
			base.__n8b9794607bbcacfe485db95b(gameTime);
		}
	}
}
