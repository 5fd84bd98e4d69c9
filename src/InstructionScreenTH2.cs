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
        private double visibleHeight;

        private int scrollStep = 0;
        private Point scrollPoint = new Point(0);
        private Vector2 currentOffset = new Vector2(0.0f, 0.0f);
        private Vector2 targetOffset = new Vector2(0.0f, 0.0f);
        #region Initialization

        internal InstructionScreenTH2() : base("") 
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Only taps and vertical drags are enabled; the drag delta drives the touch scrolling.
            EnabledGestures = GestureType.Tap | GestureType.VerticalDrag;
        }

        internal override void __naa52cd823b66ae2f51565341()
        {
            #region Load Content

            // A missing instructions texture is ignored here, but the code below reads its width
            // and height, so it still fails later.
            try
            {
                instructionsTexture = AlsaNor.fd.hy[v.bpr(5741)]; // Texture2D
            }
            catch (Exception)
            {
            }
            scrollUpTexture = AlsaNor.fd.hy[v.bpr(5515)]; // Texture2D
            scrollDownTexture = AlsaNor.fd.hy[v.bpr(5523)]; // Texture2D

            #endregion

            float baseScreenHeight;

            if (AlsaNor.eb)
            {
                // Visible height leaves room for the bar height from cp and a 64-pixel top margin
                // scaled by fk; the touch area and destination rectangle both use this value.
                visibleHeight = btc.GraphicsDevice.Viewport.Height - AlsaNor.cp.Height - (64f * AlsaNor.fk);

                baseScreenHeight = btc.GraphicsDevice.Viewport.Height / 480f;
            }
            else
            {
                visibleHeight = AlsaNor.fm.Height - AlsaNor.cp.Height - (64f * AlsaNor.fk);

                baseScreenHeight = AlsaNor.fm.Height / 480f;
            }

            // The origin is in source-texture pixels, so the 32-pixel shift is divided by the
            // height scale to undo scaling; the X of half the width less 8 centres the image on
            // the destination X, which is half the screen width.
            origin = new Vector2(instructionsTexture.Width / 2 - 8, 32f * AlsaNor.fk / baseScreenHeight);

            #region Starting positions of cuttable and scalable instructions

            // Source rectangle (for cutting)
            sourceRectangle = new Rectangle(0, 0, instructionsTexture.Width, (int)(visibleHeight / baseScreenHeight));

            // Destination rectangle (for scaling)
            if (AlsaNor.eb)
            {
                destinationRectangle = new Rectangle
                (
                    (btc.GraphicsDevice.Viewport.Width / 2),
                    (int)(64f * AlsaNor.fk),
                    (int)(instructionsTexture.Width * AlsaNor.fl),
                    (int)visibleHeight
                );
            }
            else
            {
                destinationRectangle = new Rectangle(AlsaNor.fm.Width / 2, (int)(64f * AlsaNor.fk), (int)(instructionsTexture.Width * AlsaNor.fl), (int)visibleHeight);
            }
            #endregion

            #region Back button

            var menuEntry = new MenuEntry(v.bpr(5529));
            menuEntry.bts += new EventHandler<PlayerIndexEventArgs>(bmn);
            // Entries are inserted at their enum index, so the insertion order here must follow
            // the TH2 values or the indexed lookups below hit the wrong entry.
            btt.Insert((int)TH2.Back, menuEntry);
            btt[(int)TH2.Back].btp = AlsaNor.co;

            #endregion

            #region Scroll up button
            // to move image up by 8 pixels
            var menuEntry1 = new MenuEntry(v.bpr(5538));
            menuEntry1.bts += new EventHandler<PlayerIndexEventArgs>(ScrollUpSelected);
            btt.Insert((int)TH2.ScrollUp, menuEntry1);

            if (AlsaNor.eb)
            {
                btt[(int)TH2.ScrollUp].btp = new Rectangle
                (
                    btc.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollUpTexture.Width / 2,
                    btc.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.cp.Height - scrollUpTexture.Height,
                    scrollUpTexture.Width,
                    scrollUpTexture.Height
                );
            }
            else
            {
                btt[(int)TH2.ScrollUp].btp = new Rectangle(AlsaNor.fm.Width / 2 - scrollUpTexture.Width / 2, AlsaNor.fm.Height - AlsaNor.cp.Height - scrollUpTexture.Height, scrollUpTexture.Width, scrollUpTexture.Height);
            }

            #endregion

            #region Scroll down button
            // to move image down by 8 pixels
            var menuEntry2 = new MenuEntry(v.bpr(5537));
            menuEntry2.bts += new EventHandler<PlayerIndexEventArgs>(ScrollDownSelected);
            btt.Insert((int)TH2.ScrollDown, menuEntry2);

            if (AlsaNor.eb)
            {
                btt[(int)TH2.ScrollDown].btp = new Rectangle
                (
                    btc.GraphicsDevice.Viewport.Bounds.Width / 2 - scrollDownTexture.Width / 2,
                    btc.GraphicsDevice.Viewport.Bounds.Height - AlsaNor.cp.Height + 6,
                    scrollDownTexture.Width,
                    scrollDownTexture.Height
                );
            }
            else
            {
                btt[(int)TH2.ScrollDown].btp = new Rectangle(AlsaNor.fm.Width / 2 - scrollDownTexture.Width / 2, AlsaNor.fm.Height - AlsaNor.cp.Height + 6, scrollDownTexture.Width, scrollDownTexture.Height);
            }

            #endregion

            #region Touch area
            var menuEntry3 = new MenuEntry(v.bpr(5546));
            menuEntry3.bts += new EventHandler<PlayerIndexEventArgs>(TouchSelected);
            btt.Insert((int)TH2.Touch, menuEntry3);

            if (AlsaNor.eb)
            {
                // The touch area covers only the visible instructions band from the top of the
                // screen, so the arrows and back button below it are hit separately.
                btt[(int)TH2.Touch].btp = new Rectangle(0, 0, btc.GraphicsDevice.Viewport.Bounds.Width, (int) visibleHeight);
            }
            else
            {
                btt[(int)TH2.Touch].btp = new Rectangle(0, 0, AlsaNor.fm.Width, (int) visibleHeight);
            }
            #endregion

            base.__naa52cd823b66ae2f51565341();
        }

        #endregion
        
        #region Handle Input

        // Method for Moving Image Up
        private void ScrollUpSelected(object sender, EventArgs e)
        {
            // Moves the image by 8 pixels
            scrollPoint.Y = 8;
            // Both arrow buttons reuse the touch handler with a fixed 8-pixel step: positive moves
            // toward the top, negative toward the bottom.
            TouchSelected(sender, new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint));
        }
        // Method for Moving Image Down
        private void ScrollDownSelected(object sender, EventArgs e)
        {
            // Moves the image by 8 pixels
            scrollPoint.Y = -8;
            TouchSelected(sender, new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint));
        }

        // Method for scrolling by the vertical amount of the input
        private void TouchSelected(object sender, EventArgs e)
        {
            // The vertical component of the input sets the step; a drag upward gives a negative Y,
            // which increases the offset and scrolls toward the bottom.
            scrollStep = ((PlayerIndexEventArgs)e).bsk.Y;

            if (scrollStep <= 0)
            {
                #region Scroll towards the bottom

                // Offset only grows while it is below texture height minus half the visible
                // height, so the image can scroll past its end by up to half a window; the check
                // is on the old value, so one step may overshoot that bound.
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

                // A positive step lowers the offset only while it is above zero; the clamp below
                // keeps it from going negative when the last step overshoots, e.g. offset 5 minus
                // 8 gives 0.
                targetOffset.Y -= targetOffset.Y > 0.0f ? scrollStep : 0;
                if (targetOffset.Y < 0.0f)
                {
                    targetOffset.Y = 0.0f;
                }
                
                #endregion
            }
        }
        protected override void __n975e9af3745c3aacf3f48ae9(PlayerIndex playerIndex)
        {
            ExitScreen();
        }
        #endregion

        #region Update
        internal override void __n02b12c6625d8eb937a299901(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Each frame moves 80% of the remaining distance toward the target, so a jump of 8
            // pixels leaves 1.6, then 0.32, then 0.064.
            currentOffset = Vector2.Lerp(currentOffset, targetOffset, 0.8f);

            // Lerp never reaches the target exactly; snapping when within 0.05 stops the offset
            // from drifting through tiny fractions forever.
            if (Vector2.Distance(currentOffset, targetOffset) < 0.05f)
                currentOffset = targetOffset;

            base.__n02b12c6625d8eb937a299901(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Draw
        internal override void __n8b9794607bbcacfe485db95b(GameTime gameTime)
        {
            if (AlsaNor.eb)
            {
                btc.btu.Draw(whitebackground, btc.GraphicsDevice.Viewport.Bounds, Color.White);
            }
            else
            {
                btc.btu.Draw(whitebackground, AlsaNor.fm, Color.White);
            }

            // The offset is truncated to whole pixels here, so the source window moves in integer
            // steps even while the easing is fractional.
            sourceRectangle.Y = (int)currentOffset.Y;

            // Not at the top: show the scroll up arrow
            if (sourceRectangle.Y > 0)
            {
                btc.btu.Draw(scrollUpTexture, btt[(int)TH2.ScrollUp].btp, Color.White);
            }

            // Not at the bottom: show the scroll down arrow
            if (sourceRectangle.Y < (instructionsTexture.Bounds.Height - destinationRectangle.Height))
            {
                btc.btu.Draw(scrollDownTexture, btt[(int)TH2.ScrollDown].btp, Color.White);
            }
            
            #region Draw them here
            btc.btu.Draw(instructionsTexture, destinationRectangle, sourceRectangle, Color.White, 0.0f, origin, SpriteEffects.None, 0.0f);
            #endregion

            base.__n8b9794607bbcacfe485db95b(gameTime);
        }
        #endregion
    }
}
