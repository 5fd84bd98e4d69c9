using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace AlsaNor
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains a stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen. It draws on the game's shared SpriteBatch, which
    /// the game class begins and ends around all component drawing.
    /// </summary>
    class ScreenManager : DrawableGameComponent
    {
        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        // The single input state: ReadGesture drains the gesture queue, so it is read
        // once a frame here and handed to the top screen.
        internal InputState input = new InputState();

        SpriteBatch spriteBatch;

        bool isInitialized;

        // Shared menu art, loaded from Content under each member's own name.
        Texture2D whitebackground;
        Texture2D check;

        /// <summary>
        /// The game's shared SpriteBatch (the SpriteBatch game service).
        /// </summary>
        internal SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        internal Texture2D SmallButtonTexture { get; private set; }
        internal Texture2D MenuButtonTexture { get; private set; }
        internal Texture2D OptionsButtonTexture { get; private set; }
        internal Texture2D InstructionsButtonTexture { get; private set; }
        internal Texture2D AboutButtonTexture { get; private set; }
        internal Texture2D CreditsButtonTexture { get; private set; }
        internal Texture2D IdleSprite { get; private set; }
        internal Texture2D SpriteSheet { get; private set; }
        internal Texture2D LoadingTop { get; private set; }
        internal Texture2D LoginTop { get; private set; }
        internal Texture2D SettingsTop { get; private set; }
        internal Texture2D InAppSettingsTop { get; private set; }
        internal Texture2D ContactsTop { get; private set; }
        internal Texture2D RateTop { get; private set; }
        internal Texture2D ShopTop { get; private set; }
        internal Texture2D GooglePlay { get; private set; }
        internal Texture2D Quit { get; private set; }
        internal Texture2D Safari { get; private set; }
        internal Texture2D Holdem { get; private set; }

        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        internal ScreenManager(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }

        /// <summary>
        /// Load the shared menu art, then the content of every screen already added.
        /// </summary>
        protected override void LoadContent()
        {
            ContentManager content = Game.Content;

            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));

            SmallButtonTexture = content.Load<Texture2D>("SmallButtonTexture");
            MenuButtonTexture = content.Load<Texture2D>("MenuButtonTexture");
            OptionsButtonTexture = content.Load<Texture2D>("OptionsButtonTexture");
            InstructionsButtonTexture = content.Load<Texture2D>("InstructionsButtonTexture");
            AboutButtonTexture = content.Load<Texture2D>("AboutButtonTexture");
            CreditsButtonTexture = content.Load<Texture2D>("CreditsButtonTexture");
            IdleSprite = content.Load<Texture2D>("IdleSprite");
            SpriteSheet = content.Load<Texture2D>("SpriteSheet");
            LoadingTop = content.Load<Texture2D>("LoadingTop");
            LoginTop = content.Load<Texture2D>("LoginTop");
            SettingsTop = content.Load<Texture2D>("SettingsTop");
            InAppSettingsTop = content.Load<Texture2D>("InAppSettingsTop");
            ContactsTop = content.Load<Texture2D>("ContactsTop");
            RateTop = content.Load<Texture2D>("RateTop");
            ShopTop = content.Load<Texture2D>("ShopTop");
            GooglePlay = content.Load<Texture2D>("GooglePlay");
            Quit = content.Load<Texture2D>("Quit");
            Safari = content.Load<Texture2D>("Safari");
            Holdem = content.Load<Texture2D>("Holdem");
            whitebackground = content.Load<Texture2D>("whitebackground");
            check = content.Load<Texture2D>("check");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.whitebackground = whitebackground;
                screen.check = check;
                screen.LoadContent();
            }
        }

        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard, gamepad and touch gestures.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // The window's focus is not checked: on the desktop the window may never get
            // it (no window manager), and input only arrives while it has it anyway.
            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }

        /// <summary>
        /// Tells each screen to draw itself, bottom first, on the shared SpriteBatch
        /// (already begun by the game class).
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        internal void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.whitebackground = whitebackground;
                screen.check = check;
                screen.LoadContent();
            }

            screens.Add(screen);

            // update the TouchPanel to respond to gestures this screen is interested in
            TouchPanel.EnabledGestures = screen.EnabledGestures;
        }

        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        internal void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            screensToUpdate.Remove(screen);

            // if there is a screen still in the manager, update TouchPanel
            // to respond to gestures that screen is interested in.
            if (screens.Count > 0)
            {
                TouchPanel.EnabledGestures = screens[screens.Count - 1].EnabledGestures;
            }
        }

        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        internal GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }
    }
}
