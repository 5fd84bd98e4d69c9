/*
 * Builds and runs the options menu. LoadContent fetches textures, adds sixteen menu entries at
 * fixed indices, each with its own click handler, and lays them out in scaled coordinates. It also
 * places four slider knobs from the stored values and reads four toggles from the game manager's
 * rules. Click handlers flip either the static toggle fields, which are written back through
 * SetOptions, or flags held on AlsaNor. The four slider handlers turn a touch X into a value. Draw
 * reads the same flags and knob rectangles every frame, so a change made by a handler shows on the
 * next frame. OnCancel applies the vibration flag and closes the screen.
 */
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

        /// <summary>
        /// Textures are looked up from the game manager's screen textures in LoadContent. The knob
        /// texture's size also sets the size of all four knob rectangles.
        /// </summary>
        Texture2D background, toggleOn, toggleOff, knob;
        /// <summary>
        /// Knob rectangles are in screen pixels. LoadContent sets all four, the slider handlers
        /// move only their X, and Draw paints the knob texture into them.
        /// </summary>
        Rectangle musicKnob = new Rectangle(), soundKnob = new Rectangle(),
            secondaryKnob = new Rectangle(), redKnob = new Rectangle();

        /// <summary>
        /// These are static, so the values persist across instances of the screen. LoadContent
        /// overwrites all four from the game manager's rules each time it runs, and each of their
        /// toggle handlers writes the change back with SetOptions.
        /// </summary>
        static bool sound, music, soundEffects, tutorial;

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
        /// Loads the options screen: its art, entries, knob positions and toggles.
        /// </summary>
        internal override void LoadContent()
        {
            // In the free edition the ad banner is hidden while this screen is open.
            // OnCancel brings it back.
            if (AlsaNor.IsFree())
            {
                // The screen does not restore the banner here; OnCancel turns it back on only when
                // no game is current.
                AlsaNor.ShowAds(false);
            }

            // These lookups must come before the knob sizing below, which reads knob.Bounds.
            background = AlsaNor.gameManager.screenTextures[image.top];
            toggleOn = AlsaNor.gameManager.screenTextures[image.onbrn];
            toggleOff = AlsaNor.gameManager.screenTextures[image.offbrn];
            knob = AlsaNor.gameManager.screenTextures[image.bottom];

            // Entries are inserted at fixed indices. The layout code and Draw address them
            // by index, so reordering needs all three kept in step.
            MenuEntry soundMenuEntry = new MenuEntry(text.buttonsingleplayer);
            soundMenuEntry.Selected += SoundClick;
            MenuEntries.Insert(0, soundMenuEntry);

            MenuEntry gameModeMenuEntry = new MenuEntry(text.buttonwifi);
            gameModeMenuEntry.Selected += GameModeClick;
            MenuEntries.Insert(1, gameModeMenuEntry);

            MenuEntry keepAliveMenuEntry = new MenuEntry(text.buttongametwoc);
            keepAliveMenuEntry.Selected += KeepAliveClick;
            MenuEntries.Insert(2, keepAliveMenuEntry);

            MenuEntry soundEffectsMenuEntry = new MenuEntry(text.turnonsound);
            soundEffectsMenuEntry.Selected += SoundEffectsClick;
            MenuEntries.Insert(3, soundEffectsMenuEntry);

            MenuEntry tutorialMenuEntry = new MenuEntry(text.buttonimpressive);
            tutorialMenuEntry.Selected += TutorialClick;
            MenuEntries.Insert(4, tutorialMenuEntry);

            MenuEntry musicMenuEntry = new MenuEntry(text.buttonmusic);
            musicMenuEntry.Selected += MusicClick;
            MenuEntries.Insert(5, musicMenuEntry);

            MenuEntry backMenuEntry = new MenuEntry(text.buttonroundtrip);
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Insert(6, backMenuEntry);

            MenuEntry playersMenuEntry = new MenuEntry(text.buttonfour);
            playersMenuEntry.Selected += PlayersClick;
            MenuEntries.Insert(7, playersMenuEntry);

            MenuEntry ffaMenuEntry = new MenuEntry(text.buttonffa);
            ffaMenuEntry.Selected += FFAClick;
            MenuEntries.Insert(8, ffaMenuEntry);

            MenuEntry vibrationMenuEntry = new MenuEntry(text.buttonedit);
            vibrationMenuEntry.Selected += VibrationClick;
            MenuEntries.Insert(9, vibrationMenuEntry);

            MenuEntry soundVolumeMenuEntry = new MenuEntry(text.buttonfreebruh);
            soundVolumeMenuEntry.Selected += SoundVolumeClick;
            MenuEntries.Insert(10, soundVolumeMenuEntry);

            MenuEntry secondaryVolumeMenuEntry = new MenuEntry(text.buttongamewifi);
            secondaryVolumeMenuEntry.Selected += SecondaryVolumeClick;
            MenuEntries.Insert(11, secondaryVolumeMenuEntry);

            MenuEntry musicVolumeMenuEntry = new MenuEntry(text.buttongameholdem);
            musicVolumeMenuEntry.Selected += MusicVolumeClick;
            MenuEntries.Insert(12, musicVolumeMenuEntry);

            MenuEntry redMenuEntry = new MenuEntry(text.buttongame);
            redMenuEntry.Selected += RedClick;
            MenuEntries.Insert(13, redMenuEntry);

            MenuEntry colorMenuEntry = new MenuEntry(text.buttongame);
            colorMenuEntry.Selected += ColorClick;
            MenuEntries.Insert(14, colorMenuEntry);

            MenuEntry tabletMenuEntry = new MenuEntry(text.buttongamefreebruh);
            tabletMenuEntry.Selected += TabletClick;
            MenuEntries.Insert(15, tabletMenuEntry);

            // The knob starts at 592 + (100 - value), so 100 is the left end and 0 is the right
            // end. This matches the mapping used in MusicVolumeClick, SoundVolumeClick and
            // SecondaryVolumeClick.
            musicKnob.X = (int)((592 + (100 - AlsaNor.musicVolume)) * AlsaNor.screenScaleFactorX);
            // Knob Y values (94, 152, 210, 266) sit a few units below the tops of their slider
            // rows (90, 148, 206, 264), so each knob is drawn inside its row.
            musicKnob.Y = (int)(210 * AlsaNor.screenScaleFactorY);
            // All four knobs share the knob texture's size, scaled on each axis separately.
            musicKnob.Width = (int)(knob.Bounds.Width * AlsaNor.screenScaleFactorX);
            musicKnob.Height = (int)(knob.Bounds.Height * AlsaNor.screenScaleFactorY);

            soundKnob.X = (int)((592 + (100 - AlsaNor.soundVolume)) * AlsaNor.screenScaleFactorX);
            soundKnob.Y = (int)(94 * AlsaNor.screenScaleFactorY);
            soundKnob.Width = (int)(knob.Bounds.Width * AlsaNor.screenScaleFactorX);
            soundKnob.Height = (int)(knob.Bounds.Height * AlsaNor.screenScaleFactorY);

            // The secondary knob's value is only editable while the tutorial toggle is on, as
            // SecondaryVolumeClick shows.
            secondaryKnob.X = (int)((592 + (100 - AlsaNor.secondaryVolume)) * AlsaNor.screenScaleFactorX);
            secondaryKnob.Y = (int)(152 * AlsaNor.screenScaleFactorY);
            secondaryKnob.Width = (int)(knob.Bounds.Width * AlsaNor.screenScaleFactorX);
            secondaryKnob.Height = (int)(knob.Bounds.Height * AlsaNor.screenScaleFactorY);

            // Placement is the reverse of RedClick: each unit below 30 moves the knob 100 / 30 to
            // the right, so 30 puts it at 592, 15 at 642 and 1 at about 689.
            redKnob.X = (int)((592 + (30 - AlsaNor.rgbred) * 100f / 30f) * AlsaNor.screenScaleFactorX);
            redKnob.Y = (int)(266 * AlsaNor.screenScaleFactorY);
            redKnob.Width = (int)(knob.Bounds.Width * AlsaNor.screenScaleFactorX);
            redKnob.Height = (int)(knob.Bounds.Height * AlsaNor.screenScaleFactorY);

            // The left column is at X 58 and the right column at X 410. Rows start at Y 96 and
            // step by 58 (96, 154, 212, 270, 328), and Draw places check marks 12 units above each
            // row.
            MenuEntries[0].Layout = new Rectangle((int)(58 * AlsaNor.screenScaleFactorX), (int)(96 * AlsaNor.screenScaleFactorY),
                                        (int)(152 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[1].Layout = new Rectangle((int)(58 * AlsaNor.screenScaleFactorX), (int)(154 * AlsaNor.screenScaleFactorY),
                                        (int)(201 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[2].Layout = new Rectangle((int)(58 * AlsaNor.screenScaleFactorX), (int)(212 * AlsaNor.screenScaleFactorY),
                                        (int)(232 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[3].Layout = new Rectangle((int)(410 * AlsaNor.screenScaleFactorX), (int)(96 * AlsaNor.screenScaleFactorY),
                                        (int)(150 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[4].Layout = new Rectangle((int)(410 * AlsaNor.screenScaleFactorX), (int)(154 * AlsaNor.screenScaleFactorY),
                                        (int)(150 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[5].Layout = new Rectangle((int)(410 * AlsaNor.screenScaleFactorX), (int)(212 * AlsaNor.screenScaleFactorY),
                                        (int)(150 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            // The back entry reuses the shared done-button bounds, and entry 7 takes
            // AlsaNor.TwoReserved rather than a rectangle computed here.
            MenuEntries[6].Layout = AlsaNor.DoneButtonBounds;
            MenuEntries[7].Layout = AlsaNor.TwoReserved;
            MenuEntries[8].Layout = new Rectangle((int)(58 * AlsaNor.screenScaleFactorX), (int)(270 * AlsaNor.screenScaleFactorY),
                                        (int)(257 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[9].Layout = new Rectangle((int)(58 * AlsaNor.screenScaleFactorX), (int)(328 * AlsaNor.screenScaleFactorY),
                                        (int)(257 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            // Indices 10..13 are the slider rows. Draw draws the on/off toggle images into
            // these same rectangles.
            MenuEntries[10].Layout = new Rectangle((int)(580 * AlsaNor.screenScaleFactorX), (int)(90 * AlsaNor.screenScaleFactorY),
                                        (int)(135 * AlsaNor.screenScaleFactorX), (int)(48 * AlsaNor.screenScaleFactorY));
            MenuEntries[11].Layout = new Rectangle((int)(580 * AlsaNor.screenScaleFactorX), (int)(148 * AlsaNor.screenScaleFactorY),
                                        (int)(135 * AlsaNor.screenScaleFactorX), (int)(48 * AlsaNor.screenScaleFactorY));
            MenuEntries[12].Layout = new Rectangle((int)(580 * AlsaNor.screenScaleFactorX), (int)(206 * AlsaNor.screenScaleFactorY),
                                        (int)(135 * AlsaNor.screenScaleFactorX), (int)(48 * AlsaNor.screenScaleFactorY));
            MenuEntries[13].Layout = new Rectangle((int)(580 * AlsaNor.screenScaleFactorX), (int)(264 * AlsaNor.screenScaleFactorY),
                                        (int)(135 * AlsaNor.screenScaleFactorX), (int)(48 * AlsaNor.screenScaleFactorY));
            MenuEntries[14].Layout = new Rectangle((int)(410 * AlsaNor.screenScaleFactorX), (int)(270 * AlsaNor.screenScaleFactorY),
                                        (int)(150 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));
            MenuEntries[15].Layout = new Rectangle((int)(410 * AlsaNor.screenScaleFactorX), (int)(328 * AlsaNor.screenScaleFactorY),
                                        (int)(257 * AlsaNor.screenScaleFactorX), (int)(39 * AlsaNor.screenScaleFactorY));

            // These are read before base.LoadContent, and both Draw and the slider handlers branch
            // on them, so they are set before the first frame.
            sound = AlsaNor.gameManager.IsRuleEnabled(RULES.SOUNDON);
            music = AlsaNor.gameManager.IsRuleEnabled(RULES.MSC);
            soundEffects = AlsaNor.gameManager.IsRuleEnabled(RULES.SoundEffects);
            tutorial = AlsaNor.gameManager.IsRuleEnabled(RULES.TUTORIAL);
            base.LoadContent();
        }

        /// <summary>
        /// Flips the sound flag and stores it under SOUNDON; Draw shows its check mark in the left
        /// column's first row.
        /// </summary>
        private void SoundClick(object sender, EventArgs e)
        {
            sound = !sound;
            AlsaNor.gameManager.SetOptions(RULES.SOUNDON, sound);
            // Click feedback plays only when the sound effects option is on. The same gate is used in every
            // handler.
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Switches between the TCP client mode and AI play, but only while no game is running.
        /// </summary>
        private void GameModeClick(object sender, EventArgs e)
        {
            if (AlsaNor.isGameRunning)
            {
                // The invalid-click sound additionally requires AlsaNor.silent to be off, unlike
                // the normal click sound.
                if (soundEffects && !AlsaNor.silent)
                {
                    AudioManager.PlaySound("sound_menu_invalid");
                }
                return;
            }
            // Any mode other than GAME_TCPCLIENT becomes GAME_TCPCLIENT. Only GAME_TCPCLIENT turns
            // into GAME_AI.
            AlsaNor.CurrentGameMode = AlsaNor.CurrentGameMode == GameModes.GAME_TCPCLIENT ? GameModes.GAME_AI : GameModes.GAME_TCPCLIENT;
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Toggles keepalive only in the full edition with no game running; otherwise it shows a
        /// message dialog and leaves the flag unchanged.
        /// </summary>
        private void KeepAliveClick(object sender, EventArgs e)
        {
            bool free = AlsaNor.IsFree();
            if (!AlsaNor.isGameRunning && !free)
            {
                AlsaNor.keepalive = !AlsaNor.keepalive;
                if (soundEffects)
                {
                    AudioManager.PlaySound("sound_menu_back");
                }
                return;
            }
            // The dialog text list is cleared first so the single inserted message is the only
            // line shown.
            AlsaNor.DialogText.Clear();
            // The free-edition message takes precedence: a free user gets it even if a game is
            // running.
            if (free)
            {
                AlsaNor.DialogText.Insert(0, CSStrings.fullversiononly);
                AlsaNor.ShowDialog(DialogType.Message);
            }
            else
            {
                AlsaNor.DialogText.Insert(0, CSStrings.notduringgame);
                AlsaNor.ShowDialog(DialogType.Message);
            }
        }

        /// <summary>
        /// The click sound plays after the flip, so turning sound effects on is audible and turning
        /// them off is silent.
        /// </summary>
        private void SoundEffectsClick(object sender, EventArgs e)
        {
            soundEffects = !soundEffects;
            AlsaNor.gameManager.SetOptions(RULES.SoundEffects, soundEffects);
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Flips music, stores it under MSC, then updates playback to match the new value.
        /// </summary>
        private void MusicClick(object sender, EventArgs e)
        {
            music = !music;
            AlsaNor.gameManager.SetOptions(RULES.MSC, music);
            // If music is stopped it is started; otherwise it is resumed or paused with the
            // toggle. PlayMusic plays nothing when the toggle was just turned off.
            if (AudioManager.GetMusicState() == MediaState.Stopped)
            {
                AudioManager.PlayMusic();
            }
            else
            {
                AudioManager.ToggleMusic(music);
            }
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Flips the colour flag, which also decides whether RedClick responds and whether Draw
        /// shows the red knob.
        /// </summary>
        private void ColorClick(object sender, EventArgs e)
        {
            AlsaNor.colorenabled = !AlsaNor.colorenabled;
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Tablet layout can only change in full-screen mode. Outside it the click does nothing,
        /// not even a sound.
        /// </summary>
        private void TabletClick(object sender, EventArgs e)
        {
            if (!AlsaNor.FullScreen)
            {
                return;
            }
            AlsaNor.tabletlayout = !AlsaNor.tabletlayout;
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// The tutorial flag also gates the secondary slider in SecondaryVolumeClick and in Draw.
        /// </summary>
        private void TutorialClick(object sender, EventArgs e)
        {
            tutorial = !tutorial;
            AlsaNor.gameManager.SetOptions(RULES.TUTORIAL, tutorial);
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Slider entries receive PlayerIndexEventArgs so the touch position can be read. The track
        /// runs from 592 to 692 in unscaled units.
        /// </summary>
        private void MusicVolumeClick(object sender, PlayerIndexEventArgs e)
        {
            // The knob moves only while its toggle is on. This matches Draw, which draws the
            // knob only in that state.
            if (!music)
            {
                return;
            }
            // The touch X becomes the knob's left edge, then it is clamped to the two track ends.
            musicKnob.X = e.TouchPoint.X;
            if (musicKnob.X > (int)(692f * AlsaNor.screenScaleFactorX))
            {
                musicKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
            }
            if (musicKnob.X < (int)(592f * AlsaNor.screenScaleFactorX))
            {
                musicKnob.X = (int)(592f * AlsaNor.screenScaleFactorX);
            }
            // Maps the knob X back to a 0..100 value: the distance from the left end is divided by
            // screenScaleFactorX and rounded, so the right end (692 scaled) gives 0 and the left
            // end (592 scaled) gives 100 at any scale, the reverse of the placement in
            // LoadContent. At screenScaleFactorX 1, X 642 gives 100 - 50 = 50. The & 65535 keeps
            // only the low 16 bits, so a negative result wraps to a large positive number.
            AlsaNor.musicVolume = (100 - (int)Math.Round((musicKnob.X - (int)(592f * AlsaNor.screenScaleFactorX)) / AlsaNor.screenScaleFactorX)) & 65535;
            // A raw result of -1 masks to 65535. That case is set to 0 with the knob snapped to
            // the right end.
            if (AlsaNor.musicVolume == 65535)
            {
                musicKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
                AlsaNor.musicVolume = 0;
            }
            // The value is capped at 100.
            if (AlsaNor.musicVolume > 100)
            {
                AlsaNor.musicVolume = 100;
            }
            // The volume is applied only after the value has been stored and limited to 0..100.
            AudioManager.ApplyMusicVolume();
        }

        /// <summary>
        /// Works like MusicVolumeClick, but it is gated by the sound effects toggle, matching the
        /// slider row Draw pairs with that toggle.
        /// </summary>
        private void SoundVolumeClick(object sender, PlayerIndexEventArgs e)
        {
            if (!soundEffects)
            {
                return;
            }
            soundKnob.X = e.TouchPoint.X;
            if (soundKnob.X > (int)(692f * AlsaNor.screenScaleFactorX))
            {
                soundKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
            }
            if (soundKnob.X < (int)(592f * AlsaNor.screenScaleFactorX))
            {
                soundKnob.X = (int)(592f * AlsaNor.screenScaleFactorX);
            }
            // Same mapping as the music volume slider. Right end gives 0, left end gives 100, and a
            // negative result wraps through the 16-bit mask.
            AlsaNor.soundVolume = (100 - (int)Math.Round((soundKnob.X - (int)(592f * AlsaNor.screenScaleFactorX)) / AlsaNor.screenScaleFactorX)) & 65535;
            if (AlsaNor.soundVolume == 65535)
            {
                soundKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
                AlsaNor.soundVolume = 0;
            }
            // Caps the value at 100.
            if (AlsaNor.soundVolume > 100)
            {
                AlsaNor.soundVolume = 100;
            }
            // A sound slider change plays no click sound, unlike the toggle handlers.
            AudioManager.ApplySoundVolume();
        }

        /// <summary>
        /// Works like the other volume sliders, but it is gated by the tutorial toggle and writes
        /// secondaryVolume.
        /// </summary>
        private void SecondaryVolumeClick(object sender, PlayerIndexEventArgs e)
        {
            if (!tutorial)
            {
                return;
            }
            secondaryKnob.X = e.TouchPoint.X;
            if (secondaryKnob.X > (int)(692f * AlsaNor.screenScaleFactorX))
            {
                secondaryKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
            }
            if (secondaryKnob.X < (int)(592f * AlsaNor.screenScaleFactorX))
            {
                secondaryKnob.X = (int)(592f * AlsaNor.screenScaleFactorX);
            }
            // Maps the X back to 0..100 the same way as the other sliders: right end 0, left end
            // 100.
            AlsaNor.secondaryVolume = (100 - (int)Math.Round((secondaryKnob.X - (int)(592f * AlsaNor.screenScaleFactorX)) / AlsaNor.screenScaleFactorX)) & 65535;
            if (AlsaNor.secondaryVolume == 65535)
            {
                secondaryKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
                AlsaNor.secondaryVolume = 0;
            }
            if (AlsaNor.secondaryVolume > 100)
            {
                AlsaNor.secondaryVolume = 100;
            }
            // The secondary volume takes effect through AudioManager as soon as it is stored.
            AudioManager.ApplySecondaryVolume();
        }

        /// <summary>
        /// Sets rgbred in the range 1..30 from the knob position, with no click sound and no apply
        /// call.
        /// </summary>
        private void RedClick(object sender, PlayerIndexEventArgs e)
        {
            if (!AlsaNor.colorenabled)
            {
                return;
            }
            redKnob.X = e.TouchPoint.X;
            if (redKnob.X > (int)(692f * AlsaNor.screenScaleFactorX))
            {
                redKnob.X = (int)(692f * AlsaNor.screenScaleFactorX);
            }
            if (redKnob.X < (int)(592f * AlsaNor.screenScaleFactorX))
            {
                redKnob.X = (int)(592f * AlsaNor.screenScaleFactorX);
            }
            // This gives the knob's position along the track as 0 at the left end and 1 at the
            // right. The unrounded 592 scaled is used here while the clamp used the truncated
            // value, so the result can fall just outside 0..1; the checks below handle that.
            float fraction = (redKnob.X - 592f * AlsaNor.screenScaleFactorX) / (692f * AlsaNor.screenScaleFactorX - 592f * AlsaNor.screenScaleFactorX);
            // The cast truncates. At scale 1, X 642 gives 0.5 and then 30 - 15 = 15, X 592 gives
            // 30, and X 692 gives 0, which the next check raises to 1.
            AlsaNor.rgbred = (int)(30f - 30f * fraction);
            if (AlsaNor.rgbred < 1)
            {
                AlsaNor.rgbred = 1;
            }
            if (AlsaNor.rgbred > 30)
            {
                AlsaNor.rgbred = 30;
            }
        }

        /// <summary>
        /// Only flips the flag. The vibration manager picks it up when the screen closes in
        /// OnCancel.
        /// </summary>
        private void VibrationClick(object sender, EventArgs e)
        {
            AlsaNor.vibration = !AlsaNor.vibration;
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// Flips free-for-all; Draw shows its check mark in the left column's fourth row.
        /// </summary>
        private void FFAClick(object sender, EventArgs e)
        {
            AlsaNor.ffa = !AlsaNor.ffa;
            if (soundEffects)
            {
                AudioManager.PlaySound("sound_menu_back");
            }
        }

        /// <summary>
        /// In the free edition a message dialog is shown instead of the player screen.
        /// </summary>
        private void PlayersClick(object sender, EventArgs e)
        {
            if (AlsaNor.IsFree())
            {
                AlsaNor.DialogText.Clear();
                AlsaNor.DialogText.Insert(0, CSStrings.fullversionplayers);
                AlsaNor.ShowDialog(DialogType.Message);
                return;
            }
            // The players screen is added on top and this screen stays beneath it, so returning
            // from it lands back here.
            ScreenManager.AddScreen(new ChoosePlayersScreen(), null);
        }

        /// <summary>
        /// Restores the banner in the free version, applies the vibration setting and closes the screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // The banner comes back only in the free edition and only when no game is current.
            if (AlsaNor.IsFree() && AlsaNor.CurrentGame == Games.None)
            {
                AlsaNor.ShowAds(true);
            }
            // Vibration is applied here, on leaving, rather than on each toggle.
            AlsaNor.SetVibrationManager(AlsaNor.vibration);
            ExitScreen();
        }

        /// <summary>
        /// Draws the options, their check marks and the slider knobs.
        /// </summary>
        internal override void Draw(GameTime gameTime)
        {
            // Paint order matters: the white fill, then the faded background, then check marks,
            // toggles and knobs, and the menu entries last.
            SpriteBatch gfx = ScreenManager.SpriteBatch;

            if (AlsaNor.FullScreen)
            {
                // Full screen fills the whole viewport; otherwise drawing is confined to
                // AlsaNor.ScreenBounds.
                gfx.Draw(whitebackground, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White);
            }
            else
            {
                gfx.Draw(whitebackground, AlsaNor.ScreenBounds, Color.White);
            }

            if (AlsaNor.FullScreen)
            {
                // The background fades with TransitionAlpha while the white fill beneath stays
                // opaque.
                gfx.Draw(background, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * TransitionAlpha);
            }
            else
            {
                gfx.Draw(background, AlsaNor.ScreenBounds, Color.White * TransitionAlpha);
            }

            // Left column check marks, in rows 84, 142, 200, 258 and 316: sound, TCP client mode,
            // keepalive, free-for-all and vibration.
            location.X = (int)(58 * AlsaNor.screenScaleFactorX);
            if (sound)
            {
                location.Y = (int)(84 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.CurrentGameMode == GameModes.GAME_TCPCLIENT)
            {
                location.Y = (int)(142 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            // In the free edition the keepalive check mark stays hidden even if the flag is set.
            if (AlsaNor.keepalive && !AlsaNor.IsFree())
            {
                location.Y = (int)(200 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.ffa)
            {
                location.Y = (int)(258 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.vibration)
            {
                location.Y = (int)(316 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }

            // Toggle images fill the slider entries' own layout rectangles. Entry 10 pairs with
            // sound effects, 11 with tutorial, 12 with music and 13 with colour, and each knob is
            // drawn only while its toggle is on.
            gfx.Draw((soundEffects ? toggleOn : toggleOff), MenuEntries[10].Layout, Color.White);
            if (soundEffects)
            {
                gfx.Draw(knob, soundKnob, Color.White);
            }

            gfx.Draw((tutorial ? toggleOn : toggleOff), MenuEntries[11].Layout, Color.White);
            if (tutorial)
            {
                gfx.Draw(knob, secondaryKnob, Color.White);
            }

            gfx.Draw((music ? toggleOn : toggleOff), MenuEntries[12].Layout, Color.White);
            if (music)
            {
                gfx.Draw(knob, musicKnob, Color.White);
            }
            else
            {
                gfx.Draw(toggleOff, MenuEntries[12].Layout, Color.White);
            }

            gfx.Draw((AlsaNor.colorenabled ? toggleOn : toggleOff), MenuEntries[13].Layout, Color.White);
            if (AlsaNor.colorenabled)
            {
                gfx.Draw(knob, redKnob, Color.White);
            }

            // Right column check marks, in the same row positions: sound effects, tutorial, music,
            // colour and tablet layout.
            location.X = (int)(412 * AlsaNor.screenScaleFactorX);
            if (soundEffects)
            {
                location.Y = (int)(84 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (tutorial)
            {
                location.Y = (int)(142 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (music)
            {
                location.Y = (int)(200 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.colorenabled)
            {
                location.Y = (int)(258 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }
            if (AlsaNor.tabletlayout)
            {
                location.Y = (int)(316 * AlsaNor.screenScaleFactorY);
                gfx.Draw(check, location, Color.White);
            }

            // The base draw runs last, so the menu entries paint over the art drawn above.
            base.Draw(gameTime);
        }

        #endregion
    }
}
