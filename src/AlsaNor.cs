using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlsaNor
{
    /// <summary>
    /// The game class that Activity1 builds and runs: the 800x480 landscape screen, the shared
    /// SpriteBatch service, the game loop and the statics that the rest of the program reads as
    /// AlsaNor.x, one name each.
    /// </summary>
    internal partial class AlsaNor : Game
    {
        internal static EventLevel Level = EventLevel.Informational;

        internal static AndroidProgrammaticAd AdProvider;

        // Managers and the shared drawers.
        internal static GameManager gameManager;
        internal static ScreenManager screenManager;
        internal static GameChipComponent gameChipComponent;
        internal static GameDealComponent gameDealComponent;
        internal static GameBetComponent gameBetComponent;
        internal static GamePlayerComponent gamePlayerComponent;
        internal static GameUserComponent gameUserComponent;
        internal static Button DealButton, CheckButton, FoldButton, CallButton, RaiseButton;

        // The game being played.
        internal static Games CurrentGame;
        internal static Games previousgame;
        internal static GameModes CurrentGameMode = GameModes.GAME_AI;

        // Seats.
        internal static int humanSeat = 3;
        internal static int currentPlayerIndex;
        internal static int initialPlayerIndex;
        internal static int PlayerCount = 6;
        internal static int hintSeat = 3;
        internal static int dx, dy;
        internal static bool[] ActivePlayers = new bool[14];
        internal static bool[] playerActive = new bool[14];
        internal static int[] playerMoney = new int[14];
        internal static int[] startingMoney = new int[14];
        internal static int[] SeatMinimums = new int[14];
        internal static int[,] layoutPositions = new int[14, 10];

        // Cards and textures.
        internal static int unseenCards;
        internal static int cardWidth, cardHeight, dg, dh;

        // Dialogs, advice and hints.
        internal static List<string> DialogText = new List<string>();
        internal static DialogType dialogType;
        internal static Responses GameResponseByPlayer;
        internal static bool popupShowing;
        internal static string adviceText = "";
        internal static List<string> GeneralTips = new List<string>();
        internal static List<string> History = new List<string>();

        // Geometry, for the 800x480 base screen.
        internal static float screenScaleFactorX = 1f, screenScaleFactorY = 1f;
        internal static Rectangle ScreenBounds;
        internal static bool FullScreen;
        internal static Rectangle DoneButtonBounds, bottomPanel, resumeRect, quitRect, TwoReserved;
        internal static bool isLargeScreen;

        // Game state flags.
        internal static bool isGameRunning;
        internal static bool isPauseScreenActive;

        // Settings.
        internal static int musicVolume, soundVolume, secondaryVolume, rgbred = 15;
        internal static bool vibration;

        // Flags and counters, under the single names the code reads.
        internal static bool fifthCardFaceDown, showCardsOnFold, highlightUserCards, er, es, ep, eu, soundsMuted;
        internal static int GPWaitInteract, textDuration, stepDelay, focusX, focusY;
        internal static int offsetPlayer, offsetPlayer2, highestCombination, numberOfCombinations, screenstate;
        internal static bool fastMode, showQuotes, showPlayerTexts, playFortune, isInputEnabled, isMenu, mouseinput;
        internal static bool awaitingaction, actionchosen, passed, handInProgress, skipWaiting, resultsShown;
        internal static bool PlayersLocked, colorenabled, tabletlayout, keepalive, ffa, grandFinalSet, AlternateSuits;
        internal static bool quietmode, soundOn, silent, busy;
        internal static float actionwidth, actionheight;

        // The deck and the button tints.
        // TexasHold: the cards handed out one per seat (deck).
        internal static Card[] cards = new Card[52];

        // GameUserComponent: the tint of its action/dialog panels and of its menu buttons (Button.Skin).
        internal static Color actionskin = Color.White, menuskin = Color.White;

        // No rewarded video has been watched; only a test sets this.
        private static bool rewarded;

        private readonly GraphicsDeviceManager graphics;

        private SpriteBatch spriteBatch;

        internal AlsaNor()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;
            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
            Content.RootDirectory = "Content";
            Android.App.Activity.Finishing = Exit;
        }

        /// <summary>
        /// Sets up in the order each part needs: the SpriteBatch service, the screen geometry, the
        /// input helper (the buttons look it up), sound, the screen manager, the game manager and
        /// the shared drawers.
        /// </summary>
        protected override void Initialize()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Services.AddService(typeof(SpriteBatch), spriteBatch);
            SetGeometry(GraphicsDevice.Viewport.Bounds);
            Components.Add(new InputHelper(this));
            AudioManager.Initialize(this);
            screenManager = new ScreenManager(this);
            // The screens (menus, pause, dialogs) draw over the table and its drawers.
            screenManager.DrawOrder = 1000;
            Components.Add(screenManager);
            gameManager = new GameManager(PlayerCount, this);
            gameChipComponent = new GameChipComponent(this);
            gameDealComponent = new GameDealComponent(this);
            gameBetComponent = new GameBetComponent(this);
            gamePlayerComponent = new GamePlayerComponent(this);
            Components.Add(gameChipComponent);
            Components.Add(gameDealComponent);
            Components.Add(gameBetComponent);
            Components.Add(gamePlayerComponent);
            // The table, the seat holders, the art, fonts and sounds; the user's buttons need the
            // fonts, and all of these components are then set up by base.Initialize.
            gameManager.SetupTable();
            gameManager.PlaceSeatComponents();
            // The card-select buttons lie over the user's cards, one card in size.
            actionwidth = cardWidth;
            actionheight = cardHeight;
            AudioManager.PlayMusic();
            gameUserComponent = new GameUserComponent(this);
            Components.Add(gameUserComponent);
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
            base.Initialize();
        }

        /// <summary>
        /// Scales from the 800x480 base screen and places the seats around the table: columns 0-1
        /// deal, 2-3 chips, 4-5 bet, 6-7 player panel, 8-9 folded cards.
        /// </summary>
        private static void SetGeometry(Rectangle bounds)
        {
            screenScaleFactorX = bounds.Width / 800f;
            screenScaleFactorY = bounds.Height / 480f;
            ScreenBounds = bounds;
            DoneButtonBounds = Scaled(700, 400, 84, 64);
            bottomPanel = Scaled(0, 400, 800, 80);
            TwoReserved = Scaled(580, 400, 110, 64);
            resumeRect = Scaled(250, 320, 140, 60);
            quitRect = Scaled(410, 320, 140, 60);
            int[,] seats = { { 400, 60 }, { 640, 90 }, { 690, 250 }, { 400, 330 }, { 110, 250 }, { 160, 90 }, { 400, 170 } };
            for (int seat = 0; seat < 14; seat++)
            {
                int place = seat == 12 ? 6 : seat % 6;
                int x = (int)(seats[place, 0] * screenScaleFactorX);
                int y = (int)(seats[place, 1] * screenScaleFactorY);
                int towardCenterY = (int)((240 - seats[place, 1]) * 0.35f * screenScaleFactorY);
                int[] columns = { x - 40, y - 30, x, y + towardCenterY, x + 40, y + towardCenterY, x - 60, y + 40, x - 40, y - 30 };
                for (int column = 0; column < 10; column++)
                {
                    layoutPositions[seat, column] = columns[column];
                }
            }
        }

        private static Rectangle Scaled(int x, int y, int width, int height)
        {
            return new Rectangle((int)(x * screenScaleFactorX), (int)(y * screenScaleFactorY), (int)(width * screenScaleFactorX), (int)(height * screenScaleFactorY));
        }

        /// <summary>
        /// The drawers and screens draw on the shared SpriteBatch without a Begin of their own, so
        /// the whole frame is one batch.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            base.Draw(gameTime);
            spriteBatch.End();
        }

        /// <summary>
        /// Opens the message box of this kind over the current screen; the game waits on
        /// GameResponseByPlayer until it is answered.
        /// </summary>
        internal static void ShowDialog(DialogType type)
        {
            dialogType = type;
            GameResponseByPlayer = Responses.None;
            popupShowing = true;
            screenManager.AddScreen(new MessageBoxScreenYes(type), null);
        }

        /// <summary>
        /// Closes the open message box with the answer given.
        /// </summary>
        internal static void CloseDialog(bool confirmed)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                if (screen is MessageBoxScreenYes)
                {
                    screen.ExitScreen();
                }
            }
            popupShowing = false;
            GameResponseByPlayer = confirmed ? Responses.Yes : Responses.No;
        }

        internal static bool DialogShowing()
        {
            return popupShowing;
        }

        internal static void ShowAds(bool visible)
        {
            AdProvider?.SetVisibleAd(visible);
        }

        /// <summary>
        /// The activity label marks the free edition, so the full version's entries stay behind
        /// their dialog.
        /// </summary>
        internal static bool IsFree()
        {
            return true;
        }

        internal static bool IsRewarded()
        {
            return rewarded;
        }

        internal static void SetRewarded(bool value)
        {
            rewarded = value;
        }

        /// <summary>
        /// Tilt steering needs the device's accelerometer; there is none here and no setting
        /// turns it on.
        /// </summary>
        internal static bool IsTiltEnabled()
        {
            return false;
        }

        internal static void SetTilt(bool enabled)
        {
        }

        /// <summary>
        /// The vibration setting is the vibration flag the options screen switches; there is no
        /// vibrator here to hand it to.
        /// </summary>
        internal static void SetVibrationManager(bool enabled)
        {
            vibration = enabled;
        }

        /// <summary>
        /// Cards keep their colour codes unless the Cowboy mode's alternate suits remap them.
        /// </summary>
        internal static bool KeepOriginalColors()
        {
            return false;
        }

        /// <summary>
        /// The program deals shuffled decks; the test-mode deal is not switched on.
        /// </summary>
        internal static bool isTestMode()
        {
            return false;
        }

        /// <summary>
        /// Every seat back to the starting stack (startingMoney keeps it for the game-over restart and the
        /// profit), and no hints left from the last game.
        /// </summary>
        internal static void NewGame()
        {
            gameManager.NewGame();
            for (int seat = 0; seat < gameManager.numberOfPlayers(); seat++)
            {
                startingMoney[seat] = playerMoney[seat];
            }
            GeneralTips.Clear();
            adviceText = "";
        }

        /// <summary>
        /// The full table: seats 1, 2, 4 and 5 against the user at seat 3, blinds, limit betting.
        /// Challenge, Tournament, Practice and Sit and Go play this table too: the code gives them
        /// nothing of their own.
        /// </summary>
        internal static void StartTexasHoldem()
        {
            StartTable(Games.TexasHoldem, 1, 2, 3, 4, 5);
            gameManager.StartNewHand();
        }

        /// <summary>
        /// The menu's Omaha entry: the full table, dealt by GameManager's Omaha starter.
        /// </summary>
        internal static void StartOmaha()
        {
            StartTable(Games.Omaha, 1, 2, 3, 4, 5);
            gameManager.StartOmahaHand();
        }

        internal static void StartChallenge()
        {
            StartTexasHoldem();
        }

        /// <summary>
        /// Two players: the user at seat 3 and seat 1.
        /// </summary>
        internal static void StartHeadsUp()
        {
            StartTable(Games.TexasHoldem, 1, 3);
            gameManager.StartNewHand();
        }

        internal static void StartTournament()
        {
            StartTexasHoldem();
        }

        internal static void StartPractice()
        {
            StartTexasHoldem();
        }

        internal static void StartSitAndGo()
        {
            StartTexasHoldem();
        }

        internal static void StartTutorial()
        {
        }

        /// <summary>
        /// Sets up the table a mode plays at: the game the engine deals (its rules switch on
        /// CurrentGame), the seats in play (seat 0 is not dealt in; PlayerCount counts it, as the
        /// players screen does), the stakes the next manager reads from GameManager (ante, small
        /// bet = small blind, big bet, raises per round, starting stack), fresh stacks, the pot
        /// display and the layout; the drawers draw from here on.
        /// </summary>
        private static void StartTable(Games game, params int[] seats)
        {
            CurrentGame = game;
            PlayerCount = 1;
            Array.Clear(ActivePlayers);
            foreach (int seat in seats)
            {
                ActivePlayers[seat] = true;
                PlayerCount++;
            }
            gameManager.SetAnte(5);
            gameManager.SetSmallBet(10);
            gameManager.SetBigBet(20);
            gameManager.SetTableLimit(3);
            gameManager.SetStartingStack(1000);
            NewGame();
            gameManager.Poker.SetPotComponents(gameChipComponent, gameManager.chipComponents[12]);
            gameManager.PlaceSeatComponents();
            isGameRunning = true;
        }

        /// <summary>
        /// Shows or hides the four betting buttons; the Deal button (play again) is not one of them.
        /// </summary>
        internal static void SetBettingControls(bool visible)
        {
            CheckButton.Visible = FoldButton.Visible = CallButton.Visible = RaiseButton.Visible = visible;
            CheckButton.Enabled = FoldButton.Enabled = CallButton.Enabled = RaiseButton.Enabled = visible;
        }

        internal static void ExitToMenu()
        {
            gameManager.ReturnToMainMenu(null, EventArgs.Empty);
        }
    }
}
