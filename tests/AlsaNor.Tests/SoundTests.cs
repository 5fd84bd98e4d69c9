/*
 * Tests that the game's sounds and music answer the user's input. Tap hands one gesture to the
 * topmost screen, Deal attaches a pile to the deal component, and Playing checks the named sound
 * effects. Each test calls GameRun.Start, then reads the results back from the static state of
 * AudioManager, MediaPlayer and SoundEffect. Later taps depend on earlier ones, so their order
 * within a test matters.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace AlsaNor.Tests
{
    public class SoundTests
    {
        /// <summary>Feeds one gesture (a tap unless told) to the top screen, as the touch panel would.</summary>
        internal static void Tap(int x, int y, GestureType type = GestureType.Tap)
        {
            var input = new InputState();
            input.Gestures.Add(new GestureSample(type, TimeSpan.Zero, new Vector2(x, y), Vector2.Zero, Vector2.Zero, Vector2.Zero));
            // Only the last screen in the list receives the input, as the touch panel's top screen
            // would.
            AlsaNor.screenManager.GetScreens()[^1].HandleInput(input);
        }

        private static void Deal()
        {
            var player = new TexasHoldPlayer("", null, 3);
            AlsaNor.gameManager.SetDealerSeat(0);
            AlsaNor.gameDealComponent.AttachPile(player, AlsaNor.gameDealComponent, player.cards);
        }

        private static bool Playing(params string[] names)
        {
            // Any is used so the check passes if at least one of the named sounds is playing,
            // whichever of the four wood sounds the deal plays.
            return names.Any(name => AudioManager.Instance[name].State == SoundState.Playing);
        }

        [Fact]
        public void AMenuClickAndADealPlayTheirSoundsOnlyWithSoundOn()
        {
            var game = GameRun.Start();

            // A tap at (20, 430) on the main menu opens the options screen, as the next assert
            // shows.
            Tap(20, 430);
            Assert.IsType<ChooseOptionsScreen>(AlsaNor.screenManager.GetScreens()[^1]);
            Assert.True(Playing("s11421"));
            Deal();
            Assert.True(Playing("wood1", "wood2", "wood3", "wood4"));

            // Stopping everything first keeps sounds from the first half from passing the silent
            // checks below.
            AudioManager.StopAllSounds();
            // On the options screen a tap at (60, 110) turns sound off, as IsMuted confirms.
            Tap(60, 110);
            Assert.True(AudioManager.IsMuted());
            Deal();
            // A direct PlaySound call must stay silent while muted, just as the deal does.
            AudioManager.PlaySound("s11421");
            Assert.False(Playing("s11421", "wood1", "wood2", "wood3", "wood4"));
        }

        [Fact]
        public void TheOptionsMusicSwitchAndVolumeSlidersReachAudioManager()
        {
            var game = GameRun.Start();
            Tap(20, 430);

            // Music: off, then on starts the song, then off pauses it.
            Tap(450, 230);
            Assert.NotEqual(MediaState.Playing, AudioManager.GetMusicState());
            Tap(450, 230);
            Assert.Equal(MediaState.Playing, AudioManager.GetMusicState());
            // A drag at 592, the track's left end, sets the music volume to 0, and 692 at its
            // right end sets it to full.
            Tap(592, 230, GestureType.HorizontalDrag);
            Assert.Equal(0f, MediaPlayer.Volume);
            Tap(692, 230, GestureType.HorizontalDrag);
            Assert.True(MediaPlayer.Volume > 0.99f);
            Tap(450, 230);
            Assert.Equal(MediaState.Paused, AudioManager.GetMusicState());

            // Sound effects: the knob's left end silences them.
            Tap(592, 110, GestureType.HorizontalDrag);
            Assert.Equal(0f, SoundEffect.MasterVolume);
            Tap(692, 110, GestureType.HorizontalDrag);
            Assert.True(SoundEffect.MasterVolume > 0.99f);
        }

        [Fact]
        public void PausedMusicStaysPausedWhileMusicIsOn()
        {
            var game = GameRun.Start();
            Assert.Equal(MediaState.Playing, AudioManager.GetMusicState());

            // Turning music off pauses the song rather than stopping it, so turning it on again
            // resumes play.
            AudioManager.ToggleMusic(false);
            Assert.Equal(MediaState.Paused, AudioManager.GetMusicState());
            AudioManager.ToggleMusic(true);
            Assert.Equal(MediaState.Playing, AudioManager.GetMusicState());
        }

        [Theory]
        [InlineData(0.5f)]
        [InlineData(1.5f)]
        public void AVolumeKnobMapsItsTrackTo100To0AtAnyScreenWidth(float scale)
        {
            var game = GameRun.Start();
            // The scale is set before the options screen opens, and the knob's track is tested at
            // that scale.
            AlsaNor.screenScaleFactorX = scale;
            Tap(20, 430);

            // The music knob's track runs from 592 to 692, scaled; its middle is 50.
            Tap((int)(642 * scale), 230, GestureType.HorizontalDrag);
            // The stored value runs opposite to the player volume. With scale 0.5, a drag at 321
            // gives 50, and one at 296, the left end, gives 100.
            Assert.Equal(50, AlsaNor.musicVolume);
            Tap((int)(592 * scale), 230, GestureType.HorizontalDrag);
            Assert.Equal(100, AlsaNor.musicVolume);
        }
    }
}
