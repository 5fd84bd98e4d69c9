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
    /// Modal pop-up over a MenuScreen; sets AlsaNor.dialogResp to YES or NO when closed and pauses
    /// the ad banner while open.
    /// </summary>
    internal class MessageBoxScreenYes : MenuScreen
    {
        int offset;
        double popHeight;
        Point sizeMsg;
        Texture2D popmsg;
        Vector2 currentPos;
        Vector2 finalPos;
        Vector2 popPos;
        Vector2 msgPos;
        Rectangle msgRect;
        Rectangle msgRect2;
        Rectangle yesRect;
        Texture2D yesButton;
        Texture2D noButton;
        Texture2D jsmOwnerButton;
        Texture2D jsmVisitorButton;
        Texture2D yesDisable;
        DialogType whatDialog;
        Vector2 msgBound;

        internal override void LoadContent()
        {
            // Raised before any texture lookup so other screens see the pop-up as open from the
            // first frame.
            AlsaNor.popupShowing = true;
            if (AlsaNor.AdsEnabled())
            {
                AlsaNor.ShowAdBanner(false);
            }

            popmsg = AlsaNor.game.textures[TextTable.Get(2340)];
            yesButton = AlsaNor.game.textures[TextTable.Get(2373)];
            noButton = AlsaNor.game.textures[TextTable.Get(2377)];
            jsmOwnerButton = AlsaNor.game.textures[TextTable.Get(2364)];
            jsmVisitorButton = AlsaNor.game.textures[TextTable.Get(2399)];
            yesDisable = AlsaNor.game.textures[TextTable.Get(2357)];

            // A Message box gets one full-viewport entry, so a tap anywhere closes it; other
            // dialog types get three fixed 84x84 touch areas.
            if (whatDialog == DialogType.Message)
            {
                MenuEntry closeEntry = new MenuEntry(TextTable.Get(2404));
                closeEntry.TapOver += new EventHandler<PlayerIndexEventArgs>(OnCancel);
                // Entries are inserted at fixed indices 0, 1 and 2 because Draw reads menuEntries
                // by those indices to place each button image.
                menuEntries.Insert(0, closeEntry);
                menuEntries[0].menuEntryID = new Rectangle(0, 0, AlsaNor.viewportWH.Width, AlsaNor.viewportWH.Height);
                // Height is scaled by uniformScreenX, like the width, so the image keeps its
                // aspect ratio.
                yesRect = new Rectangle((int)(44 * AlsaNor.uniformScreenX), (int)(250 * AlsaNor.uniformScreenY), (int)(yesDisable.Width * AlsaNor.uniformScreenX), (int)(yesDisable.Height * AlsaNor.uniformScreenX));
            }
            else
            {
                MenuEntry firstEntry = new MenuEntry(TextTable.Get(2411));
                // The first two entries both route to OnCancel, so only the third entry gives a
                // YES answer.
                firstEntry.TapOver += new EventHandler<PlayerIndexEventArgs>(OnCancel);
                menuEntries.Insert(0, firstEntry);
                menuEntries[0].menuEntryID = new Rectangle((int)(258 * AlsaNor.uniformScreenX), (int)(265 * AlsaNor.uniformScreenY), (int)(84 * AlsaNor.uniformScreenX), (int)(84 * AlsaNor.uniformScreenY));

                MenuEntry secondEntry = new MenuEntry(TextTable.Get(2412));
                secondEntry.TapOver += new EventHandler<PlayerIndexEventArgs>(OnCancel);
                menuEntries.Insert(1, secondEntry);
                menuEntries[1].menuEntryID = new Rectangle((int)(366 * AlsaNor.uniformScreenX), (int)(265 * AlsaNor.uniformScreenY), (int)(84 * AlsaNor.uniformScreenX), (int)(84 * AlsaNor.uniformScreenY));

                MenuEntry yesEntry = new MenuEntry(TextTable.Get(2401));
                yesEntry.TapOver += new EventHandler<PlayerIndexEventArgs>(fnMSGBoxYes_YesClick);
                menuEntries.Insert(2, yesEntry);
                menuEntries[2].menuEntryID = new Rectangle((int)(448 * AlsaNor.uniformScreenX), (int)(265 * AlsaNor.uniformScreenY), (int)(84 * AlsaNor.uniformScreenX), (int)(84 * AlsaNor.uniformScreenY));
            }

            // The pop-up area is the viewport minus a 122-unit margin at top and bottom; at
            // uniformScreenY 1.0 and a height of 480 this gives 480 - 244 = 236.
            popHeight = (double)(ScreenManager.GraphicsDevice.Viewport.Height - 2 * (int)(122 * AlsaNor.uniformScreenY));

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            popPos = new Vector2((float)(popmsg.Width / 2), 122 * AlsaNor.uniformScreenY);
            msgPos = new Vector2(54 * AlsaNor.uniformScreenX, 122 * AlsaNor.uniformScreenY);
            msgRect = new Rectangle(0, 0, popmsg.Width, (int)popHeight);
            msgRect2 = new Rectangle(viewport.Width / 2, (int)(64 * AlsaNor.uniformScreenY), popmsg.Width, (int)popHeight);

            base.LoadContent();
        }

        private void fnMSGBoxYes_YesClick(object sender, System.EventArgs args)
        {
            // The banner comes back only for Confirm here, while it was hidden for every type on
            // open.
            if (AlsaNor.AdsEnabled() && whatDialog == DialogType.Confirm)
            {
                AlsaNor.ShowAdBanner(true);
            }

            AlsaNor.popupShowing = false;
            AlsaNor.dialogResp = Responses.YES;

            ExitScreen();
        }

        private void fnMSGBox_ScrollUp(object sender, System.EventArgs args)
        {
            // sizeMsg.Y carries the scroll step of 8 to fnMSGBoxPoint; a positive value scrolls
            // up, a negative value scrolls down.
            sizeMsg.Y = 8;
            PlayerIndexEventArgs neweArg = new PlayerIndexEventArgs(PlayerIndex.One, sizeMsg);
            fnMSGBoxPoint(sender, neweArg);
        }

        private void fnMSGBox_ScrollDown(object sender, System.EventArgs args)
        {
            sizeMsg.Y = -8;
            PlayerIndexEventArgs neweArg = new PlayerIndexEventArgs(PlayerIndex.One, sizeMsg);
            fnMSGBoxPoint(sender, neweArg);
        }

        private void fnMSGBoxPoint(object sender, System.EventArgs args)
        {
            offset = ((PlayerIndexEventArgs)args).Point.Y;

            if (offset > 0)
            {
                // Moving up stops once finalPos.Y reaches 0; the check after the if/else clamps
                // any overshoot back to 0.
                finalPos.Y -= finalPos.Y > 0 ? offset : 0;
            }
            else
            {
                // Moving down is allowed only while finalPos.Y is below the texture height minus
                // the visible height, so the view can pass that bound by at most one step.
                finalPos.Y -= finalPos.Y < popmsg.Height - (int)popHeight ? offset : 0;
            }

            if (finalPos.Y < 0)
            {
                finalPos.Y = 0;
            }
        }

        protected override void HandleMenuChoice(PlayerIndex playerIndex)
        {
            AlsaNor.popupShowing = false;
            // Every choice handled by the base menu counts as NO; YES is set only in
            // fnMSGBoxYes_YesClick.
            AlsaNor.dialogResp = Responses.NO;

            if (AlsaNor.AdsEnabled() && whatDialog == DialogType.Confirm)
            {
                AlsaNor.ShowAdBanner(true);
            }

            // Closing an information box re-enables and shows the main menu component.
            if (whatDialog == DialogType.Message)
            {
                AlsaNor.mainMenu.menuComp.Enabled = true;
                AlsaNor.mainMenu.menuComp.Visible = true;
            }

            ExitScreen();
        }


        internal override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Each frame moves 80% of the remaining distance toward finalPos; once closer than
            // 0.05 it snaps, so scrolling settles in a few frames.
            currentPos = Vector2.Lerp(currentPos, finalPos, 0.8f);
            if (Vector2.Distance(currentPos, finalPos) < 0.05f)
            {
                currentPos = finalPos;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }


        internal override void Draw(GameTime gameTime)
        {
            if (AlsaNor.fullScreenPopup)
            {
                ScreenManager.spriteBatch.Draw(popmsg, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
            }
            else
            {
                ScreenManager.spriteBatch.Draw(popmsg, AlsaNor.viewportWH, Color.White * TransitionAlpha);
            }

            // The Message type draws no button image here, since its single entry covers the whole
            // screen.
            switch (whatDialog)
            {
                case DialogType.YesNo:
                    ScreenManager.spriteBatch.Draw(noButton, menuEntries[0].menuEntryID, Color.White);
                    ScreenManager.spriteBatch.Draw(jsmVisitorButton, menuEntries[2].menuEntryID, Color.White);
                    break;
                case DialogType.Ok:
                    ScreenManager.spriteBatch.Draw(jsmOwnerButton, menuEntries[1].menuEntryID, Color.White);
                    break;
                case DialogType.Confirm:
                    ScreenManager.spriteBatch.Draw(yesButton, menuEntries[0].menuEntryID, Color.White);
                    ScreenManager.spriteBatch.Draw(jsmOwnerButton, menuEntries[2].menuEntryID, Color.White);
                    break;
                default:
                    break;
            }

            // msgRect.Y is set to 0 in LoadContent and is not changed in this class, so drawing
            // starts at line 0.
            int firstLine = msgRect.Y % 8;
            int saveY = (int)msgPos.Y;

            // At most 11 lines are drawn; null or out-of-range entries are skipped without
            // advancing the pen.
            for (int mmx = firstLine; mmx < firstLine + 11; mmx++)
            {
                if (mmx < AlsaNor.ListPopLineTitle.Count && AlsaNor.ListPopLineTitle[mmx] != null)
                {
                    ScreenManager.spriteBatch.DrawString(AlsaNor.game.font, AlsaNor.ListPopLineTitle[mmx], msgPos, Color.DarkBlue,
                                 0f, Vector2.Zero, AlsaNor.uniformScreenX, SpriteEffects.None, 0f);
                    // The line step is 24 scaled units plus 2 unscaled pixels.
                    msgPos.Y += 24 * AlsaNor.uniformScreenY + 2;
                }
            }

            if (AlsaNor.AdsEnabled() && whatDialog == DialogType.Message)
            {
                ScreenManager.spriteBatch.Draw(yesDisable, yesRect, Color.White);
            }

            // msgPos is advanced during the loop and restored here, so every frame starts drawing
            // at the same top position.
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
