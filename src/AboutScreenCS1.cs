/*
 * Shows a tall picture in a window between a scaled top margin and the bottom panel, and lets the
 * player scroll it with two arrow buttons or by touching the text area. LoadContent sizes the
 * source and destination rectangles and inserts four menu entries at the positions named by
 * About1Options. The touch handlers only move targetOffset; Update eases currentOffset toward it,
 * and Draw copies currentOffset into the source rectangle's Y. Each arrow is drawn only while
 * there is more picture in its direction, and leaving the screen shows ads again when
 * AlsaNor.IsFree() holds and no game is running.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;


namespace AlsaNor
{
    /// <summary>
    /// Scrolls a tall picture through a fixed window. currentOffset and targetOffset hold the
    /// scroll offset in picture pixels, which Draw uses as the source Y.
    /// </summary>
    class AboutScreenCS1 : MenuScreen
    {
        #region Fields
        /// <summary>
        /// Last step read from an event's TouchPoint.Y; its sign chooses the scroll direction.
        /// </summary>
        int touchY = 0;
        Point scrollPoint = new Point(0);

        Vector2 textPosition;
        Rectangle textWindowSrc;
        Rectangle textWindowDst;
        Texture2D aboutScreen;
        Texture2D scrollUpTexture;
        Texture2D scrollDownTexture;

        /// <summary>
        /// Screen-pixel height of the scroll area: the viewport or screen height less the bottom
        /// panel and a scaled 64-pixel top margin.
        /// </summary>
        double textBottom;

        /// <summary>
        /// Update moves currentOffset toward targetOffset, so the handlers set only the target and
        /// the picture glides there.
        /// </summary>
        Vector2 currentOffset = new Vector2(0f, 0f);
        Vector2 targetOffset = new Vector2(0f, 0f);
        #endregion

        #region Init
        internal AboutScreenCS1(): base("")
        {
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            EnabledGestures = GestureType.VerticalDrag | GestureType.Tap;
        }

        internal override void LoadContent()
        {
            // Ads are hidden while this screen is up; OnCancel shows them again.
            if (AlsaNor.IsFree())
                AlsaNor.ShowAds(false);

            aboutScreen = AlsaNor.gameManager.screenTextures["AboutScreen"];
            scrollUpTexture = AlsaNor.gameManager.screenTextures["sndButton"];
            scrollDownTexture = AlsaNor.gameManager.screenTextures["soundButton"];
            float ratio;
            if (AlsaNor.FullScreen)
            {
                textBottom = ScreenManager.GraphicsDevice.Viewport.Height - AlsaNor.bottomPanel.Height - 64 * AlsaNor.screenScaleFactorY;
                // The source height converts textBottom into picture pixels by dividing by ratio,
                // the screen height over 480; for example, an 800-high viewport with an 80-high
                // bottom panel and scale 1 gives textBottom 656, ratio about 1.67 and a source
                // about 393 pixels tall.
                ratio = ScreenManager.GraphicsDevice.Viewport.Height / 480f;
                textWindowSrc = new Rectangle(0, 0, aboutScreen.Width,
                    (int)(textBottom / ratio));
                textWindowDst = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Width / 2, (int)(64 * AlsaNor.screenScaleFactorY),
                    (int)(aboutScreen.Width * AlsaNor.screenScaleFactorX), (int)textBottom);
            }
            else
            {
                textBottom = AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height - 64 * AlsaNor.screenScaleFactorY;
                ratio = AlsaNor.ScreenBounds.Height / 480f;
                textWindowSrc = new Rectangle(0, 0, aboutScreen.Width,
                    (int)(textBottom / ratio));
                textWindowDst = new Rectangle(AlsaNor.ScreenBounds.Width / 2, (int)(64 * AlsaNor.screenScaleFactorY),
                    (int)(aboutScreen.Width * AlsaNor.screenScaleFactorX), (int)textBottom);
            }

            // Passed as the draw origin in Draw, this offsets the picture from textWindowDst's
            // top-left corner, which sits at the screen's horizontal centre; the 32 *
            // screenScaleFactorY top offset is divided by ratio to put it in picture pixels.
            textPosition = new Vector2(aboutScreen.Width / 2 - 8, 32 * AlsaNor.screenScaleFactorY / ratio);

            // Entries are inserted at their About1Options positions in ascending order, so each
            // MenuEntries[(int)About1Options.X] lookup that follows finds the entry just added;
            // reordering the inserts breaks those lookups.
            MenuEntry ok = new MenuEntry("ok");
            ok.Selected += OnCancel;
            MenuEntries.Insert(0, ok);
            MenuEntries[(int)About1Options.Ok].Layout = AlsaNor.DoneButtonBounds;
            MenuEntry scrollUp = new MenuEntry("soundButton");
            scrollUp.Selected += OnScrollUpTouched;
            MenuEntries.Insert((int)About1Options.ScrollUp, scrollUp);
            // The up button sits just above the bottom panel, centred horizontally.
            if (AlsaNor.FullScreen)
                MenuEntries[(int)About1Options.ScrollUp].Layout = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollUpTexture.Width / 2, ScreenManager.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.bottomPanel.Height - scrollUpTexture.Height, scrollUpTexture.Width, scrollUpTexture.Height);
            else
                MenuEntries[(int)About1Options.ScrollUp].Layout = new Rectangle(AlsaNor.ScreenBounds.Width / 2 - scrollUpTexture.Width / 2, AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height - scrollUpTexture.Height, scrollUpTexture.Width, scrollUpTexture.Height);
            MenuEntry scrollDown = new MenuEntry("sndButton");
            scrollDown.Selected += OnScrollDownTouched;
            MenuEntries.Insert((int)About1Options.ScrollDown, scrollDown);
            // The down button sits 6 pixels below the top of the bottom panel.
            if (AlsaNor.FullScreen)
                MenuEntries[(int)About1Options.ScrollDown].Layout = new Rectangle(ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollDownTexture.Width / 2, ScreenManager.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.bottomPanel.Height + 6, scrollDownTexture.Width, scrollDownTexture.Height);
            else
                MenuEntries[(int)About1Options.ScrollDown].Layout = new Rectangle(AlsaNor.ScreenBounds.Width / 2 - scrollDownTexture.Width / 2, AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height + 6, scrollDownTexture.Width, scrollDownTexture.Height);
            // This entry covers everything from the top of the screen down to textBottom and
            // passes the event's own point to OnScrollTouched.
            MenuEntry textArea = new MenuEntry("noads");
            textArea.Selected += OnScrollTouched;
            MenuEntries.Insert((int)About1Options.Text, textArea);
            if (AlsaNor.FullScreen)
                MenuEntries[(int)About1Options.Text].Layout = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Bounds.Width, (int)textBottom);
            else
                MenuEntries[(int)About1Options.Text].Layout = new Rectangle(0, 0, AlsaNor.ScreenBounds.Width, (int)textBottom);

            base.LoadContent();
        }
        #endregion

        #region Handle Scroll Up
        void OnScrollUpTouched(object sender, PlayerIndexEventArgs e)
        {
            // A positive step moves toward the top of the picture and a negative step moves toward
            // the bottom. The shared scrollPoint field is reused for both buttons.
            scrollPoint.Y = 8;
            OnScrollTouched(sender, new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint));
        }
        #endregion

        #region Handle Scroll Down
        void OnScrollDownTouched(object sender, PlayerIndexEventArgs e)
        {
            // Only Y of the shared scrollPoint changes; its X keeps its initial 0.
            scrollPoint.Y = -8;
            OnScrollTouched(sender, new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint));
        }
        #endregion

        #region Handle Update
        internal override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Each update closes 80% of the remaining gap: a gap of 8 shrinks to 1.6, 0.32, 0.064
            // and then 0.0128, and that fourth update falls under 0.05 and snaps exactly onto the
            // target.
            currentOffset = Vector2.Lerp(currentOffset, targetOffset, 0.8f);
            if (Vector2.Distance(currentOffset, targetOffset) < 0.05f)
                currentOffset = targetOffset;
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #endregion
        #region Handle Touch

        #region Handle Back press
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Ads come back only when AlsaNor.IsFree() holds and no game is in progress.
            if (AlsaNor.IsFree() && AlsaNor.CurrentGame == Games.None)
                AlsaNor.ShowAds(true);

            ExitScreen();
        }
        #endregion

        #region Handle touch events
        void OnScrollTouched(object sender, PlayerIndexEventArgs e)
        {
            // A positive step lowers targetOffset.Y toward the top of the picture and a negative
            // one raises it; currentOffset follows in Update.
            touchY = e.TouchPoint.Y;
            if (touchY > 0)
            {
                // Upward steps apply only while the target is above zero, and the clamp stops
                // overshoot: a target of 5 with a step of 8 becomes -3 and is clamped to 0.
                targetOffset.Y -= (targetOffset.Y > 0) ? touchY : 0;
                if (targetOffset.Y < 0) targetOffset.Y = 0;
            }
            else
            {
                // Downward steps apply while the target is below the picture height less half of
                // textBottom. The test runs before the step, so the target can pass that limit by
                // one step: with a 1200-pixel picture and textBottom 656 the limit is 872, and a
                // target of 870 goes to 878.
                targetOffset.Y -= (targetOffset.Y < (aboutScreen.Height - (int)textBottom / 2)) ? touchY : 0;
                if (targetOffset.Y < 0) targetOffset.Y = 0;
            }
        }

        #endregion

        #endregion

        #region Handle Draw
        internal override void Draw(GameTime gameTime)
        {
            if (AlsaNor.FullScreen)
            {
                // Both orientations draw the same way and differ only in the bounds used for the
                // white background.
                ScreenManager.SpriteBatch.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
                // this is a portrait text window
                textWindowSrc.Y = (int)currentOffset.Y;
                // The up arrow appears only once the window has moved down from the top.
                if (textWindowSrc.Y > 0)
                    ScreenManager.SpriteBatch.Draw(scrollUpTexture, MenuEntries[(int)About1Options.ScrollUp].Layout,
                        Color.White);
                // The down arrow appears while the window's bottom edge is still above the
                // picture's bottom.
                if (textWindowSrc.Y < aboutScreen.Bounds.Height - textWindowSrc.Height)
                    ScreenManager.SpriteBatch.Draw(scrollDownTexture, MenuEntries[(int)About1Options.ScrollDown].Layout,
                        Color.White);
            }
            else
            {
                ScreenManager.SpriteBatch.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);
                // this is a landscape window
                textWindowSrc.Y = (int)currentOffset.Y;
                if (textWindowSrc.Y > 0)
                    ScreenManager.SpriteBatch.Draw(scrollUpTexture, MenuEntries[(int)About1Options.ScrollUp].Layout,
                        Color.White);
                if (textWindowSrc.Y < aboutScreen.Bounds.Height - textWindowSrc.Height)
                    ScreenManager.SpriteBatch.Draw(scrollDownTexture, MenuEntries[(int)About1Options.ScrollDown].Layout,
                        Color.White);

            }
            // The slice of the picture chosen by textWindowSrc is stretched into textWindowDst,
            // with textPosition as the origin.
            ScreenManager.SpriteBatch.Draw(aboutScreen, textWindowDst, textWindowSrc, Color.White, 0f, textPosition, SpriteEffects.None, 0f);
            
            base.Draw(gameTime);
        }
        #endregion

        /// <summary>
        /// Each value is the index of its entry in MenuEntries, as inserted by LoadContent.
        /// </summary>
        enum About1Options
        {
            Ok,
            ScrollUp,
            ScrollDown,
            Text,
        }


    }
}
