/*
 * Drives the game's menus by handing input straight to the top screen, then checks which screen
 * ends up on top and which static game state changed. Each test starts a fresh game through
 * GameRun.Start and steps frames after a screen closes, so the closing screen can leave the stack
 * before the next assertion. Render draws the top screen into an off-screen target so that pixel
 * colours can locate images or prove they were drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AlsaNor.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// The last screen in the manager's list, which these tests treat as the top one; an empty
        /// list throws.
        /// </summary>
        private static GameScreen Top => AlsaNor.screenManager.GetScreens()[^1];

        /// <summary>Hands the top screen one frame of input: a tap at (x, y), as the touch panel would.</summary>
        private static void Tap(int x, int y)
        {
            SoundTests.Tap(x, y);
        }

        /// <summary>Hands the top screen one frame in which this gamepad button or key went down.</summary>
        private static void Press(Buttons button, Keys key = Keys.None)
        {
            // Only player slot 0's current gamepad and keyboard states are filled in; Buttons.None
            // with a key gives a frame where only that key is down.
            var input = new InputState();
            input.CurrentGamePadStates[0] = new GamePadState(default, default, new GamePadButtons(button), default);
            input.CurrentKeyboardStates[0] = new KeyboardState(key);
            // Calls HandleInput on the screen directly, so no frame has to run for the input to
            // take effect.
            Top.HandleInput(input);
        }

        [Fact]
        public void OptionsTogglesARuleAndReadsItBack()
        {
            var game = GameRun.Start();
            // The rule's starting value is recorded so the test holds whichever way the stored
            // options begin.
            bool sound = AlsaNor.gameManager.IsRuleEnabled(RULES.SOUNDON);

            Tap(20, 430);
            Tap(100, 110);
            Assert.Equal(!sound, AlsaNor.gameManager.IsRuleEnabled(RULES.SOUNDON));
            // The frames after leaving let the options screen finish closing before the main menu
            // is checked.
            Tap(720, 430);
            GameRun.Frames(game, 40);
            Assert.IsType<MainMenuScreen>(Top);

            // Reopened, the screen starts from the stored rule, so one more tap turns it back.
            Tap(20, 430);
            Tap(100, 110);
            Assert.Equal(sound, AlsaNor.gameManager.IsRuleEnabled(RULES.SOUNDON));
        }

        [Fact]
        public void TheFreeEditionShowsItsDialogInsteadOfPlayersAndKeepAlive()
        {
            var game = GameRun.Start();
            Tap(20, 430);

            // In the free edition this entry opens an offer dialog instead of the players screen;
            // the tap at (400, 240) dismisses it.
            Tap(600, 430);
            Assert.IsType<MessageBoxScreenYes>(Top);
            Tap(400, 240);
            GameRun.Frames(game, 40);
            Assert.IsType<ChooseOptionsScreen>(Top);

            // The value is read first so the tap can be shown to open the dialog without changing
            // keepalive.
            bool keepalive = AlsaNor.keepalive;
            Tap(100, 230);
            Assert.IsType<MessageBoxScreenYes>(Top);
            Assert.Equal(keepalive, AlsaNor.keepalive);
        }

        /// <summary>Starts Texas Hold'em (seats 1 to 5 with the user's 3) and opens the players screen over it, as the full edition's Options does.</summary>
        private static AlsaNor StartWithPlayersScreen()
        {
            var game = GameRun.Start();
            Tap(400, 60);
            GameRun.Frames(game, 40);
            // The players screen goes straight onto the stack with no controlling player, over the
            // running table.
            AlsaNor.screenManager.AddScreen(new ChoosePlayersScreen(), null);
            return game;
        }

        [Fact]
        public void PlayersChangesTheSeatsTheNextHandDeals()
        {
            var game = StartWithPlayersScreen();

            Tap(300, 185);
            Tap(720, 430);
            Assert.Equal(5, AlsaNor.PlayerCount);
            // Seating again applies the new count, so playerActive shows seat 2 dropped while seat
            // 1 stays.
            AlsaNor.gameManager.Poker.SeatPlayers(AlsaNor.CurrentGame, 0);
            Assert.False(AlsaNor.playerActive[2]);
            Assert.True(AlsaNor.playerActive[1]);
        }

        [Fact]
        public void PlayersKeepsAtLeastThreeAtTheTable()
        {
            var game = StartWithPlayersScreen();

            Tap(300, 125);
            Tap(300, 185);
            Tap(300, 240);
            Assert.Equal(3, AlsaNor.PlayerCount);
            // With three left, the tap on seat 5's row is refused: the seat stays active and the
            // count stays 3.
            Tap(300, 295);
            Assert.True(AlsaNor.ActivePlayers[5]);
            Assert.Equal(3, AlsaNor.PlayerCount);
        }

        [Fact]
        public void InstructionsAboutAndCreditsOpenFromTheMainMenuAndGoBack()
        {
            var game = GameRun.Start();

            Tap(130, 430);
            Assert.IsType<InstructionScreenTH1>(Top);
            Tap(570, 420);
            Assert.IsType<InstructionScreenTH2>(Top);
            Tap(720, 430);
            GameRun.Frames(game, 40);
            // The free edition's offer, opened with the second page, waits under it.
            Assert.IsType<MessageBoxScreenYes>(Top);
            // (490, 300) is the dialog's yes button, as ADialogsAnswerReachesItsCaller also relies
            // on.
            Tap(490, 300);
            GameRun.Frames(game, 40);
            Assert.IsType<InstructionScreenTH1>(Top);
            Tap(720, 430);
            GameRun.Frames(game, 40);
            Assert.IsType<MainMenuScreen>(Top);

            Tap(620, 430);
            Assert.IsType<AboutScreenCS1>(Top);
            Tap(720, 430);
            GameRun.Frames(game, 40);
            Assert.IsType<MainMenuScreen>(Top);

            Tap(720, 430);
            Assert.IsType<CreditsScreen>(Top);
            // The stub's list of started activities grows by one when the credits link is tapped.
            int started = Android.App.Application.Context.StartedActivities.Count;
            Tap(400, 150);
            Assert.Equal(started + 1, Android.App.Application.Context.StartedActivities.Count);
            Tap(720, 430);
            GameRun.Frames(game, 40);
            Assert.IsType<MainMenuScreen>(Top);
        }

        [Fact]
        public void PauseResumesThePlayAndQuitsToTheMainMenu()
        {
            var game = GameRun.Start();
            Tap(400, 60);
            GameRun.Frames(game, 40);
            Assert.IsType<GameplayScreenTH>(Top);

            // Escape on the keyboard with no gamepad button opens the pause screen.
            Press(Buttons.None, Keys.Escape);
            Assert.IsType<PauseScreen>(Top);
            Assert.True(AlsaNor.isPauseScreenActive);
            Tap(300, 350);
            Assert.IsType<GameplayScreenTH>(Top);
            Assert.False(AlsaNor.isPauseScreenActive);

            Press(Buttons.None, Keys.Escape);
            // Quit clears the current game back to Games.None as well as returning to the main
            // menu.
            Tap(450, 350);
            Assert.IsType<MainMenuScreen>(Top);
            Assert.False(AlsaNor.isPauseScreenActive);
            Assert.Equal(Games.None, AlsaNor.CurrentGame);
        }

        [Fact]
        public void ADialogsAnswerReachesItsCaller()
        {
            var game = GameRun.Start();

            AlsaNor.ShowDialog(DialogType.YesNo);
            Assert.True(AlsaNor.DialogShowing());
            // No answer is recorded until the dialog is answered.
            Assert.Equal(Responses.None, AlsaNor.GameResponseByPlayer);
            Tap(490, 300);
            Assert.False(AlsaNor.DialogShowing());
            Assert.Equal(Responses.Yes, AlsaNor.GameResponseByPlayer);

            // Its other buttons, a message box's whole screen and the caller's own close answer no.
            AlsaNor.ShowDialog(DialogType.YesNo);
            Tap(300, 300);
            Assert.Equal(Responses.No, AlsaNor.GameResponseByPlayer);
            AlsaNor.ShowDialog(DialogType.Message);
            Tap(100, 100);
            Assert.Equal(Responses.No, AlsaNor.GameResponseByPlayer);
            AlsaNor.ShowDialog(DialogType.YesNo);
            // CloseDialog(false) closes from code and records the same no answer a tap would.
            AlsaNor.CloseDialog(false);
            Assert.False(AlsaNor.DialogShowing());
            Assert.Equal(Responses.No, AlsaNor.GameResponseByPlayer);
            // The frames let the closed dialogs' screens leave, after which the main menu is on
            // top again.
            GameRun.Frames(game, 40);
            Assert.IsType<MainMenuScreen>(Top);
        }

        /// <summary>A texture of one colour, to tell a screen's images apart from the grey placeholders.</summary>
        private static Texture2D Solid(Game game, int width, int height, Color color)
        {
            var texture = new Texture2D(game.GraphicsDevice, width, height);
            // SetData needs one colour for each of the width * height pixels, so the array is
            // filled to exactly that size.
            texture.SetData(Array.ConvertAll(new Color[width * height], _ => color));
            return texture;
        }

        /// <summary>Draws the top screen into a picture of this size and hands back its pixels, row by row.</summary>
        private static Color[] Render(Game game, int width, int height)
        {
            var target = new RenderTarget2D(game.GraphicsDevice, width, height);
            game.GraphicsDevice.SetRenderTarget(target);
            AlsaNor.screenManager.SpriteBatch.Begin();
            Top.Draw(new GameTime());
            AlsaNor.screenManager.SpriteBatch.End();
            // The back buffer is restored before reading; the pixels come back row-major, so pixel
            // (x, y) is at index y * width + x.
            game.GraphicsDevice.SetRenderTarget(null);
            var pixels = new Color[width * height];
            target.GetData(pixels);
            return pixels;
        }

        [Fact]
        public void TappingAConfirmDialogsYesImageAnswersYes()
        {
            var game = GameRun.Start();
            // Only this texture is red, so any red pixel in the render shows where the Confirm
            // dialog drew it.
            AlsaNor.gameManager.screenTextures[v.bpr(2373)] = Solid(game, 84, 84, Color.Red);
            AlsaNor.ShowDialog(DialogType.Confirm);

            // The first red pixel in row-major order is the square's top-left corner; for example,
            // at = 200 * 800 + 300 taps (340, 240), inside the 84-pixel square.
            int at = Array.IndexOf(Render(game, 800, 480), Color.Red);
            Assert.True(at >= 0);
            Tap(at % 800 + 40, at / 800 + 40);
            Assert.Equal(Responses.Yes, AlsaNor.GameResponseByPlayer);
        }

        [Fact]
        public void OnATallScreenAboutShowsItsDownArrowWhileMorePictureLiesBelow()
        {
            var game = GameRun.Start();
            // An 800x960 screen: its 672-row window shows 336 rows of the 1000-row picture.
            AlsaNor.ScreenBounds = new Rectangle(0, 0, 800, 960);
            // The bottom panel covers rows 800 to 959, below the 800-row content area.
            AlsaNor.bottomPanel = new Rectangle(0, 800, 800, 160);
            AlsaNor.screenScaleFactorY = 2f;
            // A plain white picture leaves the red arrow texture as the only red on screen.
            AlsaNor.gameManager.screenTextures["AboutScreen"] = Solid(game, 100, 1000, Color.White);
            AlsaNor.gameManager.screenTextures["soundButton"] = Solid(game, 40, 40, Color.Red);
            AlsaNor.screenManager.AddScreen(new AboutScreenCS1(), null);

            // 75 steps of 8 down the picture: rows 600 to 936 show, 64 more lie below.
            for (int step = 0; step < 75; step++)
            {
                Tap(400, 820);
            }
            // The frames let the screen update after the scrolling before it is drawn.
            GameRun.Frames(game, 10);
            // Pixel (400, 826) lies in the bottom panel, where the down arrow must be drawn while
            // 64 rows of the picture remain below.
            Assert.Equal(Color.Red, Render(game, 800, 960)[826 * 800 + 400]);
        }

        [Fact]
        public void BackOnTheMainMenuEndsTheProgram()
        {
            // A fresh activity is set before Start, which only creates one when none exists, so
            // IsFinished cannot carry over from an earlier test.
            Game.Activity = new AndroidGameActivity();
            var game = GameRun.Start();

            Press(Buttons.Back);
            Assert.True(Game.Activity.IsFinished);
        }
    }
}
