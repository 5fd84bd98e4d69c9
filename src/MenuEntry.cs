/*
 * Draws one menu tile per call, choosing its art by the index passed to Draw, and tracks a
 * selection fade in Update. Tiles 0 to 6 play a cowboy animation from a shared sprite sheet inside
 * one of seven scaled areas. After each pass they show an idle image for a set number of game-time
 * seconds before playing again. Tiles 7 to 10 draw one static texture. Drawing only happens while
 * a screen of a particular type is present and active in the screen manager, and selection is
 * reported to listeners through the Selected event raised by OnSelectEntry.
 */
using System;
using System.Linq;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Javax.Microedition.Khronos.Opengles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Path = System.IO.Path;
using Debug = System.Diagnostics.Debug;
namespace AlsaNor
{
    /// <summary>
    /// Each instance holds its own animation state (animCycle, isResting, timeClicked), so separate
    /// entries animate independently, but one entry drawn with different index values shares that
    /// state across them.
    /// </summary>
    class MenuEntry
    {
        String text;
        /// <summary>
        /// Each area is used by one index in Draw: 0 uses animArea4, 1 animArea3, 2 animArea5, 3
        /// animArea2, 4 animArea6, 5 animArea1 and 6 animArea7.
        /// </summary>
        Rectangle animArea1;
        Rectangle animArea2;
		Rectangle animArea3;
        Rectangle animArea4;
        Rectangle animArea5;
        Rectangle animArea6;
        Rectangle animArea7;
        Color darkGray;
        Color white;
        ScreenManager screenMgr;
        SpriteBatch spriteBatch;

		/// <summary>
		/// Kept between 0 and 1 by Update, and separate from the SelectionFade property.
		/// </summary>
		float selectionFade = 0;
        Rectangle layBkg;
		/// <summary>
		/// Total game time in seconds when the last animation pass reached its final frame; the
		/// resting wait is measured from here.
		/// </summary>
		double timeClicked;
		/// <summary>
		/// True while the idle image is shown instead of the animation; set when a pass ends and
		/// cleared once the wait has elapsed.
		/// </summary>
		bool isResting = false;
		bool oneActiveScreen = false;
		bool isActive = false;
		/// <summary>
		/// Advances by one for each animated Draw call, not per second, so the animation speed
		/// follows the draw rate. Reset to 0 when resting ends so each pass starts at frame 0.
		/// </summary>
		int animCycle = 0;

        internal String Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Destination rectangle for the idle image and for each index's top texture; it must be
        /// set before Draw, since the constructor leaves it as an empty rectangle.
        /// </summary>
        internal Rectangle Layout
        {
            get { return layBkg; }
            set { layBkg = value; }
        }

        private enum MenuEntries
        {
			Play,
			Cpu,
			Shop,
			Settings,
			GooglePlay,
			Unlock_2,
			InAppSettings,
			Contacts,
            Rate,
			G2,
			How,
			Off
        }
        internal MenuEntry(string text)
        {
            white = Color.White;
            darkGray = Color.DarkGray;
            // Each rectangle scales a base layout by AlsaNor.screenScaleFactorX and screenScaleFactorY,
            // and the int cast cuts off fractions. For example, with screenScaleFactorX = 1.5,
            // X = 31 * 1.5 = 46.5, which becomes 46. animArea4 uses a Y of -1, so after scaling it
            // can start slightly above the top edge.
            animArea1 = new Rectangle(
               (int)(31.0f * AlsaNor.screenScaleFactorX), // X
               (int)(286.0f * AlsaNor.screenScaleFactorY), // Y
              (int)(115.0f * AlsaNor.screenScaleFactorX), // width
             (int)(115.0f * AlsaNor.screenScaleFactorY));// height
            animArea2 = new Rectangle(
				(int)(14.0f * AlsaNor.screenScaleFactorX), // X
				(int)(152.0f * AlsaNor.screenScaleFactorY), // Y
              (int)(115.0f * AlsaNor.screenScaleFactorX), // width
             (int)(115.0f * AlsaNor.screenScaleFactorY));// height
			animArea3 = new Rectangle(
			(int)(140.0f * AlsaNor.screenScaleFactorX), // X
			(int)(39.0f * AlsaNor.screenScaleFactorY), // Y
			(int)(115.0f * AlsaNor.screenScaleFactorX), // width
			(int)(115.0f * AlsaNor.screenScaleFactorY));// height
			animArea4 = new Rectangle(
				(int)(336.0f * AlsaNor.screenScaleFactorX), // X
				(int)(-1.0f * AlsaNor.screenScaleFactorY), // Y
			 (int)(128.0f * AlsaNor.screenScaleFactorX), // width
			(int)(128.0f * AlsaNor.screenScaleFactorY));// height
			animArea5 = new Rectangle(
				(int)(540.0f * AlsaNor.screenScaleFactorX), // X
				(int)(39.0f * AlsaNor.screenScaleFactorY), // Y
			 (int)(115.0f * AlsaNor.screenScaleFactorX), // width
			(int)(115.0f * AlsaNor.screenScaleFactorY));// height
			animArea6 = new Rectangle(
				(int)(630.0f * AlsaNor.screenScaleFactorX), // X
				(int)(152.0f * AlsaNor.screenScaleFactorY), // Y
			(int)(115.0f * AlsaNor.screenScaleFactorX), // width
			(int)(115.0f * AlsaNor.screenScaleFactorY));// height
			animArea7 = new Rectangle((int)(624.0f * AlsaNor.screenScaleFactorX), // X
				(int)(286.0f * AlsaNor.screenScaleFactorY), // Y
			(int)(115.0f * AlsaNor.screenScaleFactorX), // width
			(int)(115.0f * AlsaNor.screenScaleFactorY));// height

			// These start fully masked and unselected; Update does not change them, it moves the
			// selectionFade field instead.
			MaskFade = 1f;
			SelectionFade = 0f;
			this.text = text;
		}
		internal float MaskFade { get; set; }
		internal float SelectionFade { get; set; }
		/// <summary>
		/// Event raised when the menu entry is selected.
		/// </summary>
		internal event EventHandler<PlayerIndexEventArgs> Selected;

		/// <summary>
		/// Method for raising the Selected event.
		/// </summary>
		protected internal virtual void OnSelectEntry(PlayerIndex playerIndex, Point pos)
		{
			// The event is null when no handler is subscribed, so the check avoids a
			// NullReferenceException; handlers receive this entry as sender plus the player index
			// and the point passed in.
			if (Selected != null)
				Selected(this, new PlayerIndexEventArgs(playerIndex, pos));
		}	

		/// <summary>
		/// Updates the menu entry.
		/// </summary>
		internal virtual void Update(MenuScreen screen, bool select, GameTime gameTime)
        {
            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;
            // Example: at 60 frames per second ElapsedGameTime is about 0.0167 s, so each step is
            // about 0.067 and a full fade from 0 to 1 takes about 15 updates; the clamp keeps the
            // value in 0 to 1 however long a frame lasts.
            if (select)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }
		/// <summary>
		/// Draws the menu entry. This can be overridden to customize the appearance.
		/// </summary>
		internal virtual void Draw(MenuScreen screen, bool selected, GameTime gameTime, int index)
		{
			// Both flags are reset every call so a screen found on an earlier call cannot let
			// drawing continue after it is gone.
			isActive = false;
			oneActiveScreen = false;
			screenMgr = screen.ScreenManager;
            // need to have at least one screen being displayed to get the spritebatch to draw correctly 
            foreach (GameScreen screenForBatch in screenMgr.GetScreens())
            {
                // Matches screens by the simple type name returned by v.bpr(11392) and stops at
                // the first match; only that screen's IsActive counts.
                if (screenForBatch.GetType().Name.Equals(v.bpr(11392))) { oneActiveScreen = true; isActive = screenForBatch.IsActive; break; }
            }
            // If no matching screen exists or it is inactive, nothing is drawn and animCycle does
            // not advance, so the animation pauses rather than skipping frames; the resting timer
            // still runs because it uses total game time.
            if (!oneActiveScreen || !isActive ) return;
			// The batch comes from the game's service container through AlsaNor.screenManager, not
			// from screenMgr. No Begin or End is called here, so the caller must already have
			// begun the batch.
			spriteBatch = (SpriteBatch)AlsaNor.screenManager.Game.Services.GetService(typeof(SpriteBatch));
			selected = false;
			// Cases 0 to 6 share one pattern and differ only in the animation area, the top
			// texture and the resting time: 24 s for 0, 36 s for 1, 32 s for 6 and 28 s for the
			// rest. To change one tile, edit its case alone.
			switch (index) 
			{
					case 0:// Loading screen cowboy
						// While resting, the idle image covers the whole Layout instead of the
						// smaller animation area.
						if (isResting)
						{
							spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 24)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
							// The modulo 41 keeps counter in 0 to 40, but the pass ends at 38, so
							// frames 0 to 38 are drawn, 39 in all.
							int counter = animCycle++ % 41;
							// The source cell comes from two independent moduli. Example: counter
							// 12 gives frameX = 12 % 5 * 148 = 296 and frameY = 12 % 8 * 148 =
							// 592, so the 148 by 148 cell at (296, 592) is scaled into animArea4.
							int frameX = counter % 5 * 148;
							int frameY = counter % 8 * 148;
						spriteBatch.Draw(screenMgr.SpriteSheet, animArea4, new Rectangle(frameX, frameY, 148, 148), white);
						// Frame 38 is drawn on this call and resting begins on the next; animCycle
						// stays at 39 until resting ends and resets it.
						if (counter == 38)
						{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
							isResting = true;
						}
						
						}
						// Drawn after the animation or idle image in both branches, so this
						// texture is layered over them when the batch draws in call order.
						spriteBatch.Draw(screenMgr.LoadingTop, Layout, white);
						break;
					case 1:// Login screen cowboy
						if (isResting)
						{
							spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 36)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
                        int counter = animCycle++ % 41;
                        int frameX = counter % 5 * 148;
                        int frameY = counter % 8 * 148;

                        spriteBatch.Draw(screenMgr.SpriteSheet, animArea3, new Rectangle(frameX, frameY, 148, 148), white);

						if (counter == 38)
						{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
							isResting = true;
						}
						}
						spriteBatch.Draw(screenMgr.LoginTop, Layout, white);
						break;
					case 2:// Settings screen cowboy
						if (isResting)
						{
							spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 28)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
							int counter = animCycle++ % 41;
							int frameX = counter % 5 * 148;
							int frameY = counter % 8 * 148;
						spriteBatch.Draw(screenMgr.SpriteSheet, animArea5, new Rectangle(frameX, frameY, 148, 148), white);

                        if (counter == 38)
						{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
							isResting = true;
						}
						}
						spriteBatch.Draw(screenMgr.SettingsTop, Layout, white);
                    break;
					case 3:// In App Settings screen cowboy
						if (isResting)
						{
						spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 28)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
						int counter = animCycle++ % 41;
							int frameX = counter % 5 * 148;
							int frameY = counter % 8 * 148;
						spriteBatch.Draw(screenMgr.SpriteSheet, animArea2, new Rectangle(frameX, frameY, 148, 148), white);
							
						if (counter == 38)
						{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
							isResting = true;
						}
						}
						spriteBatch.Draw(screenMgr.InAppSettingsTop, Layout, white);
						break;
					case 4:// Contacts/Options screen cowboy
						if (isResting)
						{
						spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 28)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
							int counter = animCycle++ % 41;
							
							int frameX = counter % 5 * 148;
							int frameY = counter % 8 * 148;
						spriteBatch.Draw(screenMgr.SpriteSheet, animArea6, new Rectangle(frameX, frameY, 148, 148), white);

						if (counter == 38)
						{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
							isResting = true;
						}
                    }
						spriteBatch.Draw(screenMgr.ContactsTop, Layout, white);
						break;
					case 5:// Rate screen cowboy
						if (isResting)
						{
						spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 28)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
						int counter = animCycle++ % 41;
							int frameX = counter % 5 * 148;
							int frameY = counter % 8 * 148;
						spriteBatch.Draw(screenMgr.SpriteSheet, animArea1, new Rectangle(frameX, frameY, 148, 148), white);

                        if (counter == 38)
						{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
							isResting = true;
						}
                    }
						spriteBatch.Draw(screenMgr.RateTop, Layout, white);
						break;
					case 6:// Shop screen cowboy
						if(isResting)
						{
						spriteBatch.Draw(screenMgr.IdleSprite, Layout, white);
							if (gameTime.TotalGameTime.TotalSeconds - timeClicked >= 32)
							{
								isResting = false;
								animCycle = 0;
							}
						}
						else
						{
						int counter = animCycle++ % 41;
							int frameX = counter % 5 * 148;
							int frameY = counter % 8 * 148;
						spriteBatch.Draw(screenMgr.SpriteSheet, animArea7, new Rectangle(frameX, frameY, 148, 148), white);
							if (counter == 38)
							{
							timeClicked = gameTime.TotalGameTime.TotalSeconds;
								isResting = true;
							}
                    }
                        spriteBatch.Draw(screenMgr.ShopTop, Layout, white);
						break;
					// Cases 7 to 10 draw a single static texture and keep no animation state. Any
					// other value of index draws nothing.
					case 7:// Google
						// Static tiles draw straight into Layout with a white tint, which leaves
						// the texture colours unchanged.
						spriteBatch.Draw(screenMgr.GooglePlay, Layout, white);
						break;
					case 8:// Quit
						spriteBatch.Draw(screenMgr.Quit, Layout, white);
						break;
					case 9:// Safari
						spriteBatch.Draw(screenMgr.Safari, Layout, white);
						break;
					case 10:// Holdem
						spriteBatch.Draw(screenMgr.Holdem, Layout, white);
						break;
					default:
						break;
				}
        }
    }
}
