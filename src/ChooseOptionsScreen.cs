using image=AlsaNor.Resources.Drawable.Menu.Options;
using text=AlsaNor.Resources.Strings.Strings;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AlsaNor
{
    /// <summary>
    /// Provides a menu with access to all of the 'options' for the game.
    /// </summary>
    class ChooseOptionsScreen : MenuScreen
    {
        #region Variables

        Texture2D top, topup, topdown, bottom;
        Rectangle topbg = new Rectangle(), botbg = new Rectangle(),
            jesistopup = new Rectangle(), jesisbotup = new Rectangle();

        static bool sound, jesistop, jesisbot, tutorial;

        /// <summary>
        /// A list of options this menu has.
        /// </summary>
        private enum GameOptions
        {
            Networking,
            SinglePlayer,
            TwoPlayer,
            ThreePlayer,
            FourPlayer,
            Pinochle,
            Spades,
            TexasHoldem,
            Back,
            Turnips,
            Music,
            Sound,
            Top,
            Bottom,
            FreeForAll,
            Tutorial
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs the options screen.
        /// </summary>
        internal override void CSMenuInit()
        {
            // In the free edition the ad banner is hidden while this screen is open.
            // DoCancelonMenuEntry brings it back.
            if (AlsaNor.IsFree())
            {
                AlsaNor.ShowAds(false);
            }

            top = AlsaNor.gm.Content[image.top];
            topup = AlsaNor.gm.Content[image.onbrn];
            topdown = AlsaNor.gm.Content[image.offbrn];
            bottom = AlsaNor.gm.Content[image.bottom];

            // Entries are inserted at fixed indices. The layout code and CSMenuDraw address them
            // by index, so reordering needs all three kept in step.
            MenuEntry soundMenuEntry = new MenuEntry(text.buttonsingleplayer);
            soundMenuEntry.Selected += SoundClick;
            menuEntries.Insert(0, soundMenuEntry);

            MenuEntry gameModeMenuEntry = new MenuEntry(text.buttonwifi);
            gameModeMenuEntry.Selected += GameModeClick;
            menuEntries.Insert(1, gameModeMenuEntry);

            MenuEntry keepAliveMenuEntry = new MenuEntry(text.buttongametwoc);
            keepAliveMenuEntry.Selected += KeepAliveClick;
            menuEntries.Insert(2, keepAliveMenuEntry);

            MenuEntry botMenuEntry = new MenuEntry(text.turnonsound);
            botMenuEntry.Selected += BottomClick;
            menuEntries.Insert(3, botMenuEntry);

            MenuEntry tutorialMenuEntry = new MenuEntry(text.buttonimpressive);
            tutorialMenuEntry.Selected += TutorialClick;
            menuEntries.Insert(4, tutorialMenuEntry);

            MenuEntry topMenuEntry = new MenuEntry(text.buttonmusic);
            topMenuEntry.Selected += TopClick;
            menuEntries.Insert(5, topMenuEntry);

            MenuEntry backMenuEntry = new MenuEntry(text.buttonroundtrip);
            backMenuEntry.Selected += OnCancel;
            menuEntries.Insert(6, backMenuEntry);

            MenuEntry playersMenuEntry = new MenuEntry(text.buttonfour);
            playersMenuEntry.Selected += PlayersClick;
            menuEntries.Insert(7, playersMenuEntry);

            MenuEntry ffaMenuEntry = new MenuEntry(text.buttonffa);
            ffaMenuEntry.Selected += FFAClick;
            menuEntries.Insert(8, ffaMenuEntry);

            MenuEntry vibrationMenuEntry = new MenuEntry(text.buttonedit);
            vibrationMenuEntry.Selected += VibrationClick;
            menuEntries.Insert(9, vibrationMenuEntry);

            MenuEntry blueMenuEntry = new MenuEntry(text.buttonfreebruh);
            blueMenuEntry.Selected += BlueClick;
            menuEntries.Insert(10, blueMenuEntry);

            MenuEntry greenMenuEntry = new MenuEntry(text.buttongamewifi);
            greenMenuEntry.Selected += GreenClick;
            menuEntries.Insert(11, greenMenuEntry);

            MenuEntry alphaMenuEntry = new MenuEntry(text.buttongameholdem);
            alphaMenuEntry.Selected += AlphaClick;
            menuEntries.Insert(12, alphaMenuEntry);

            MenuEntry redMenuEntry = new MenuEntry(text.buttongame);
            redMenuEntry.Selected += RedClick;
            menuEntries.Insert(13, redMenuEntry);

            MenuEntry colorMenuEntry = new MenuEntry(text.buttongame);
            colorMenuEntry.Selected += ColorClick;
            menuEntries.Insert(14, colorMenuEntry);

            MenuEntry tabletMenuEntry = new MenuEntry(text.buttongamefreebruh);
            tabletMenuEntry.Selected += TabletClick;
            menuEntries.Insert(15, tabletMenuEntry);

            // The knob starts at 592 + (100 - value), so 100 is the left end and 0 is the right
            // end. This matches the mapping used in AlphaClick, BlueClick and GreenClick.
            topbg.X = (int)((592 + (100 - AlsaNor.rgbalpha)) * AlsaNor.scaleX);
            topbg.Y = (int)(210 * AlsaNor.scaleY);
            topbg.Width = (int)(bottom.Bounds.Width * AlsaNor.scaleX);
            topbg.Height = (int)(bottom.Bounds.Height * AlsaNor.scaleY);

            botbg.X = (int)((592 + (100 - AlsaNor.rgbblue)) * AlsaNor.scaleX);
            botbg.Y = (int)(94 * AlsaNor.scaleY);
            botbg.Width = (int)(bottom.Bounds.Width * AlsaNor.scaleX);
            botbg.Height = (int)(bottom.Bounds.Height * AlsaNor.scaleY);

            jesistopup.X = (int)((592 + (100 - AlsaNor.rgbgreen)) * AlsaNor.scaleX);
            jesistopup.Y = (int)(152 * AlsaNor.scaleY);
            jesistopup.Width = (int)(bottom.Bounds.Width * AlsaNor.scaleX);
            jesistopup.Height = (int)(bottom.Bounds.Height * AlsaNor.scaleY);

            // Placement is the reverse of RedClick. A value of 30 puts the knob at 592 + 10, and
            // smaller values move it right. It is not clamped here, so a value of 1 places it at
            // 689.
            jesisbotup.X = (int)((592 + (100 - AlsaNor.rgbred * 3)) * AlsaNor.scaleX);
            jesisbotup.Y = (int)(266 * AlsaNor.scaleY);
            jesisbotup.Width = (int)(bottom.Bounds.Width * AlsaNor.scaleX);
            jesisbotup.Height = (int)(bottom.Bounds.Height * AlsaNor.scaleY);

            // Hit areas are placed in a 800x480-style layout and scaled per axis. The indices must
            // match the Insert order above.
            menuEntries[0].drawbuttons = new Rectangle((int)(58 * AlsaNor.scaleX), (int)(96 * AlsaNor.scaleY),
                                        (int)(152 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[1].drawbuttons = new Rectangle((int)(58 * AlsaNor.scaleX), (int)(154 * AlsaNor.scaleY),
                                        (int)(201 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[2].drawbuttons = new Rectangle((int)(58 * AlsaNor.scaleX), (int)(212 * AlsaNor.scaleY),
                                        (int)(232 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[3].drawbuttons = new Rectangle((int)(410 * AlsaNor.scaleX), (int)(96 * AlsaNor.scaleY),
                                        (int)(150 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[4].drawbuttons = new Rectangle((int)(410 * AlsaNor.scaleX), (int)(154 * AlsaNor.scaleY),
                                        (int)(150 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[5].drawbuttons = new Rectangle((int)(410 * AlsaNor.scaleX), (int)(212 * AlsaNor.scaleY),
                                        (int)(150 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            // Index 6 is the back entry and index 7 opens player selection. They use shared
            // reserved areas, not areas laid out here.
            menuEntries[6].drawbuttons = AlsaNor.OneReserved;
            menuEntries[7].drawbuttons = AlsaNor.TwoReserved;
            menuEntries[8].drawbuttons = new Rectangle((int)(58 * AlsaNor.scaleX), (int)(270 * AlsaNor.scaleY),
                                        (int)(257 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[9].drawbuttons = new Rectangle((int)(58 * AlsaNor.scaleX), (int)(328 * AlsaNor.scaleY),
                                        (int)(257 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            // Indices 10..13 are the slider rows. CSMenuDraw draws the on/off toggle images into
            // these same rectangles.
            menuEntries[10].drawbuttons = new Rectangle((int)(580 * AlsaNor.scaleX), (int)(90 * AlsaNor.scaleY),
                                        (int)(135 * AlsaNor.scaleX), (int)(48 * AlsaNor.scaleY));
            menuEntries[11].drawbuttons = new Rectangle((int)(580 * AlsaNor.scaleX), (int)(148 * AlsaNor.scaleY),
                                        (int)(135 * AlsaNor.scaleX), (int)(48 * AlsaNor.scaleY));
            menuEntries[12].drawbuttons = new Rectangle((int)(580 * AlsaNor.scaleX), (int)(206 * AlsaNor.scaleY),
                                        (int)(135 * AlsaNor.scaleX), (int)(48 * AlsaNor.scaleY));
            menuEntries[13].drawbuttons = new Rectangle((int)(580 * AlsaNor.scaleX), (int)(264 * AlsaNor.scaleY),
                                        (int)(135 * AlsaNor.scaleX), (int)(48 * AlsaNor.scaleY));
            menuEntries[14].drawbuttons = new Rectangle((int)(410 * AlsaNor.scaleX), (int)(270 * AlsaNor.scaleY),
                                        (int)(150 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));
            menuEntries[15].drawbuttons = new Rectangle((int)(410 * AlsaNor.scaleX), (int)(328 * AlsaNor.scaleY),
                                        (int)(257 * AlsaNor.scaleX), (int)(39 * AlsaNor.scaleY));

            // The toggles are static, so they keep their last values between openings. Here they
            // are reloaded from stored options each time the screen opens.
            sound = AlsaNor.gm.GetOptions(RULES.SOUNDON);
            jesistop = AlsaNor.gm.GetOptions(RULES.TOP);
            jesisbot = AlsaNor.gm.GetOptions(RULES.BOT);
            tutorial = AlsaNor.gm.GetOptions(RULES.TUTORIAL);
            base.CSMenuInit();
        }

        private void SoundClick(object sender, EventArgs e)
        {
            sound = !sound;
            AlsaNor.gm.SetOptions(RULES.SOUNDON, sound);
            // Click feedback plays only when the BOT option is on. The same gate is used in every
            // handler.
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void GameModeClick(object sender, EventArgs e)
        {
            // The game mode cannot change while a game is running. The click gets an invalid sound
            // unless silent mode is set.
            if (AlsaNor.gameinprogress)
            {
                if (jesisbot && !AlsaNor.silent)
                {
                    AudioManager.Play("sound_menu_invalid");
                }
                return;
            }
            // Switches between TCP client and AI. Any other mode also becomes TCP client.
            AlsaNor.gametype = AlsaNor.gametype == GameModes.GAME_TCPCLIENT ? GameModes.GAME_AI : GameModes.GAME_TCPCLIENT;
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void KeepAliveClick(object sender, EventArgs e)
        {
            bool free = AlsaNor.IsFree();
            // The keep-alive setting toggles only in the full version and only outside a game.
            // Otherwise a message explains which of the two blocked it.
            if (!AlsaNor.gameinprogress && !free)
            {
                AlsaNor.keepalive = !AlsaNor.keepalive;
                if (jesisbot)
                {
                    AudioManager.Play("sound_menu_back");
                }
                return;
            }
            // The dialog queue is cleared so only this message is shown.
            AlsaNor.dialogs.Clear();
            if (free)
            {
                AlsaNor.dialogs.Insert(0, CSStrings.fullversiononly);
                AlsaNor.CreateDialog(DialogType.DIALOG_MESSAGE);
            }
            else
            {
                AlsaNor.dialogs.Insert(0, CSStrings.notduringgame);
                AlsaNor.CreateDialog(DialogType.DIALOG_MESSAGE);
            }
        }

        private void BottomClick(object sender, EventArgs e)
        {
            jesisbot = !jesisbot;
            AlsaNor.gm.SetOptions(RULES.BOT, jesisbot);
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void TopClick(object sender, EventArgs e)
        {
            jesistop = !jesistop;
            AlsaNor.gm.SetOptions(RULES.TOP, jesistop);
            // If music is stopped it is started; otherwise only its enabled flag follows the
            // toggle. Starting music this way happens even when the toggle was just turned off.
            if (AudioManager.GetMediaState() == MediaState.Stopped)
            {
                AudioManager.PlayMusic();
            }
            else
            {
                AudioManager.SetMusicEnabled(jesistop);
            }
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void ColorClick(object sender, EventArgs e)
        {
            AlsaNor.colorenabled = !AlsaNor.colorenabled;
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void TabletClick(object sender, EventArgs e)
        {
            // This toggle does nothing on non-tablet devices.
            if (!AlsaNor.tablet)
            {
                return;
            }
            AlsaNor.tabletlayout = !AlsaNor.tabletlayout;
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void TutorialClick(object sender, EventArgs e)
        {
            tutorial = !tutorial;
            AlsaNor.gm.SetOptions(RULES.TUTORIAL, tutorial);
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void AlphaClick(object sender, PlayerIndexEventArgs e)
        {
            // The knob moves only while its toggle is on. This matches CSMenuDraw, which draws the
            // knob only in that state.
            if (!jesistop)
            {
                return;
            }
            // The knob follows the touch X and is then clamped to the scaled track, 592..692.
            topbg.X = e.Position.X;
            if (topbg.X > (int)(692f * AlsaNor.scaleX))
            {
                topbg.X = (int)(692f * AlsaNor.scaleX);
            }
            if (topbg.X < (int)(592f * AlsaNor.scaleX))
            {
                topbg.X = (int)(592f * AlsaNor.scaleX);
            }
            // Maps the knob X back to a 0..100 value: the right end (692 scaled) gives 0 and the
            // left end (592 scaled) gives 100 times scaleX. At scaleX 1, X 642 gives 100 - 50 =
            // 50. The & 65535 keeps only the low 16 bits, so a negative result wraps to a large
            // positive number.
            AlsaNor.rgbalpha = ((int)(100f * AlsaNor.scaleX) - (topbg.X - (int)(592f * AlsaNor.scaleX))) & 65535;
            // A result of -1 wraps to exactly 65535. That case is forced to 0 and the knob is
            // pinned to the right end.
            if (AlsaNor.rgbalpha == 65535)
            {
                topbg.X = (int)(692f * AlsaNor.scaleX);
                AlsaNor.rgbalpha = 0;
            }
            // With scaleX above 1 the raw value can pass 100, so it is capped here.
            if (AlsaNor.rgbalpha > 100)
            {
                AlsaNor.rgbalpha = 100;
            }
            // The new level is applied straight away, so the music volume changes while dragging.
            AudioManager.RefreshMusicVolume();
        }

        private void BlueClick(object sender, PlayerIndexEventArgs e)
        {
            if (!jesisbot)
            {
                return;
            }
            botbg.X = e.Position.X;
            if (botbg.X > (int)(692f * AlsaNor.scaleX))
            {
                botbg.X = (int)(692f * AlsaNor.scaleX);
            }
            if (botbg.X < (int)(592f * AlsaNor.scaleX))
            {
                botbg.X = (int)(592f * AlsaNor.scaleX);
            }
            // Same mapping as the alpha slider. Right end gives 0, left end gives up to 100 times
            // scaleX, and a negative result wraps through the 16-bit mask.
            AlsaNor.rgbblue = ((int)(100f * AlsaNor.scaleX) - (botbg.X - (int)(592f * AlsaNor.scaleX))) & 65535;
            // Only a wrapped -1 is caught here. It becomes 0 with the knob at the right end.
            if (AlsaNor.rgbblue == 65535)
            {
                botbg.X = (int)(692f * AlsaNor.scaleX);
                AlsaNor.rgbblue = 0;
            }
            // Caps the value at 100 when scaleX makes the raw value larger.
            if (AlsaNor.rgbblue > 100)
            {
                AlsaNor.rgbblue = 100;
            }
            // The new level is applied straight away to sound effects.
            AudioManager.RefreshSoundVolume();
        }

        private void GreenClick(object sender, PlayerIndexEventArgs e)
        {
            if (!tutorial)
            {
                return;
            }
            jesistopup.X = e.Position.X;
            if (jesistopup.X > (int)(692f * AlsaNor.scaleX))
            {
                jesistopup.X = (int)(692f * AlsaNor.scaleX);
            }
            if (jesistopup.X < (int)(592f * AlsaNor.scaleX))
            {
                jesistopup.X = (int)(592f * AlsaNor.scaleX);
            }
            // Same right-to-left mapping as the other 0..100 sliders. The 16-bit mask turns a
            // negative result into a large positive one.
            AlsaNor.rgbgreen = ((int)(100f * AlsaNor.scaleX) - (jesistopup.X - (int)(592f * AlsaNor.scaleX))) & 65535;
            if (AlsaNor.rgbgreen == 65535)
            {
                jesistopup.X = (int)(692f * AlsaNor.scaleX);
                AlsaNor.rgbgreen = 0;
            }
            if (AlsaNor.rgbgreen > 100)
            {
                AlsaNor.rgbgreen = 100;
            }
            // The new level is applied straight away to voice.
            AudioManager.RefreshVoiceVolume();
        }

        private void RedClick(object sender, PlayerIndexEventArgs e)
        {
            if (!AlsaNor.colorenabled)
            {
                return;
            }
            jesisbotup.X = e.Position.X;
            if (jesisbotup.X > (int)(692f * AlsaNor.scaleX))
            {
                jesisbotup.X = (int)(692f * AlsaNor.scaleX);
            }
            if (jesisbotup.X < (int)(592f * AlsaNor.scaleX))
            {
                jesisbotup.X = (int)(592f * AlsaNor.scaleX);
            }
            // Fraction of the track from the left end: 0 at 592 scaled and 1 at 692 scaled.
            // Dividing by the scaled width keeps it independent of screen size.
            float fraction = (jesisbotup.X - 592f * AlsaNor.scaleX) / (692f * AlsaNor.scaleX - 592f * AlsaNor.scaleX);
            // Left end gives 30 and right end gives 0. For example, fraction 0.5 gives 15.
            AlsaNor.rgbred = (int)(30f - 30f * fraction);
            // The value is kept within 1..30, so the right end yields 1, not 0.
            if (AlsaNor.rgbred < 1)
            {
                AlsaNor.rgbred = 1;
            }
            if (AlsaNor.rgbred > 30)
            {
                AlsaNor.rgbred = 30;
            }
        }

        private void VibrationClick(object sender, EventArgs e)
        {
            AlsaNor.vibration = !AlsaNor.vibration;
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void FFAClick(object sender, EventArgs e)
        {
            AlsaNor.ffa = !AlsaNor.ffa;
            if (jesisbot)
            {
                AudioManager.Play("sound_menu_back");
            }
        }

        private void PlayersClick(object sender, EventArgs e)
        {
            // Player selection is a full-version feature. The free edition shows a notice instead
            // of opening the screen.
            if (AlsaNor.IsFree())
            {
                AlsaNor.dialogs.Clear();
                AlsaNor.dialogs.Insert(0, CSStrings.fullversionplayers);
                AlsaNor.CreateDialog(DialogType.DIALOG_MESSAGE);
                return;
            }
            ScreenManager.AddScreen(new ChoosePlayersScreen(), null);
        }

        /// <summary>
        /// Restores the banner in the free version, applies the vibration setting and closes the screen.
        /// </summary>
        protected override void DoCancelonMenuEntry(PlayerIndex pExitPlayer)
        {
            // The banner comes back only when no game is active, so it is not shown over a game in
            // progress.
            if (AlsaNor.IsFree() && AlsaNor.currentgame == Games.GS_NONE)
            {
                AlsaNor.ShowAds(true);
            }
            // The vibration choice is applied only when leaving the screen, not when it is
            // toggled.
            AlsaNor.SetVibrationManager(AlsaNor.vibration);
            ExitScreen();
        }

        /// <summary>
        /// Draws the options, their check marks and the slider knobs.
        /// </summary>
        internal override void CSMenuDraw(GameTime gameTime)
        {
            SpriteBatch gfx = ScreenManager.SpriteBatch;

            // Tablets fill the whole viewport; other devices use the game's screen area.
            if (AlsaNor.tablet)
            {
                gfx.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
            }
            else
            {
                gfx.Draw(whitebackground, AlsaNor.screenarea, Color.White);
            }

            if (AlsaNor.tablet)
            {
                gfx.Draw(top, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
            }
            else
            {
                gfx.Draw(top, AlsaNor.screenarea, Color.White * TransitionAlpha);
            }

            // The left column of check marks sits at X 58. Rows are spaced 58 units apart,
            // starting at Y 84.
            location.X = (int)(58 * AlsaNor.scaleX);
            if (sound)
            {
                location.Y = (int)(84 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.gametype == GameModes.GAME_TCPCLIENT)
            {
                location.Y = (int)(142 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.keepalive && !AlsaNor.IsFree())
            {
                location.Y = (int)(200 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.ffa)
            {
                location.Y = (int)(258 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.vibration)
            {
                location.Y = (int)(316 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }

            // Each toggle image reflects its flag, and the knob is drawn only when the slider is
            // active.
            gfx.Draw((jesisbot ? topup : topdown), menuEntries[10].drawbuttons, Color.White);
            if (jesisbot)
            {
                gfx.Draw(bottom, botbg, Color.White);
            }

            gfx.Draw((tutorial ? topup : topdown), menuEntries[11].drawbuttons, Color.White);
            if (tutorial)
            {
                gfx.Draw(bottom, jesistopup, Color.White);
            }

            gfx.Draw((jesistop ? topup : topdown), menuEntries[12].drawbuttons, Color.White);
            if (jesistop)
            {
                gfx.Draw(bottom, topbg, Color.White);
            }
            else
            {
                // When this toggle is off, the off image is drawn a second time over the same
                // rectangle.
                gfx.Draw(topdown, menuEntries[12].drawbuttons, Color.White);
            }

            gfx.Draw((AlsaNor.colorenabled ? topup : topdown), menuEntries[13].drawbuttons, Color.White);
            if (AlsaNor.colorenabled)
            {
                gfx.Draw(bottom, jesisbotup, Color.White);
            }

            // The right column of check marks uses the same row spacing at X 412.
            location.X = (int)(412 * AlsaNor.scaleX);
            if (jesisbot)
            {
                location.Y = (int)(84 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (tutorial)
            {
                location.Y = (int)(142 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (jesistop)
            {
                location.Y = (int)(200 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.colorenabled)
            {
                location.Y = (int)(258 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.tabletlayout)
            {
                location.Y = (int)(316 * AlsaNor.scaleY);
                gfx.Draw(check, location, Color.White);
            }

            // The base draw runs last, so entries draw on top of the backgrounds and marks.
            base.CSMenuDraw(gameTime);
        }

        #endregion
    }
}
