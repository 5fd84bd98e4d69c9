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

		internal override void LoadContent()
		{
			// ShowAds(false) runs before the screen is built and ShowAds(true) on back only for Games.None, so
			// the setting may stay off after leaving for other games.
			if (AlsaNor.IsFree())
			{
				AlsaNor.ShowAds(false);
			}
			backgroundTexture = AlsaNor.gameManager.screenTextures["control"];
			logoTexture = AlsaNor.gameManager.screenTextures["logowhite"];
			MenuEntry item = new MenuEntry(CSStrings.ox);
			item.Selected += OnCancel;
			// Entries are inserted at fixed indices 0 to 5 and then addressed by those indices, so
			// the insertion order must match the Layout assignments that follow.
			MenuEntries.Insert(0, item);
			MenuEntries[0].Layout = AlsaNor.DoneButtonBounds;
			MenuEntry firstLinkEntry = new MenuEntry(CSStrings.om);
			firstLinkEntry.Selected += OnFirstLinkSelected;
			MenuEntries.Insert(1, firstLinkEntry);
			// Rectangles are authored in base coordinates and scaled per axis: screenScaleFactorX for X and width,
			// screenScaleFactorY for Y and height. With screenScaleFactorX = 1.5, the X of 312 becomes 468.
			MenuEntries[1].Layout = new Rectangle((int)(312f * AlsaNor.screenScaleFactorX), (int)(136f * AlsaNor.screenScaleFactorY), (int)(384f * AlsaNor.screenScaleFactorX), (int)(30f * AlsaNor.screenScaleFactorY));
			MenuEntry trackedLinkEntry = new MenuEntry(CSStrings.oq);
			trackedLinkEntry.Selected += OnTrackedLinkSelected;
			MenuEntries.Insert(2, trackedLinkEntry);
			MenuEntries[2].Layout = new Rectangle((int)(118f * AlsaNor.screenScaleFactorX), (int)(270f * AlsaNor.screenScaleFactorY), (int)(332f * AlsaNor.screenScaleFactorX), (int)(30f * AlsaNor.screenScaleFactorY));
			MenuEntry secondLinkEntry = new MenuEntry(CSStrings.ou);
			secondLinkEntry.Selected += OnSecondLinkSelected;
			MenuEntries.Insert(3, secondLinkEntry);
			MenuEntries[3].Layout = new Rectangle((int)(342f * AlsaNor.screenScaleFactorX), (int)(378f * AlsaNor.screenScaleFactorY), (int)(136f * AlsaNor.screenScaleFactorX), (int)(64f * AlsaNor.screenScaleFactorY));
			item = new MenuEntry(CSStrings.ov);
			item.Selected += OnFourthLinkSelected;
			MenuEntries.Insert(4, item);
			MenuEntries[4].Layout = new Rectangle((int)(500f * AlsaNor.screenScaleFactorX), (int)(378f * AlsaNor.screenScaleFactorY), (int)(136f * AlsaNor.screenScaleFactorX), (int)(64f * AlsaNor.screenScaleFactorY));
			item = new MenuEntry(CSStrings.ow);
			item.Selected += OnSupportSelected;
			MenuEntries.Insert(5, item);
			// Horizontally centered on the viewport minus a fixed 32 pixels, while the width
			// scales with screenScaleFactorX, so the box is only exactly centered when 80 * screenScaleFactorX equals 64.
			MenuEntries[5].Layout = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - 32, 12, (int)(80f * AlsaNor.screenScaleFactorX), (int)(80f * AlsaNor.screenScaleFactorY));
			leftTextPosition = new Vector2(110f * AlsaNor.screenScaleFactorX, 40f * AlsaNor.screenScaleFactorY);
			rightTextPosition = new Vector2(550f * AlsaNor.screenScaleFactorX, 40f * AlsaNor.screenScaleFactorY);
			// The logo shares the X of the entry at index 5, so moving that entry moves the logo
			// with it.
			logoPosition = new Vector2(MenuEntries[5].Layout.X, 21f * AlsaNor.screenScaleFactorY);
			// Captured once at load; the draw loop uses this snapshot even if IsFree() changes later.
			featureEnabled = AlsaNor.IsFree();
			base.LoadContent();
		}

		protected override void OnCancel(PlayerIndex playerIndex)
		{
			if (AlsaNor.IsFree() && AlsaNor.CurrentGame == Games.None)
			{
				AlsaNor.ShowAds(true);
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
			// CSStrings.pc is a hidden string; unless it holds an absolute address nothing is sent.
			if (Uri.TryCreate(CSStrings.pc, UriKind.Absolute, out Uri address))
			{
				webClient.UploadDataAsync(address, CSStrings.pd, data);
			}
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

		internal override void Draw(GameTime gameTime)
		{
			if (AlsaNor.FullScreen)
			{
				ScreenManager.SpriteBatch.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
			}
			else
			{
				ScreenManager.SpriteBatch.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);
			}
			if (AlsaNor.FullScreen)
			{
				ScreenManager.SpriteBatch.Draw(backgroundTexture, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
			}
			else
			{
				ScreenManager.SpriteBatch.Draw(backgroundTexture, AlsaNor.ScreenBounds, Color.White * TransitionAlpha);
			}
			// Both positions draw the same string, chosen by the snapshot taken at load.
			statusText = featureEnabled ? CSStrings.om : CSStrings.oo;
			ScreenManager.SpriteBatch.DrawString(AlsaNor.gameManager.regularFont, statusText, leftTextPosition, Color.DarkOrange, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
			ScreenManager.SpriteBatch.DrawString(AlsaNor.gameManager.regularFont, statusText, rightTextPosition, Color.DarkOrange, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
			if (featureEnabled)
			{
				ScreenManager.SpriteBatch.Draw(logoTexture, logoPosition, Color.White);
			}
			// Called last so the base menu drawing lands on top of the background and text.
			base.Draw(gameTime);
		}
	}
}
