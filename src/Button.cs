#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
#endregion

namespace AlsaNor
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    class Button : DrawableGameComponent
    {
        #region Fields

        Texture2D unpressedDesign;
        Texture2D pressedDesign;

        SpriteFont font;

        Rectangle position;

        string text;

        string unpressedImage;
        string pressedImage;

        bool wasPressed = false;
        bool isPressed = false;
        internal event EventHandler MouseClick;

        InputState input;
        InputHelper inputHelper;
        SpriteBatch spriteBatch;

        MouseState prevMstate;
        MouseState mstate;
        #endregion

        #region Properties

        internal Texture2D UnpressedDesign
        {
            get { return unpressedDesign; }
            set { unpressedDesign = value; }
        }
        internal Texture2D PressedDesign
        {
            get { return pressedDesign; }
            set { pressedDesign = value; }
        }
        internal SpriteFont Font
        {
            get { return font; }
            set { font = value; }
        }
        internal Rectangle Position
        {
            get { return position; }
            set { position = value; }
        }

        internal string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Tint of the button's design; white draws it as it is.
        /// </summary>
        internal Color Skin { get; set; } = Color.White;
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="unpressedImage">Button image unpressed</param>
        /// <param name="pressedImage">Button image pressed</param>
        /// <param name="font">Label font</param>
        /// <param name="game">game</param>
        internal Button(string unpressedImage, string pressedImage, SpriteFont font, Game game)
            : base(game)
        {
            this.unpressedImage = unpressedImage;
            this.pressedImage = pressedImage;
            this.font = font;
            // The screen manager's single input state, so the taps are not read twice.
            this.input = AlsaNor.screenManager.input;
            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
            // Looks up InputHelper now, so it is found only if it was added to Game.Components
            // before this button.
            this.Initialize();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            // TouchPanel.EnabledGestures is shared by the whole game, so this limits every screen
            // to taps.
            TouchPanel.EnabledGestures = GestureType.Tap;
            inputHelper = null;

            //Find input helper in game components
            for (int i = 0; i < Game.Components.Count; ++i)
            {
                if (Game.Components[i] is InputHelper)
                {
                    inputHelper = (InputHelper)Game.Components[i];
                    break;
                }
            }
            base.Initialize();
        }

        /// <summary>
        /// Allows the game component to load needed content.
        /// Load your graphics content here.
        /// </summary>
        protected override void LoadContent()
        {
            if (unpressedImage != null)
                unpressedDesign = Game.Content.Load<Texture2D>("Graphics/" + unpressedImage);
            if (pressedImage != null)
                pressedDesign = Game.Content.Load<Texture2D>("Graphics/" + pressedImage);
            base.LoadContent();
        }



        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            //Update states
            if (UnpressedDesign != null)
            {
                // Input is read only once an unpressed design exists, so a button without one
                // never raises MouseClick.
                prevMstate = mstate;
                mstate = Mouse.GetState();

                ButtonAction();
            }
            base.Update(gameTime);

        }
        private void ButtonAction()
        {
            GestureSample gesture;
            bool haveGesture = false;
            Vector2 pos = Vector2.Zero;
            // Check if button was tapped
            if (input.Gestures.Count > 0 && input.Gestures[0].GestureType == GestureType.Tap)
            {
                haveGesture = true;
                gesture = input.Gestures[0];
                pos = gesture.Position;
            }
            // Fires on the frame the left button goes up. The position comes from the previous
            // state, where the press was held.
            if (mstate.LeftButton == ButtonState.Released && prevMstate.LeftButton == ButtonState.Pressed)
            {
                haveGesture = true;
                pos = new Vector2(prevMstate.X, prevMstate.Y);
                // Cleared so a mouse release is never swallowed by a gesture from the frame
                // before.
                wasPressed = false;
            }
            else if (inputHelper != null && inputHelper.aPressed)
            {
                haveGesture = true;
                pos = inputHelper.VirtualMousePosition;
            }
            else
            {
                if (isPressed)
                {
                    if (Contains(new Vector2(prevMstate.X, prevMstate.Y)) ||
                        Contains(inputHelper.VirtualMousePosition))
                        PressAction();
                    isPressed = false;
                }
                wasPressed = false;
            }
            if (!haveGesture)
            {
                wasPressed = false;
                return;
            }
            // Stops one held A press, or a repeated signal, from firing again on every frame until
            // the input is let go.
            if (wasPressed)
                return;
            if (Contains(pos))
            {
                isPressed = true;
                PressAction();
                isPressed = false;
            }
            wasPressed = true;
        }

        private bool Contains(Vector2 pos)
        {
            // A 2x2 box around the point, so points on the right or bottom edge still hit. For
            // example, X=10 and Width=20 give Right=30, and x=30 still intersects.
            Rectangle cursor = new Rectangle((int)pos.X - 1, (int)pos.Y - 1, 2, 2);
            return Position.Intersects(cursor);
        }
        internal void PressAction()
        {
            // Copied first so a handler removed between the null check and the call cannot cause a
            // null invocation.
            EventHandler localClick = this.MouseClick;
            if (localClick != null)
                localClick(this, EventArgs.Empty);
        }
        /// <summary>
        /// draw the button
        /// This is called when the game component should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            Vector2 tdim = new Vector2();
            // Draws into a batch the caller has already begun; Begin and End are never called
            // here.
            spriteBatch.Draw(isPressed ? PressedDesign : UnpressedDesign, Position, Skin);
            if (Font != null)
            {
                tdim = Font.MeasureString(text);
                // Centers the scaled text. A width of 200 with text 50 wide at scale 2 gives
                // (200-100)/2 = 50 from the left.
                tdim = new Vector2(Position.Width - tdim.X * AlsaNor.screenScaleFactorX, Position.Height - tdim.Y * AlsaNor.screenScaleFactorY);
                tdim /= 2;
                tdim.X += Position.X;
                tdim.Y += Position.Y;
                spriteBatch.DrawString(Font, text, tdim, Color.White, 0f, Vector2.Zero, AlsaNor.screenScaleFactorX, SpriteEffects.None, 0f);
            }
            base.Draw(gameTime);
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // Drops handler references so subscribers are not kept alive by a disposed button.
            this.MouseClick = null;
            base.Dispose(disposing);
        }

    }

}
