using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using AlsaNor;


namespace AlsaNor {
    /// <summary>
    /// The first instruction screen shows a scrollable instruction
    /// page together with buttons to scroll it, go back or open
    /// the offer dialog.
    /// </summary>
    internal class InstructionScreenTH1 : MenuScreen {
        #region Fields

        Texture2D scrollDownButton;
        Texture2D pageTexture;
        Texture2D scrollUpButton;
        Texture2D adButton;

        Vector2 origin;                  // Origin of texture

        Rectangle visibleRegion;         // Rectangle that defines the visible
        // region of the instruction texture

        Rectangle position;              // Rectangle where the instruction
        // texture is drawn

        Rectangle adButtonPosition;      // Rectangle where the ad button is drawn

        Point pageswipe = new Point(0);      // How much the page has moved during a gesture

        double pageHeight;               // Height of the page area above the buttons


        int scrollStep;                  // Which way we are scrolling, and how far

        Vector2 currentScroll = new Vector2(0, 0);
        Vector2 targetScroll = new Vector2(0, 0);

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        internal InstructionScreenTH1()
            : base("") {
            EnabledGestures = GestureType.Tap | GestureType.VerticalDrag;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        internal override void LoadContent() {
            bool isHere = AlsaNor.IsFree();

            if (isHere)
                AlsaNor.ShowAds(false);

            // A missing texture is swallowed here, but pageTexture is dereferenced below, so the
            // lookup still has to succeed.
            try {
                pageTexture = AlsaNor.gameManager.screenTextures[v.bpr(5709)];
            }

            catch (Exception) {
            }


            scrollUpButton = AlsaNor.gameManager.screenTextures[v.bpr(5515)];

            adButton = AlsaNor.gameManager.screenTextures[v.bpr(5734)];

            scrollDownButton = AlsaNor.gameManager.screenTextures[v.bpr(5523)];

            adButtonPosition = new Rectangle((int)(550 * AlsaNor.screenScaleFactorX),
                                            (int)(380 * AlsaNor.screenScaleFactorY),
                                            (int)(adButton.Width * AlsaNor.screenScaleFactorX),
                                            (int)(adButton.Height * AlsaNor.screenScaleFactorY));



            bool fullScreen = AlsaNor.FullScreen;

            float scale;

            if (fullScreen) {
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

                // Available height is the screen height minus the bottom button strip and a
                // 64-unit top margin scaled by screenScaleFactorY; it sets both the visible slice and the swipe
                // area.
                pageHeight = viewport.Height - AlsaNor.bottomPanel.Height - 64 * AlsaNor.screenScaleFactorY;

                // The heights are relative to a 480-pixel reference, so a 960-pixel screen gives
                // scale 2 and a slice of half the available height in texture pixels.
                scale = viewport.Height / 480f;
            } else {
                pageHeight = AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height - 64 * AlsaNor.screenScaleFactorY;

                scale = AlsaNor.ScreenBounds.Height / 480f;
            }

            // The origin is in texture pixels; x at half the width centres the page on the screen
            // midpoint, and y is the 32-unit offset divided back by scale.
            origin = new Vector2(
                 pageTexture.Width / 2 - 8,
                 (32 * AlsaNor.screenScaleFactorY) / scale);

            visibleRegion =
                new Rectangle(0,
                0,
                pageTexture.Width,
                (int)(pageHeight / scale));

            if (fullScreen) {
                position =
                    new Rectangle(ScreenManager.GraphicsDevice.Viewport.Width / 2,
                    (int)(64 * AlsaNor.screenScaleFactorY),
                    (int)(pageTexture.Width * AlsaNor.screenScaleFactorX),
                    (int)pageHeight);
            } else {
                position =
                    new Rectangle(AlsaNor.ScreenBounds.Width / 2,
                    (int)(64 * AlsaNor.screenScaleFactorY),
                    (int)(pageTexture.Width * AlsaNor.screenScaleFactorX),
                    (int)pageHeight);
            }

            MenuEntry backMenuItem = new MenuEntry(v.bpr(5529));
            backMenuItem.Selected += OnCancel;

            // The entries are inserted at fixed indices 0 to 4, matching the TH1 enum order; Draw
            // reads MenuEntries[2] and [3] by index, so this order must not change.
            MenuEntries.Insert(0, backMenuItem);

            MenuEntries[0].Layout = AlsaNor.DoneButtonBounds;


            MenuEntry adMenuItem = new MenuEntry(v.bpr(5728));
            adMenuItem.Selected += AdButtonSelected;

            MenuEntries.Insert(1, adMenuItem);

            // Its hit area is where its button is drawn: the whole bottom strip would also take
            // the taps meant for Back and the down arrow.
            MenuEntries[1].Layout = adButtonPosition;


            MenuEntry scrollUpItem = new MenuEntry(v.bpr(5538));
            scrollUpItem.Selected += ScrollUpSelected;
            MenuEntries.Insert(2, scrollUpItem);


            if (fullScreen) {
                MenuEntries[2].Layout =
                    new Rectangle((ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollUpButton.Width / 2),
                    (ScreenManager.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.bottomPanel.Height - scrollUpButton.Height),
                   scrollUpButton.Width,
                   scrollUpButton.Height);
            } else {
                MenuEntries[2].Layout =
                    new Rectangle((AlsaNor.ScreenBounds.Width / 2 - scrollUpButton.Width / 2),
                    (AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height - scrollUpButton.Height),
                   scrollUpButton.Width,
                   scrollUpButton.Height);
            }


            MenuEntry scrollDownItem = new MenuEntry(v.bpr(5537));
            scrollDownItem.Selected += ScrollDownSelected;
            MenuEntries.Insert(3, scrollDownItem);

            if (fullScreen) {
                MenuEntries[3].Layout =
                    new Rectangle((ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollDownButton.Width / 2),
                    (ScreenManager.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.bottomPanel.Height + 6),
                    scrollDownButton.Width,
                    scrollDownButton.Height);
            } else {
                MenuEntries[3].Layout =
                    new Rectangle((AlsaNor.ScreenBounds.Width / 2 - scrollDownButton.Width / 2),
                    (AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height + 6),
                    scrollDownButton.Width,
                    scrollDownButton.Height);
            }


            // The swipe entry covers the whole page area above the button strip, so a vertical
            // drag there scrolls the page by its delta.
            MenuEntry swipeItem = new MenuEntry(v.bpr(5546));
            swipeItem.Selected += SwipeSelected;
            MenuEntries.Insert(4, swipeItem);

            if (fullScreen) {
                MenuEntries[4].Layout =
                    new Rectangle(0,
                    0,
                    ScreenManager.GraphicsDevice.Viewport.Bounds.Width,
                    (int)pageHeight);
            } else {
                MenuEntries[4].Layout =
                    new Rectangle(0,
                    0,
                    AlsaNor.ScreenBounds.Width,
                    (int)pageHeight);
            }

            base.LoadContent();
        }

        /// <summary>
        /// The scroll up button is pressed
        /// </summary>
        void ScrollUpSelected(object sender, PlayerIndexEventArgs
            e) {
            // One press of the up button scrolls by 8, and the sign selects the direction in
            // SwipeSelected.
            pageswipe.Y = 8;


            SwipeSelected(sender,
                    new PlayerIndexEventArgs(PlayerIndex.One,
                    pageswipe));
        }

        /// <summary>
        /// The scroll down button is pressed
        /// </summary>
        void ScrollDownSelected(object sender, PlayerIndexEventArgs
            e) {
            pageswipe.Y = -8;


            SwipeSelected(sender,
                    new PlayerIndexEventArgs(PlayerIndex.One,
                    pageswipe));
        }

        /// <summary>
        /// The page is scrolled by the swipe of the event
        /// </summary>
        void SwipeSelected(object sender, PlayerIndexEventArgs
            e) {
            // Positive Y scrolls toward the top and negative Y toward the bottom; taps pass ±8 per
            // press, while drags pass the gesture delta.
            scrollStep = e.TouchPoint.Y;

            if (scrollStep > 0) {
                // Scrolling up only moves while the offset is above zero, then clamps at zero, so
                // an overshoot such as 5 - 8 = -3 becomes 0.
                targetScroll.Y -= targetScroll.Y > 0 ? scrollStep : 0;
                if (targetScroll.Y < 0) {
                    targetScroll.Y = 0;
                }
            } else {
                // Scrolling down stops once the offset reaches the texture height minus half the
                // visible height, which leaves the last half page on screen; because the check
                // runs before the step, one step can overshoot by up to one delta.
                targetScroll.Y -= targetScroll.Y < pageTexture.Height - (int)pageHeight / 2 ? scrollStep : 0;
                if (targetScroll.Y < 0)
                    targetScroll.Y = 0;
            }
        }

        /// <summary>
        /// The advertisement button is pressed
        /// </summary>
        void AdButtonSelected(object sender, System.EventArgs
    e) {
            bool isHere = AlsaNor.IsFree();

            if (isHere) {
                AlsaNor.DialogText.Clear();

                AlsaNor.DialogText.Insert(0, CSStrings.od);
                AlsaNor.ShowDialog(DialogType.Ads1);
            }


            // The pending swipe is reset before the next page is pushed, so a stale delta is not
            // reused when this screen returns.
            pageswipe.X = pageswipe.Y = 0;


            ScreenManager.AddScreen(new InstructionScreenTH2(), new PlayerIndex?());
        }


        /// <summary>
        /// Responds to user back input by closing the screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex) {
            bool isHere = AlsaNor.IsFree();

            // The flag is only passed on when no game is running (CurrentGame is None).
            bool mustHave = isHere && AlsaNor.CurrentGame == Games.None;

            if (mustHave)
                AlsaNor.ShowAds(true);

            ExitScreen();
        }

        #endregion

        #region Update and Draw

        internal override void Update(GameTime gametime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen) {
            // Each update moves the drawn offset 80% of the way toward the target, so a jump from
            // 0 to 8 is drawn as 6.4, then 7.68, then about 7.94.
            currentScroll = Vector2.Lerp(currentScroll, targetScroll, 0.8f);

            // Once the gap is under 0.05 the offset snaps to the target, so the lerp does not keep
            // creeping in ever smaller steps.
            bool closeEnough = Vector2.Distance(currentScroll, targetScroll) < 0.05f;
            if (closeEnough)
                currentScroll = targetScroll;

            base.Update(gametime, otherScreenHasFocus, coveredByOtherScreen);
        }


        /// <summary>
        /// Draws the instruction screen.
        /// </summary>
        internal override void Draw(GameTime gametime) {
            if (AlsaNor.FullScreen) {
                ScreenManager.SpriteBatch.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
            } else {
                ScreenManager.SpriteBatch.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);
            }

            // The scroll offset becomes the top row of the source rectangle, so scrolling picks a
            // different slice of the instruction texture rather than moving the destination.
            visibleRegion.Y = (int)currentScroll.Y;

            // The up button is only drawn when there is content above the visible slice, but its
            // entry stays in the list, so it can still be tapped while hidden.
            if (visibleRegion.Y > 0) {
                ScreenManager.SpriteBatch.Draw(scrollUpButton,
                    MenuEntries[2].Layout, Color.White);
            }

            // The down button is drawn while unseen rows remain below; the offset and the slice
            // height are both in texture pixels.
            if (visibleRegion.Y < pageTexture.Bounds.Height -
                        visibleRegion.Height) {
                ScreenManager.SpriteBatch.Draw(scrollDownButton, MenuEntries[3].Layout, Color.White);
            }

            ScreenManager.SpriteBatch.Draw(pageTexture,
                                                        position, visibleRegion,
                                                        Color.White, 0,
                                                        origin, SpriteEffects.None, 0);

            ScreenManager.SpriteBatch.Draw(adButton,
                                                        adButtonPosition, Color.White);
             base.Draw(gametime);
        }

        #endregion

        #region Page navigator

        enum TH1 {
            Back,
            Ads,
            ScrollUp,
            ScrollDown,
            Swipe
        }

        #endregion
    }
}
