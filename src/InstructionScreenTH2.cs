/*
 * Shows a tall instructions texture through a fixed window that scrolls vertically, with a back
 * entry, two arrow entries and a touch area registered as menu entries. LoadContent sizes the
 * window from the screen height, builds the source and destination rectangles and inserts the
 * entries at the indices TH2 names. Arrow presses and touch input all go through TouchSelected,
 * which moves targetOffset. Update eases currentOffset toward it, and Draw copies currentOffset
 * into the source rectangle's Y to pick which texture rows appear and whether each arrow is shown.
 */
using System;
using Text = System.Text;
using Threading = System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Gesture = Microsoft.Xna.Framework.Input.Touch.GestureSample;

namespace AlsaNor
{
    class InstructionScreenTH2 : MenuScreen
    {
        #region TH2

        /// <summary>
        /// Values double as indices into MenuEntries; LoadContent inserts the entries in this order
        /// and Draw reads the arrow layouts by these indices.
        /// </summary>
        enum TH2
        {
            Back = 0,       // Back button
            ScrollUp = 1,   // Scroll instructions up
            ScrollDown = 2, // Scroll instructions down

            Touch = 3       // Touch input on the instructions
        }

        #endregion

        private Vector2 origin;
        private Rectangle sourceRectangle;
        private Rectangle destinationRectangle; // To resize the instructions
        private Texture2D instructionsTexture; // Full instructions image
        private Texture2D scrollUpTexture; // Scroll up arrow
        private Texture2D scrollDownTexture; // Scroll down arrow
        /// <summary>
        /// Screen-pixel height of the instruction window, set in LoadContent and shared by the
        /// source rectangle, destination rectangle, touch area and the scroll limit in
        /// TouchSelected.
        /// </summary>
        private double visibleHeight;

        private int scrollStep = 0;
        /// <summary>
        /// Reused by the arrow handlers to pass a fixed step to TouchSelected in the same form as
        /// touch input.
        /// </summary>
        private Point scrollPoint = new Point(0);
        /// <summary>
        /// Both offsets count texture rows from the top of the instructions image; targetOffset is
        /// where input has moved to, and currentOffset trails it on each Update.
        /// </summary>
        private Vector2 currentOffset = new Vector2(0.0f, 0.0f);
        private Vector2 targetOffset = new Vector2(0.0f, 0.0f);
        #region Initialization

        internal InstructionScreenTH2() : base("") 
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Only taps and vertical drags are enabled for this screen.
            EnabledGestures = GestureType.Tap | GestureType.VerticalDrag;
        }

        internal override void LoadContent()
        {
            #region Load Content

            try
            {
                // An exception thrown by this lookup is caught and discarded, so
                // instructionsTexture keeps its previous value; the code below reads its Width and
                // Height.
                instructionsTexture = AlsaNor.gameManager.screenTextures[v.bpr(5741)]; // Texture2D
            }
            catch (Exception)
            {
            }
            scrollUpTexture = AlsaNor.gameManager.screenTextures[v.bpr(5515)]; // Texture2D
            scrollDownTexture = AlsaNor.gameManager.screenTextures[v.bpr(5523)]; // Texture2D

            #endregion

            float scale;

            if (AlsaNor.FullScreen)
            {
                // Visible height leaves room for the bar height from bottomPanel and a 64-pixel top margin
                // scaled by screenScaleFactorY; the touch area and destination rectangle both use this value.
                visibleHeight = ScreenManager.GraphicsDevice.Viewport.Height - AlsaNor.bottomPanel.Height - (64f * AlsaNor.screenScaleFactorY);

                // scale maps a 480-row design height to the screen. For example, a 960-pixel
                // viewport gives 2, so the source rectangle takes visibleHeight/2 texture rows and
                // the destination stretches them over visibleHeight screen rows.
                scale = ScreenManager.GraphicsDevice.Viewport.Height / 480f;
            }
            else
            {
                visibleHeight = AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height - (64f * AlsaNor.screenScaleFactorY);

                scale = AlsaNor.ScreenBounds.Height / 480f;
            }

            // SpriteBatch applies origin in source-texture pixels. The x value centres the
            // texture, less 8 pixels, on the destination's mid-screen X. The y value is divided by
            // scale so that, after stretching, it lifts the image about 32*screenScaleFactorY
            // screen pixels above the destination's Y.
            origin = new Vector2(instructionsTexture.Width / 2 - 8, 32f * AlsaNor.screenScaleFactorY / scale);

            #region Starting positions of cuttable and scalable instructions

            // Source rectangle (for cutting)
            sourceRectangle = new Rectangle(0, 0, instructionsTexture.Width, (int)(visibleHeight / scale));

            // Destination rectangle (for scaling)
            if (AlsaNor.FullScreen)
            {
                // X is the screen centre because origin shifts the image left by about half its
                // width; later, only sourceRectangle.Y changes, in Draw.
                destinationRectangle = new Rectangle
                (
                    (ScreenManager.GraphicsDevice.Viewport.Width / 2),
                    (int)(64f * AlsaNor.screenScaleFactorY),
                    (int)(instructionsTexture.Width * AlsaNor.screenScaleFactorX),
                    (int)visibleHeight
                );
            }
            else
            {
                destinationRectangle = new Rectangle(AlsaNor.ScreenBounds.Width / 2, (int)(64f * AlsaNor.screenScaleFactorY), (int)(instructionsTexture.Width * AlsaNor.screenScaleFactorX), (int)visibleHeight);
            }
            #endregion

            #region Back button

            var backEntry = new MenuEntry(v.bpr(5529));
            backEntry.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
            // Inserting at 0, 1, 2 and then 3 leaves each entry at the index its TH2 value names,
            // because each insert shifts only entries at or after its own index.
            MenuEntries.Insert((int)TH2.Back, backEntry);
            MenuEntries[(int)TH2.Back].Layout = AlsaNor.DoneButtonBounds;

            #endregion

            #region Scroll up button
            // to move image up by 8 pixels
            var scrollUpEntry = new MenuEntry(v.bpr(5538));
            scrollUpEntry.Selected += new EventHandler<PlayerIndexEventArgs>(ScrollUpSelected);
            MenuEntries.Insert((int)TH2.ScrollUp, scrollUpEntry);

            if (AlsaNor.FullScreen)
            {
                // The scroll up arrow sits centred directly above the bottom panel.
                MenuEntries[(int)TH2.ScrollUp].Layout = new Rectangle
                (
                    ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollUpTexture.Width / 2,
                    ScreenManager.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.bottomPanel.Height - scrollUpTexture.Height,
                    scrollUpTexture.Width,
                    scrollUpTexture.Height
                );
            }
            else
            {
                MenuEntries[(int)TH2.ScrollUp].Layout = new Rectangle(AlsaNor.ScreenBounds.Width / 2 - scrollUpTexture.Width / 2, AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height - scrollUpTexture.Height, scrollUpTexture.Width, scrollUpTexture.Height);
            }

            #endregion

            #region Scroll down button
            // to move image down by 8 pixels
            var scrollDownEntry = new MenuEntry(v.bpr(5537));
            scrollDownEntry.Selected += new EventHandler<PlayerIndexEventArgs>(ScrollDownSelected);
            MenuEntries.Insert((int)TH2.ScrollDown, scrollDownEntry);

            if (AlsaNor.FullScreen)
            {
                // The scroll down arrow sits centred, 6 pixels below the top of the bottom panel.
                MenuEntries[(int)TH2.ScrollDown].Layout = new Rectangle
                (
                    ScreenManager.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollDownTexture.Width / 2,
                    ScreenManager.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.bottomPanel.Height + 6,
                    scrollDownTexture.Width,
                    scrollDownTexture.Height
                );
            }
            else
            {
                MenuEntries[(int)TH2.ScrollDown].Layout = new Rectangle(AlsaNor.ScreenBounds.Width / 2 - scrollDownTexture.Width / 2, AlsaNor.ScreenBounds.Height - AlsaNor.bottomPanel.Height + 6, scrollDownTexture.Width, scrollDownTexture.Height);
            }

            #endregion

            #region Touch area
            var touchEntry = new MenuEntry(v.bpr(5546));
            touchEntry.Selected += new EventHandler<PlayerIndexEventArgs>(TouchSelected);
            MenuEntries.Insert((int)TH2.Touch, touchEntry);

            if (AlsaNor.FullScreen)
            {
                // Covers the full width from the top down to visibleHeight, over the instructions
                // window.
                MenuEntries[(int)TH2.Touch].Layout = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Bounds.Width, (int) visibleHeight);
            }
            else
            {
                MenuEntries[(int)TH2.Touch].Layout = new Rectangle(0, 0, AlsaNor.ScreenBounds.Width, (int) visibleHeight);
            }
            #endregion

            base.LoadContent();
        }

        #endregion
        
        #region Handle Input

        // Method for Moving Image Up
        private void ScrollUpSelected(object sender, EventArgs e)
        {
            // Moves the image by 8 pixels
            scrollPoint.Y = 8;
            // A positive Y takes the towards-the-top branch of TouchSelected, lowering
            // targetOffset by 8 texture rows.
            TouchSelected(sender, new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint));
        }
        // Method for Moving Image Down
        private void ScrollDownSelected(object sender, EventArgs e)
        {
            // Moves the image by 8 pixels
            scrollPoint.Y = -8;
            // A negative Y takes the other branch, raising targetOffset by 8 texture rows.
            TouchSelected(sender, new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint));
        }

        // Method for scrolling by the vertical amount of the input
        private void TouchSelected(object sender, EventArgs e)
        {
            // Only TouchPoint.Y is used; the cast throws if e is not a PlayerIndexEventArgs.
            scrollStep = ((PlayerIndexEventArgs)e).TouchPoint.Y;

            if (scrollStep <= 0)
            {
                #region Scroll towards the bottom

                // Subtracting a negative step raises the offset, but only while it is below the
                // texture height minus half of visibleHeight, so it can pass that limit by at most
                // one step. For example, height 1000 and visibleHeight 400 give a limit of 800:
                // 796 moves to 804, but 804 stays put. A step of 0 changes nothing.
                targetOffset.Y -= targetOffset.Y < (instructionsTexture.Height - ((int)visibleHeight / 2)) ? scrollStep : 0;

                if (targetOffset.Y < 0.0f)
                {
                    targetOffset.Y = 0.0f;
                }

                #endregion
            }
            else
            {
                #region Scroll towards the top

                // A positive step lowers the offset only while it is above 0, and the clamp below
                // stops it at 0; for example, 5 minus 8 becomes 0.
                targetOffset.Y -= targetOffset.Y > 0.0f ? scrollStep : 0;
                if (targetOffset.Y < 0.0f)
                {
                    targetOffset.Y = 0.0f;
                }
                
                #endregion
            }
        }
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }
        #endregion

        #region Update
        internal override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Each Update closes 80% of the remaining gap. Moving from 0 toward 8 gives 6.4, 7.68,
            // 7.936 and then 7.9872; at that fourth update the gap of 0.0128 is under 0.05, so it
            // snaps to 8.
            currentOffset = Vector2.Lerp(currentOffset, targetOffset, 0.8f);

            if (Vector2.Distance(currentOffset, targetOffset) < 0.05f)
                currentOffset = targetOffset;

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Draw
        internal override void Draw(GameTime gameTime)
        {
            if (AlsaNor.FullScreen)
            {
                // The white background is drawn first so that the arrows and instructions drawn
                // after it appear on top.
                ScreenManager.SpriteBatch.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
            }
            else
            {
                ScreenManager.SpriteBatch.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);
            }

            // Truncating to int picks whole texture rows; this one value decides both the visible
            // slice of the image and which arrows appear.
            sourceRectangle.Y = (int)currentOffset.Y;

            // Not at the top: show the scroll up arrow
            if (sourceRectangle.Y > 0)
            {
                // The up arrow shows whenever any rows are hidden above the window.
                ScreenManager.SpriteBatch.Draw(scrollUpTexture, MenuEntries[(int)TH2.ScrollUp].Layout, Color.White);
            }

            // Not at the bottom: show the scroll down arrow
            if (sourceRectangle.Y < (instructionsTexture.Bounds.Height - sourceRectangle.Height))
            {
                // The down arrow shows while Y plus sourceRectangle.Height is still short of the
                // texture height, meaning rows remain below the window.
                ScreenManager.SpriteBatch.Draw(scrollDownTexture, MenuEntries[(int)TH2.ScrollDown].Layout, Color.White);
            }
            
            #region Draw them here
            // Draws only the rows inside sourceRectangle, stretched into destinationRectangle and
            // shifted by origin.
            ScreenManager.SpriteBatch.Draw(instructionsTexture, destinationRectangle, sourceRectangle, Color.White, 0.0f, origin, SpriteEffects.None, 0.0f);
            #endregion

            base.Draw(gameTime);
        }
        #endregion
    }
}
