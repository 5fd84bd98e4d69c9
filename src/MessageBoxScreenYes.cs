/*
 * A modal dialog screen built on MenuScreen that records the player's answer in
 * AlsaNor.GameResponseByPlayer. LoadContent sets AlsaNor.popupShowing, hides ads in the free build
 * and fetches textures from the shared screenTextures table by v.bpr keys. For a Message dialog it
 * adds one close entry; for any other dialog it adds three entries in a row. Entry 2 runs
 * fnMSGBoxYes_YesClick, which sets Yes, and the other entries are bound to OnCancel handlers. Both
 * close paths clear popupShowing before ExitScreen. Draw paints the background, the button images
 * chosen by dialog type, and up to 11 lines of AlsaNor.DialogText.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Microsoft.Xna.Framework.Input;


namespace AlsaNor
{
    /// <summary>
    /// Modal pop-up over a MenuScreen; sets AlsaNor.GameResponseByPlayer to Yes or No when closed and pauses
    /// the ad banner while open.
    /// </summary>
    internal class MessageBoxScreenYes : MenuScreen
    {
        /// <summary>
        /// Holds the last scroll step that fnMSGBoxPoint read from the touch point's Y.
        /// </summary>
        int offset;
        double popHeight;
        Point scrollPoint;
        Texture2D popmsg;
        Vector2 currentPos;
        /// <summary>
        /// Scroll target changed by fnMSGBoxPoint; Update eases currentPos toward it.
        /// </summary>
        Vector2 finalPos;
        Vector2 popPos;
        Vector2 msgPos;
        /// <summary>
        /// Only the Y of this rectangle is read, in Draw, where it picks the first text line to
        /// draw.
        /// </summary>
        Rectangle msgRect;
        Rectangle msgRect2;
        Rectangle yesRect;
        Texture2D yesButton;
        Texture2D noButton;
        Texture2D jsmOwnerButton;
        Texture2D jsmVisitorButton;
        Texture2D yesDisable;
        /// <summary>
        /// Chooses the entry layout in LoadContent, the button images in Draw, and whether ads
        /// resume or the screen manager is re-shown on close.
        /// </summary>
        DialogType whatDialog;
        Vector2 msgBound;

        internal MessageBoxScreenYes(DialogType whatDialog)
            : base("")
        {
            this.whatDialog = whatDialog;
            IsPopup = true;
        }

        internal override void LoadContent()
        {
            // The flag stays set until one of the two close paths clears it.
            AlsaNor.popupShowing = true;
            // Ads are hidden for every dialog type in the free build, but the close paths show
            // them again only for Confirm.
            if (AlsaNor.IsFree())
            {
                AlsaNor.ShowAds(false);
            }

            popmsg = AlsaNor.gameManager.screenTextures[v.bpr(2340)];
            yesButton = AlsaNor.gameManager.screenTextures[v.bpr(2373)];
            noButton = AlsaNor.gameManager.screenTextures[v.bpr(2377)];
            jsmOwnerButton = AlsaNor.gameManager.screenTextures[v.bpr(2364)];
            jsmVisitorButton = AlsaNor.gameManager.screenTextures[v.bpr(2399)];
            yesDisable = AlsaNor.gameManager.screenTextures[v.bpr(2357)];

            if (whatDialog == DialogType.Message)
            {
                MenuEntry closeEntry = new MenuEntry(v.bpr(2404));
                closeEntry.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
                // Entries are inserted at fixed indices 0, 1 and 2 because Draw reads MenuEntries
                // by those indices to place each button image.
                MenuEntries.Insert(0, closeEntry);
                // The layout spans all of ScreenBounds, so a touch anywhere on the screen selects
                // this entry.
                MenuEntries[0].Layout = new Rectangle(0, 0, AlsaNor.ScreenBounds.Width, AlsaNor.ScreenBounds.Height);
                // Height is scaled by screenScaleFactorX, like the width, so the image keeps its
                // aspect ratio.
                yesRect = new Rectangle((int)(44 * AlsaNor.screenScaleFactorX), (int)(250 * AlsaNor.screenScaleFactorY), (int)(yesDisable.Width * AlsaNor.screenScaleFactorX), (int)(yesDisable.Height * AlsaNor.screenScaleFactorX));
            }
            else
            {
                MenuEntry firstEntry = new MenuEntry(v.bpr(2411));
                firstEntry.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
                MenuEntries.Insert(0, firstEntry);
                // The three buttons are 84 by 84 scaled units in one row at x 258, 366 and 448. At
                // scale 1.0 the first spans 258 to 342 and the second 366 to 450.
                MenuEntries[0].Layout = new Rectangle((int)(258 * AlsaNor.screenScaleFactorX), (int)(265 * AlsaNor.screenScaleFactorY), (int)(84 * AlsaNor.screenScaleFactorX), (int)(84 * AlsaNor.screenScaleFactorY));

                MenuEntry secondEntry = new MenuEntry(v.bpr(2412));
                secondEntry.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
                MenuEntries.Insert(1, secondEntry);
                MenuEntries[1].Layout = new Rectangle((int)(366 * AlsaNor.screenScaleFactorX), (int)(265 * AlsaNor.screenScaleFactorY), (int)(84 * AlsaNor.screenScaleFactorX), (int)(84 * AlsaNor.screenScaleFactorY));

                MenuEntry yesEntry = new MenuEntry(v.bpr(2401));
                yesEntry.Selected += new EventHandler<PlayerIndexEventArgs>(fnMSGBoxYes_YesClick);
                MenuEntries.Insert(2, yesEntry);
                MenuEntries[2].Layout = new Rectangle((int)(448 * AlsaNor.screenScaleFactorX), (int)(265 * AlsaNor.screenScaleFactorY), (int)(84 * AlsaNor.screenScaleFactorX), (int)(84 * AlsaNor.screenScaleFactorY));
            }

            // The pop-up area is the viewport minus a 122-unit margin at top and bottom; at
            // screenScaleFactorY 1.0 and a height of 480 this gives 480 - 244 = 236.
            popHeight = ScreenManager.GraphicsDevice.Viewport.Height - 2 * (int)(122 * AlsaNor.screenScaleFactorY);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // X is half the pop-up texture width, not half the viewport.
            popPos = new Vector2(popmsg.Width / 2, 122 * AlsaNor.screenScaleFactorY);
            msgPos = new Vector2(54 * AlsaNor.screenScaleFactorX, 122 * AlsaNor.screenScaleFactorY);
            msgRect = new Rectangle(0, 0, popmsg.Width, (int)popHeight);
            // X is half the viewport width, so this rectangle starts at the screen's horizontal
            // centre.
            msgRect2 = new Rectangle(viewport.Width / 2, (int)(64 * AlsaNor.screenScaleFactorY), popmsg.Width, (int)popHeight);

            base.LoadContent();
        }

        /// <summary>
        /// Reached only from entry 2. Yes is stored before ExitScreen, so it is already set when
        /// the screen closes.
        /// </summary>
        private void fnMSGBoxYes_YesClick(object sender, System.EventArgs args)
        {
            if (AlsaNor.IsFree() && whatDialog == DialogType.Confirm)
            {
                AlsaNor.ShowAds(true);
            }

            AlsaNor.popupShowing = false;
            AlsaNor.GameResponseByPlayer = Responses.Yes;

            ExitScreen();
        }

        private void fnMSGBox_ScrollUp(object sender, System.EventArgs args)
        {
            // scrollPoint.Y carries the scroll step of 8 to fnMSGBoxPoint; a positive value scrolls
            // up, a negative value scrolls down.
            scrollPoint.Y = 8;
            PlayerIndexEventArgs scrollArgs = new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint);
            fnMSGBoxPoint(sender, scrollArgs);
        }

        private void fnMSGBox_ScrollDown(object sender, System.EventArgs args)
        {
            scrollPoint.Y = -8;
            PlayerIndexEventArgs scrollArgs = new PlayerIndexEventArgs(PlayerIndex.One, scrollPoint);
            fnMSGBoxPoint(sender, scrollArgs);
        }

        /// <summary>
        /// Moves finalPos.Y by the step carried in the touch point's Y and keeps it at zero or
        /// above.
        /// </summary>
        private void fnMSGBoxPoint(object sender, System.EventArgs args)
        {
            offset = ((PlayerIndexEventArgs)args).TouchPoint.Y;

            if (offset > 0)
            {
                // A positive step lowers finalPos.Y only while it is above 0. From 4 with a step
                // of 8 it reaches -4, and the check below clamps that to 0.
                finalPos.Y -= finalPos.Y > 0 ? offset : 0;
            }
            else
            {
                // A negative step raises finalPos.Y only while it is below popmsg.Height minus
                // popHeight. With a height of 300 and popHeight 236 the limit is 64, and one step
                // of 8 can pass it by up to 7.
                finalPos.Y -= finalPos.Y < popmsg.Height - (int)popHeight ? offset : 0;
            }

            if (finalPos.Y < 0)
            {
                finalPos.Y = 0;
            }
        }

        /// <summary>
        /// Stores No, restores ads for a free-build Confirm, and re-shows the screen manager for
        /// Message before exiting.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            AlsaNor.popupShowing = false;
            AlsaNor.GameResponseByPlayer = Responses.No;

            if (AlsaNor.IsFree() && whatDialog == DialogType.Confirm)
            {
                AlsaNor.ShowAds(true);
            }

            // Closing an information box re-enables and shows the screen manager, which hosts the main menu.
            if (whatDialog == DialogType.Message)
            {
                AlsaNor.screenManager.Enabled = true;
                AlsaNor.screenManager.Visible = true;
            }

            ExitScreen();
        }


        internal override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Each update covers 80% of the remaining gap. Going from 0 to 10 gives 8, then 9.6,
            // then 9.92, and so on until the gap is under 0.05 and the value snaps to the target.
            currentPos = Vector2.Lerp(currentPos, finalPos, 0.8f);
            if (Vector2.Distance(currentPos, finalPos) < 0.05f)
            {
                currentPos = finalPos;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }


        internal override void Draw(GameTime gameTime)
        {
            if (AlsaNor.FullScreen)
            {
                // The background is stretched over the viewport or ScreenBounds and faded by
                // TransitionAlpha, while the buttons are drawn at full opacity.
                ScreenManager.SpriteBatch.Draw(popmsg, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
            }
            else
            {
                ScreenManager.SpriteBatch.Draw(popmsg, AlsaNor.ScreenBounds, Color.White * TransitionAlpha);
            }

            switch (whatDialog)
            {
                case DialogType.YesNo:
                    // YesNo reads entries 0 and 2, Ok reads entry 1, and Confirm reads entries 0
                    // and 2. All of these exist only in the non-Message layout.
                    ScreenManager.SpriteBatch.Draw(noButton, MenuEntries[0].Layout, Color.White);
                    ScreenManager.SpriteBatch.Draw(jsmVisitorButton, MenuEntries[2].Layout, Color.White);
                    break;
                case DialogType.Ok:
                    ScreenManager.SpriteBatch.Draw(jsmOwnerButton, MenuEntries[1].Layout, Color.White);
                    break;
                case DialogType.Confirm:
                    // The yes image lies on entry 2, the one entry that answers YES.
                    ScreenManager.SpriteBatch.Draw(yesButton, MenuEntries[2].Layout, Color.White);
                    ScreenManager.SpriteBatch.Draw(jsmOwnerButton, MenuEntries[0].Layout, Color.White);
                    break;
                default:
                    break;
            }

            int firstLine = msgRect.Y % 8;
            int saveY = (int)msgPos.Y;

            for (int line = firstLine; line < firstLine + 11; line++)
            {
                // Indices past the end of the list and null lines are skipped without moving the
                // pen down, so the following lines close the gap.
                if (line < AlsaNor.DialogText.Count && AlsaNor.DialogText[line] != null)
                {
                    ScreenManager.SpriteBatch.DrawString(AlsaNor.gameManager.regularFont, AlsaNor.DialogText[line], msgPos, Color.DarkBlue,
                                 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
                    // Each line advances 24 scaled units plus 2. At scale 1.0 that is 26, so 11
                    // lines take 286 units.
                    msgPos.Y += 24 * AlsaNor.screenScaleFactorY + 2;
                }
            }

            if (AlsaNor.IsFree() && whatDialog == DialogType.Message)
            {
                // Drawn only for a free-build Message dialog, at yesRect, which LoadContent sets
                // up only for that type.
                ScreenManager.SpriteBatch.Draw(yesDisable, yesRect, Color.White);
            }

            // Draw moves the msgPos field down as it writes lines, so it is reset here and the
            // next frame starts from the same top line.
            msgPos.Y = saveY;
            base.Draw(gameTime);
        }

        enum MBYESNO
        {
            MBY_SHOW,
            MBY_FADEIN,
            MBY_YES,
            MBY_NO,
            MBY_JSM_YES,
            MBY_JSM_NO
        }
    }
}
