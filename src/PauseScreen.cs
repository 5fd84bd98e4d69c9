/*
 * Runs the in-game pause menu, drawn over the gameplay screen. LoadContent turns tilt off, sets
 * the shared pause flag and builds six tap entries whose list positions follow the Pause enum. The
 * options, instructions, about and credits entries each push another screen on top. Resume goes
 * through OnCancel, which strips the screen stack back to the gameplay screen and undoes the pause
 * state. Quit resets the shared game state in AlsaNor and returns to the main menu. Draw paints
 * the backdrop and the four top button textures at the stored layout rectangles.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace AlsaNor
{
    class PauseScreen : MenuScreen
    {
        /// <summary>
        /// Texture fetched from gameManager.screenTextures in LoadContent and stretched over the
        /// whole screen area in Draw, faded by TransitionAlpha.
        /// </summary>
        Texture2D background;
        /// <summary>
        /// Copy of the options button texture bounds; its width and height size all four top-row
        /// buttons, not just options.
        /// </summary>
        Rectangle buttonBounds;

        /// <summary>
        /// The values 0 to 5 serve as insertion indices into MenuEntries, so this order fixes entry
        /// positions; the layout code and Draw index entries 0 to 3 directly and must change with
        /// any reordering.
        /// </summary>
        private enum Pause
        {
            options,
            instructions,
            about,
            credits,
            resume,
            quit
        }

        /// <summary>
        /// Only taps are enabled, and the half-second transitions drive the TransitionAlpha fade of
        /// the background in Draw.
        /// </summary>
        internal PauseScreen()
            : base("")
        {
            this.EnabledGestures = GestureType.Tap;
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        internal override void LoadContent()
        {
            // Tilt stays off while paused; OnCancel or QuitGame turns it back on when the setting
            // allows.
            if (AlsaNor.IsTiltEnabled())
                AlsaNor.SetTilt(false);

            // Cleared again in OnCancel when the player resumes.
            AlsaNor.isPauseScreenActive = true;

            buttonBounds = ScreenManager.OptionsButtonTexture.Bounds;
            background = AlsaNor.gameManager.screenTextures[v.bpr(2426)];

            MenuEntry optionsMenuEntry = new MenuEntry(v.bpr(5825));
            MenuEntry instructionsMenuEntry = new MenuEntry(v.bpr(5762));
            MenuEntry aboutMenuEntry = new MenuEntry(v.bpr(5810));
            MenuEntry creditsMenuEntry = new MenuEntry(v.bpr(5817));
            MenuEntry resumeGameMenuEntry = new MenuEntry(v.bpr(2423));
            MenuEntry quitGameMenuEntry = new MenuEntry(v.bpr(2430));

            // Binding resume to OnCancel means tapping Resume and cancelling the screen run the
            // same code.
            optionsMenuEntry.Selected += this.Options;
            instructionsMenuEntry.Selected += this.Instructions;
            aboutMenuEntry.Selected += this.About;
            creditsMenuEntry.Selected += this.Credits;
            resumeGameMenuEntry.Selected += this.OnCancel;
            quitGameMenuEntry.Selected += this.QuitGame;

            // Inserts go in ascending index order, so each entry lands at its enum index when the
            // list starts empty.
            MenuEntries.Insert((int)Pause.options, optionsMenuEntry);
            MenuEntries.Insert((int)Pause.instructions, instructionsMenuEntry);
            MenuEntries.Insert((int)Pause.about, aboutMenuEntry);
            MenuEntries.Insert((int)Pause.credits, creditsMenuEntry);
            MenuEntries.Insert((int)Pause.resume, resumeGameMenuEntry);
            MenuEntries.Insert((int)Pause.quit, quitGameMenuEntry);

            // Entries are indexed by the Pause enum values, so index 0 is options and 1 is
            // instructions; these rects are what Draw uses to place the button textures. The four
            // top buttons sit on one row at y = 186 scaled by screenScaleFactorY, each sized at 1.35
            // times the options button texture scaled by screenScaleFactorX and screenScaleFactorY.
            // For example, with a 100x50 texture and both factors at 1 each button is 135x67.
            MenuEntries[1].Layout = new Rectangle((int)(260 * AlsaNor.screenScaleFactorX), (int)(186 * AlsaNor.screenScaleFactorY),
                                                   (int)(buttonBounds.Width * AlsaNor.screenScaleFactorX * 1.35f), (int)(buttonBounds.Height * AlsaNor.screenScaleFactorY * 1.35f));
            // Left edges step across the row at 100, 260, 420 and 570 before scaling; with
            // screenScaleFactorX at 1.5, options starts at x = 150.
            MenuEntries[0].Layout = new Rectangle((int)(100 * AlsaNor.screenScaleFactorX), (int)(186 * AlsaNor.screenScaleFactorY),
                                                   (int)(buttonBounds.Width * AlsaNor.screenScaleFactorX * 1.35f), (int)(buttonBounds.Height * AlsaNor.screenScaleFactorY * 1.35f));
            MenuEntries[2].Layout = new Rectangle((int)(420 * AlsaNor.screenScaleFactorX), (int)(186 * AlsaNor.screenScaleFactorY),
                                                    (int)(buttonBounds.Width * AlsaNor.screenScaleFactorX * 1.35f), (int)(buttonBounds.Height * AlsaNor.screenScaleFactorY * 1.35f));
            MenuEntries[3].Layout = new Rectangle((int)(570 * AlsaNor.screenScaleFactorX), (int)(186 * AlsaNor.screenScaleFactorY),
                                                    (int)(buttonBounds.Width * AlsaNor.screenScaleFactorX * 1.35f), (int)(buttonBounds.Height * AlsaNor.screenScaleFactorY * 1.35f));
            // Resume and quit use shared rects from AlsaNor rather than the row layout above, and
            // Draw draws no texture for them.
            MenuEntries[4].Layout = AlsaNor.resumeRect;
            MenuEntries[5].Layout = AlsaNor.quitRect;

            // Base loading runs only after all six entries and their layouts exist.
            base.LoadContent();
        }

        /// <summary>
        /// Resume path. Every screen other than the GameplayScreenTH is removed, so the pause
        /// screen itself, its background and any options, about, instructions or credits screens
        /// it opened are cleared.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Screens are only sorted in this loop and removed in the next one, after the scan of
            // the array is finished.
            GameScreen[] screens = ScreenManager.GetScreens();
            GameplayScreenTH pokerScreen = null;

            var otherScreens = new List<GameScreen>();
            for (int i = 0; i < screens.Length; i++)
            {
                // Every listed case falls through to default, so the split is the same for any
                // CurrentGame. GameplayScreenTH instances are kept, the last one found being held,
                // and all other screens go to the removal list.
                switch (AlsaNor.CurrentGame)
                {
                    case Games.Game_Holdem_Free:
                    case Games.Game_Omaha_Holdem:
                    case Games.Game_Blackjack:
                    case Games.Game_Draw_Poker:
                    case Games.Game_Bonus_Poker:
                    case Games.Game_Loose_Deuces:
                    case Games.Game_Three_Hand_Blackjack:
                    default:
                        if (screens[i] is GameplayScreenTH)
                            pokerScreen = (GameplayScreenTH)screens[i];
                        else
                            otherScreens.Add(screens[i]);
                        break;
                }
            }

            foreach (var screen in otherScreens)
            {
                ScreenManager.RemoveScreen(screen);
            }

            AlsaNor.isPauseScreenActive = false;
            // Tilt goes back on only when the setting is enabled and a game is actually running
            // (CurrentGame is not None).
            if (AlsaNor.IsTiltEnabled() && AlsaNor.CurrentGame != Games.None)
            {
                AlsaNor.SetTilt(true);
            }

            // Only the listed games refresh the held gameplay screen; with None or any other value
            // nothing is refreshed.
            switch (AlsaNor.CurrentGame)
            {
                case Games.Game_Holdem_Free:
                case Games.Game_Omaha_Holdem:
                case Games.Game_Blackjack:
                case Games.Game_Draw_Poker:
                case Games.Game_Bonus_Poker:
                case Games.Game_Loose_Deuces:
                case Games.Game_Three_Hand_Blackjack:
                    pokerScreen.Refresh();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Phase is reset to 0 before ReturnToMainMenu, which receives the tap's sender and
        /// arguments unchanged. Unlike OnCancel, tilt is re-enabled whenever the setting is on,
        /// with no check of CurrentGame.
        /// </summary>
        void QuitGame(object sender, EventArgs e)
        {
            // Clearing CurrentGame first means a later resume cannot re-enable tilt or call
            // Refresh on a gameplay screen.
            AlsaNor.CurrentGame = Games.None;
            AlsaNor.isGameRunning = false;
            AlsaNor.gameUserComponent.HidePanels();
            AlsaNor.gameManager.phase = 0;
            AlsaNor.gameManager.ReturnToMainMenu(sender, e);
            if (AlsaNor.IsTiltEnabled())
                AlsaNor.SetTilt(true);
        }

        /// <summary>
        /// Each of the four handlers pushes a new screen with a null controlling player and leaves
        /// the pause screen underneath. The resume path later removes these screens along with it.
        /// </summary>
        void Options(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ChooseOptionsScreen(), null);
        }

        void About(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new AboutScreenCS1(), null);
        }

        void Instructions(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new InstructionScreenTH1(), null);
        }

        void Credits(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(), null);
        }

        /// <summary>
        /// No behaviour of its own beyond the base update.
        /// </summary>
        internal override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// The white fill is drawn first, so while TransitionAlpha is below 1 the background blends
        /// toward white instead of toward the gameplay screen. FullScreen chooses between the
        /// viewport bounds and AlsaNor.ScreenBounds for both layers.
        /// </summary>
        internal override void Draw(GameTime gameTime)
        {
            if (AlsaNor.FullScreen == true)
                ScreenManager.SpriteBatch.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
            else
                ScreenManager.SpriteBatch.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);

            if (AlsaNor.FullScreen == true)
                ScreenManager.SpriteBatch.Draw(background, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * this.TransitionAlpha);
            else
                ScreenManager.SpriteBatch.Draw(background, AlsaNor.ScreenBounds, Color.White * this.TransitionAlpha);

            // Button textures use full opacity and so do not fade with the transition; indices 0
            // to 3 match the enum order used for the layouts.
            ScreenManager.SpriteBatch.Draw(ScreenManager.OptionsButtonTexture, MenuEntries[0].Layout, Color.White);
            ScreenManager.SpriteBatch.Draw(ScreenManager.InstructionsButtonTexture, MenuEntries[1].Layout, Color.White);
            ScreenManager.SpriteBatch.Draw(ScreenManager.AboutButtonTexture, MenuEntries[2].Layout, Color.White);
            ScreenManager.SpriteBatch.Draw(ScreenManager.CreditsButtonTexture, MenuEntries[3].Layout, Color.White);
        }
    }
}
