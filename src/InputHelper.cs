#region


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace AlsaNor
{
    /// <summary>
    /// Monitors gamepad input and converts it into an absolute screen position.
    /// </summary>
        internal class InputHelper : DrawableGameComponent
    {
        #region Fields
        /// <summary>
        /// Current virtual cursor position. This is in absolute screen coordinates,
        /// so (0, 0) is the top left corner of the screen.
        /// </summary>
        Vector2 cursorPosition = new Vector2(200, 400);
            internal bool backPressed = false,aPressed=false;
        /// <summary>
        /// Speed at which the virtual cursor moves, in pixels per millisecond.
        /// </summary>
        float cursorSpeed = 0.426666f;
            protected SpriteBatch spriteBatch;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new input helper component.
        /// </summary>
        internal InputHelper(Game game) : base(game) { }
        /// <summary>
        /// Called when the component is first added to the Game object.
        /// </summary>
        public override void Initialize()
        {
            // GetService returns null if no SpriteBatch was registered with Game.Services before
            // this runs, so spriteBatch can be null.
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
        }
        #endregion
        internal Vector2 VirtualMousePosition { get { return cursorPosition; } }
            #region Update
            /// <summary>
            /// Reads the latest state of the gamepad.
            /// </summary>
            public override void Update(GameTime gameTime)
        {
            #region x360
            // Read the current state of the gamepad and thumbstick.
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);

            // This is set every frame rather than latched, so it is true only while Back is held.
            backPressed = gamePadState.Buttons.Back==ButtonState.Pressed;
            // Stick Y is positive upward while screen Y grows downward, hence the -1. Milliseconds
            // is the 0 to 999 component of the elapsed TimeSpan, not its total.
            cursorPosition += gamePadState.ThumbSticks.Left * new Vector2(1, -1) * gameTime.ElapsedGameTime.Milliseconds * cursorSpeed;
            // This is held state, not a new press: it stays true on every frame A is down.
            aPressed = gamePadState.Buttons.A == ButtonState.Pressed;
            // Clamp the cursor to the edges of the screen.
            cursorPosition = Vector2.Clamp(cursorPosition, Vector2.Zero,
                       new Vector2(Game.GraphicsDevice.Viewport.Width,
                                   Game.GraphicsDevice.Viewport.Height));
#endregion
        }
            #endregion
        }
    }
