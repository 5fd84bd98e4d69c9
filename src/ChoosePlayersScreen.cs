/*
 * Lets the user switch four optional seats (1, 2, 4 and 5) on or off in the shared
 * AlsaNor.ActivePlayers table, with a seat 3 entry that has no flag to toggle. LoadContent builds
 * six menu entries, snapshots the four seat flags and recomputes AlsaNor.PlayerCount as 2 plus one
 * per active optional seat. Each seat handler flips its flag and then calls TogglePlayer, which
 * keeps PlayerCount in step and may undo a deselect. While PlayersLocked is set, every seat entry
 * only shows a message dialog. OnCancel, also reached from the Done entry, compares the flags with
 * the snapshot and resets and saves only when something differs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
namespace AlsaNor
{
    class ChoosePlayersScreen : MenuScreen
    {
        /// <summary>
        /// Seeded from the current second each time a screen is built; since the field is static,
        /// building a new screen replaces the generator for all instances.
        /// </summary>
        private static Random random;
        /// <summary>
        /// Seat flags as they stood when LoadContent ran; OnCancel compares the live flags against
        /// these and refreshes them.
        /// </summary>
        private bool originalPlayer1;
        private bool originalPlayer4;
        private bool originalPlayer2;
        private bool originalPlayer5;
        /// <summary>
        /// Assigned in LoadContent, so Draw depends on LoadContent having run first.
        /// </summary>
        private Texture2D background = null;

        enum ChoosePlayers
        {
            main,
            p1,
            p2,
            p3,
            main1,
            p4
        }

        internal ChoosePlayersScreen() : base("")
        {
            DateTime now = DateTime.Now;
            random = new Random(now.Second);
            // Only taps are enabled, so entries are chosen by tapping.
            EnabledGestures = GestureType.Tap;
        }

        internal override void LoadContent()
        {
            // Entries are inserted at fixed indexes 0 to 5. The Layout assignments below rely on
            // index n being seat n, with 0 as Done.
            MenuEntry doneEntry = new MenuEntry(v.bpr(5529));
            doneEntry.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
            base.MenuEntries.Insert(0, doneEntry);

            background = AlsaNor.gameManager.screenTextures[v.bpr(5240)];

            MenuEntry player1Entry = new MenuEntry(v.bpr(6260));
            player1Entry.Selected += new EventHandler<PlayerIndexEventArgs>(Player1Selected);
            base.MenuEntries.Insert(1, player1Entry);

            MenuEntry player2Entry = new MenuEntry(v.bpr(6270));
            player2Entry.Selected += new EventHandler<PlayerIndexEventArgs>(Player2Selected);
            base.MenuEntries.Insert(2, player2Entry);

            MenuEntry player3Entry = new MenuEntry(v.bpr(6196));
            player3Entry.Selected += new EventHandler<PlayerIndexEventArgs>(Player3Selected);
            base.MenuEntries.Insert(3, player3Entry);

            MenuEntry player4Entry = new MenuEntry(v.bpr(6278));
            player4Entry.Selected += new EventHandler<PlayerIndexEventArgs>(Player4Selected);
            base.MenuEntries.Insert(4, player4Entry);

            MenuEntry player5Entry = new MenuEntry(v.bpr(6272));
            player5Entry.Selected += new EventHandler<PlayerIndexEventArgs>(Player5Selected);
            base.MenuEntries.Insert(5, player5Entry);

            // The snapshot is taken before any toggling so that OnCancel can tell whether the seat
            // set changed.
            originalPlayer1 = AlsaNor.ActivePlayers[1];
            originalPlayer2 = AlsaNor.ActivePlayers[2];
            originalPlayer4 = AlsaNor.ActivePlayers[4];
            originalPlayer5 = AlsaNor.ActivePlayers[5];
            // Two seats are always counted, and each active optional seat adds one, so all four
            // active gives 6.
            AlsaNor.PlayerCount = 2;

            if (originalPlayer1)
                AlsaNor.PlayerCount++;
            if (originalPlayer2)
                AlsaNor.PlayerCount++;
            if (originalPlayer5)
                AlsaNor.PlayerCount++;
            if (originalPlayer4)
                AlsaNor.PlayerCount++;

            // Row rectangles are laid out in a base coordinate space and multiplied by
            // screenScaleFactorX/Y for the actual screen.
            base.MenuEntries[0].Layout = AlsaNor.DoneButtonBounds;
            // Seat rows share x 218, width 202 and height 48 in base units, with tops at 104, 162,
            // 220 and 275 for seats 1, 2, 4 and 5. With a scale factor of 1.5, the first row
            // starts at x 327.
            base.MenuEntries[1].Layout = new Microsoft.Xna.Framework.Rectangle((int)(218f * AlsaNor.screenScaleFactorX), (int)(104f * AlsaNor.screenScaleFactorY), (int)(202f * AlsaNor.screenScaleFactorX), (int)(48f * AlsaNor.screenScaleFactorY));
            base.MenuEntries[2].Layout = new Microsoft.Xna.Framework.Rectangle((int)(218f * AlsaNor.screenScaleFactorX), (int)(162f * AlsaNor.screenScaleFactorY), (int)(202f * AlsaNor.screenScaleFactorX), (int)(48f * AlsaNor.screenScaleFactorY));
            base.MenuEntries[4].Layout = new Microsoft.Xna.Framework.Rectangle((int)(218f * AlsaNor.screenScaleFactorX), (int)(220f * AlsaNor.screenScaleFactorY), (int)(202f * AlsaNor.screenScaleFactorX), (int)(48f * AlsaNor.screenScaleFactorY));
            base.MenuEntries[5].Layout = new Microsoft.Xna.Framework.Rectangle((int)(218f * AlsaNor.screenScaleFactorX), (int)(275f * AlsaNor.screenScaleFactorY), (int)(202f * AlsaNor.screenScaleFactorX), (int)(48f * AlsaNor.screenScaleFactorY));

            base.LoadContent();
        }

        /// <summary>
        /// The flag is flipped before TogglePlayer runs, because TogglePlayer reads the new value
        /// to decide whether to add to or subtract from PlayerCount. While players are locked, the
        /// flag is left alone and a message dialog is shown instead.
        /// </summary>
        private void Player5Selected(object sender, EventArgs e)
        {
            if (!AlsaNor.PlayersLocked)
            {
                AlsaNor.ActivePlayers[5] = !AlsaNor.ActivePlayers[5];
                TogglePlayer(5, 17);
            }
            else
            {
                AlsaNor.DialogText.Clear();
                AlsaNor.DialogText.Insert(0, CSStrings.CantChangePlayers);
                AlsaNor.ShowDialog(DialogType.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as the other seat handlers, for seat 1.
        /// </summary>
        private void Player1Selected(object sender, EventArgs e)
        {
            if (!AlsaNor.PlayersLocked)
            {
                AlsaNor.ActivePlayers[1] = !AlsaNor.ActivePlayers[1];
                TogglePlayer(1, 26);
            }
            else
            {
                AlsaNor.DialogText.Clear();
                AlsaNor.DialogText.Insert(0, CSStrings.CantChangePlayers);
                AlsaNor.ShowDialog(DialogType.Message);
            }
        }

        private void Player2Selected(object sender, EventArgs e)
        {
            if (!AlsaNor.PlayersLocked)
            {
                AlsaNor.ActivePlayers[2] = !AlsaNor.ActivePlayers[2];
                TogglePlayer(2, 22);
            }
            else
            {
                AlsaNor.DialogText.Clear();
                AlsaNor.DialogText.Insert(0, CSStrings.CantChangePlayers);
                AlsaNor.ShowDialog(DialogType.Message);
            }
        }

        /// <summary>
        /// Seat 3 has no flag to flip: while unlocked a tap does nothing, and while locked it shows
        /// the same dialog as the other seats.
        /// </summary>
        private void Player3Selected(object sender, EventArgs e)
        {
            if (AlsaNor.PlayersLocked)
            {
                AlsaNor.DialogText.Clear();
                AlsaNor.DialogText.Insert(0, CSStrings.CantChangePlayers);
                AlsaNor.ShowDialog(DialogType.Message);
            }
        }

        private void Player4Selected(object sender, EventArgs e)
        {
            if (!AlsaNor.PlayersLocked)
            {
                AlsaNor.ActivePlayers[4] = !AlsaNor.ActivePlayers[4];
                TogglePlayer(4, 17);
            }
            else
            {
                AlsaNor.DialogText.Clear();
                AlsaNor.DialogText.Insert(0, CSStrings.CantChangePlayers);
                AlsaNor.ShowDialog(DialogType.Message);
            }
        }

        /// <summary>
        /// Runs after the caller has already flipped ActivePlayers[seat]. With a bankroll below
        /// the seat minimum, the flip stands and PlayerCount is left untouched. A bankroll at or
        /// above the minimum leads to the count and table-size check.
        /// </summary>
        internal void TogglePlayer(int seat, int id)
        {
            if (AlsaNor.gameManager.GetBankroll() < AlsaNor.SeatMinimums[seat])
                return;

            // The flag has already been flipped, so a seat just turned on adds one and a seat just
            // turned off removes one.
            AlsaNor.PlayerCount += AlsaNor.ActivePlayers[seat] ? 1 : -1;

            // A count of three or more keeps the change. For example, 2 plus a newly activated
            // seat gives 3 and returns here, and the sound plays only when the SoundWarnings rule
            // is enabled.
            if (AlsaNor.PlayerCount >= 3)
            {
                if (AlsaNor.gameManager.IsRuleEnabled(RULES.SoundWarnings))
                    AudioManager.PlaySound(v.bpr(5225));

                return;
            }

            // If the count fell below three and the seat is now off, the seat is turned back on
            // and the count restored. For example, with a count of 3 and only seat 1 active,
            // deselecting seat 1 gives 2, so seat 1 goes back on and the count returns to 3.
            if (!AlsaNor.ActivePlayers[seat])
            {
                AlsaNor.PlayerCount++;
                AlsaNor.ActivePlayers[seat] = true;
            }

            // Reached only when the count ended below three, whether or not the seat was restored.
            AudioManager.PlaySound(v.bpr(5235));
        }

        /// <summary>
        /// Overrides the base cancel and is also the Done entry's handler. Each differing seat
        /// refreshes its snapshot, so a second call finds no change.
        /// </summary>
        protected override void OnCancel(Microsoft.Xna.Framework.PlayerIndex playerIndex)
        {
            bool changed = false;

            if (originalPlayer1 != AlsaNor.ActivePlayers[1])
            {
                changed = true; originalPlayer1 = AlsaNor.ActivePlayers[1];
            }

            if (originalPlayer2 != AlsaNor.ActivePlayers[2])
            {
                changed = true; originalPlayer2 = AlsaNor.ActivePlayers[2];
            }

            if (originalPlayer4 != AlsaNor.ActivePlayers[4])
            {
                changed = true; originalPlayer4 = AlsaNor.ActivePlayers[4];
            }

            if (originalPlayer5 != AlsaNor.ActivePlayers[5])
            {
                changed = true; originalPlayer5 = AlsaNor.ActivePlayers[5];
            }

            // ResetPlayers and SaveSettings run once however many seats changed, and not at all
            // when every flag matches the snapshot.
            if (changed)
            {
                AlsaNor.gameManager.ResetPlayers();
                AlsaNor.gameManager.SaveSettings();
            }

            // The screen exits whether or not anything was saved.
            ExitScreen();
        }

        internal override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // The white fill is drawn at full opacity first, so the background faded by
            // TransitionAlpha blends over white.
            if (AlsaNor.FullScreen)
                base.ScreenManager.SpriteBatch.Draw(whitebackground, base.ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
            else
                base.ScreenManager.SpriteBatch.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);

            if (AlsaNor.FullScreen)
                base.ScreenManager.SpriteBatch.Draw(background, base.ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * base.TransitionAlpha);
            else
                base.ScreenManager.SpriteBatch.Draw(background, AlsaNor.ScreenBounds, Color.White * base.TransitionAlpha);

            // Check marks share x 332 and sit a few base units above each seat row's top (98
            // against 104 for seat 1), scaled the same way as the rows.
            location.X = (int)(332f * AlsaNor.screenScaleFactorX);
            if (AlsaNor.ActivePlayers[5])
            {
                location.Y = (int)(270f * AlsaNor.screenScaleFactorY); base.ScreenManager.SpriteBatch.Draw(check, location, Color.White);
            }
            if (AlsaNor.ActivePlayers[4])
            {
                location.Y = (int)(214f * AlsaNor.screenScaleFactorY); base.ScreenManager.SpriteBatch.Draw(check, location, Color.White);
            }
            if (AlsaNor.ActivePlayers[2])
            {
                location.Y = (int)(156f * AlsaNor.screenScaleFactorY); base.ScreenManager.SpriteBatch.Draw(check, location, Color.White);
            }
            if (AlsaNor.ActivePlayers[1])
            {
                location.Y = (int)(98f * AlsaNor.screenScaleFactorY); base.ScreenManager.SpriteBatch.Draw(check, location, Color.White);
            }

            // Base drawing runs after the check marks, so whatever it draws lands on top of them.
            base.Draw(gameTime);
        }
    }
}
