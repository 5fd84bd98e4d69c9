#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
#endregion

namespace AlsaNor
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of the input devices, and implements query
    /// properties for high level input actions (such as "move up through the menu"
    /// or "pause the game").
    /// </summary>
    class InputState
        {
        #region Fields
        /// <summary>
        /// This matches the four PlayerIndex values. Update casts each slot index to PlayerIndex,
        /// so it must not go above four.
        /// </summary>
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        public readonly bool[] gamePadWasConnected;

        public TouchCollection TouchState;

        public readonly List<GestureSample> Gestures = new List<GestureSample>();

        /// <summary>
        /// The mouse as read on the last update, and whether the press under way has dragged.
        /// </summary>
        MouseState LastMouseState;
        bool mouseDragged;
        #endregion
        #region Initialization

        /// <summary>
        /// Constructs a new input state.
        /// </summary>
        internal InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            gamePadWasConnected = new bool[MaxInputs];
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        internal void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // Current must move to Last before the new read. If these were swapped, Last would
                // equal Current and every IsNew check would return false.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                // The same keyboard state goes into every slot, so one key press shows up for all
                // four players at once.
                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
                // This latches true once a pad is seen and is never cleared here, so it stays true
                // after the pad disconnects.
                if (CurrentGamePadStates[i].IsConnected)
                    gamePadWasConnected[i] = true;
            }
            TouchState = TouchPanel.GetState();
            // The list is cleared, then drained from TouchPanel, so Gestures holds only this
            // frame's gestures. Reading a gesture removes it from the panel's queue.
            Gestures.Clear();

            while (TouchPanel.IsGestureAvailable)
            {
                Gestures.Add(TouchPanel.ReadGesture());
            }
            // MonoGame's desktop platform never hands the mouse to the TouchPanel, so when the
            // mouse is to play the finger (EnableMouseGestures) its left button is read here: a
            // held press that moves up or down is a VerticalDrag by that delta, and a press let
            // go without dragging is a Tap, each only while the top screen has enabled it.
            if (TouchPanel.EnableMouseGestures)
            {
                MouseState mouse = Mouse.GetState();
                Vector2 position = new Vector2(mouse.X, mouse.Y);
                Vector2 delta = new Vector2(0, mouse.Y - LastMouseState.Y);
                if (mouse.LeftButton == ButtonState.Pressed && LastMouseState.LeftButton == ButtonState.Pressed && delta.Y != 0
                    && (TouchPanel.EnabledGestures & GestureType.VerticalDrag) != 0)
                {
                    mouseDragged = true;
                    Gestures.Add(new GestureSample(GestureType.VerticalDrag, System.TimeSpan.Zero, position, Vector2.Zero, delta, Vector2.Zero));
                }
                else if (mouse.LeftButton == ButtonState.Released && LastMouseState.LeftButton == ButtonState.Pressed)
                {
                    if (!mouseDragged && (TouchPanel.EnabledGestures & GestureType.Tap) != 0)
                        Gestures.Add(new GestureSample(GestureType.Tap, System.TimeSpan.Zero, position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
                    mouseDragged = false;
                }
                LastMouseState = mouse;
            }
        }
        internal bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                // This is true only on the single frame the key goes from up to down.
                return (CurrentKeyboardStates[(int)playerIndex].IsKeyDown(key) && LastKeyboardStates[(int)playerIndex].IsKeyUp(key));
            }
            else
            {
                // With no controlling player, players One to Four are tried in order and the first
                // hit wins. Because every slot shares one keyboard, a key press always reports
                // One. With no hit, playerIndex is left as Four.
                return IsNewKeyPress(key, PlayerIndex.One, out playerIndex) || IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) || IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) || IsNewKeyPress(key, PlayerIndex.Four, out playerIndex);
            }
        }
        internal bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                return (CurrentGamePadStates[(int)playerIndex].IsButtonDown(button) && LastGamePadStates[(int)playerIndex].IsButtonUp(button));
            }
            else
            {
                // The search order is the same as for keys, and with no press playerIndex ends as
                // Four.
                return IsNewButtonPress(button, PlayerIndex.One, out playerIndex) || IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) || IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) || IsNewButtonPress(button, PlayerIndex.Four, out playerIndex);
            }
        }
        /// <summary>
        /// Checks for a "menu select" input action.
        /// </summary>
        /// <param name="controllingPlayer">
        /// The player index filter for determining which
        /// player to take input from.
        /// </param>
        /// <param name="playerIndex">
        /// Outputs the player ID of the player that provided this input.
        /// </param>
        /// <returns>
        /// <c>true</c> if the "menu select" action was
        /// detected.
        /// </returns>
        internal bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Start is also a pause input, so one Start press can count as both select and pause.
            return IsNewKeyPress((Keys.Space), controllingPlayer, out playerIndex) || IsNewKeyPress((Keys.Enter), controllingPlayer, out playerIndex)
                   || IsNewButtonPress((Buttons.A), controllingPlayer, out playerIndex) || IsNewButtonPress((Buttons.Start), controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "menu cancel" input action.
        /// </summary>
        /// <param name="controllingPlayer">
        /// The player index filter for determining which
        /// player to take input from.
        /// </param>
        /// <param name="playerIndex">
        /// Outputs the player ID of the player that provided this input.
        /// </param>
        /// <returns>
        /// <c>true</c> if the "menu cancel" action was
        /// detected.
        /// </returns>
        internal bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape and Back are also pause inputs, so a caller checking both may see one press
            // as both cancel and pause.
            return IsNewKeyPress((Keys.Escape), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.B), controllingPlayer, out playerIndex) || IsNewButtonPress((Buttons.Back), controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Checks for a "menu up" input action.
        /// </summary>
        /// <param name="controllingPlayer">
        /// The player index filter for determining which
        /// player to take input from.
        /// </param>
        /// <returns>
        /// <c>true</c> if the "menu up" action was
        /// detected.
        /// </returns>
        internal bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // Up and Left both count as up. On a gamepad only the left directions count; DPadUp
            // does not.
            return IsNewKeyPress((Keys.Up), controllingPlayer, out playerIndex) ||
                   IsNewKeyPress((Keys.Left), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.DPadLeft), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.LeftThumbstickLeft), controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Checks for a "menu down" input action.
        /// </summary>
        /// <param name="controllingPlayer">
        /// The player index filter for determining which
        /// player to take input from.
        /// </param>
        /// <returns>
        /// <c>true</c> if the "menu down" action was
        /// detected.
        /// </returns>
        internal bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // This mirrors IsMenuUp: Down and Right, plus the right gamepad directions.
            return IsNewKeyPress((Keys.Down), controllingPlayer, out playerIndex) ||
                   IsNewKeyPress((Keys.Right), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.DPadRight), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.LeftThumbstickRight), controllingPlayer, out playerIndex);
        }
        /// <summary>
        /// Checks for a "pause the game" input action.
        /// </summary>
        /// <param name="controllingPlayer">
        /// The player index filter for determining which
        /// player to take input from.
        /// </param>
        /// <returns>
        /// <c>true</c> if the "pause the game" action was
        /// detected.
        /// </returns>
        internal bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress((Keys.Escape), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.Back), controllingPlayer, out playerIndex) ||
                   IsNewButtonPress((Buttons.Start), controllingPlayer, out playerIndex);
        }
        #endregion
    }
}
