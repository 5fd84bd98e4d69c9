using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace AlsaNor
{
    /// <summary>
    /// Describes the screen transition state.
    /// </summary>
    enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    /// <summary>
    /// A screen is a single layer that has update and draw logic, and which
    /// can be combined with other layers to build up a complex menu system.
    /// The main menu, the options menu, the pause screen, the message box and
    /// the main game itself are all implemented as screens.
    /// </summary>
    abstract class GameScreen : IDisposable
    {
        /// <summary>
        /// Normally when one screen is brought up over the top of another,
        /// the first screen will transition off to make room for the new
        /// one. This property indicates whether the screen is only a small
        /// popup, in which case screens underneath it do not need to bother
        /// transitioning off.
        /// </summary>
        internal bool IsPopup { get; private protected set; }

        /// <summary>
        /// How long the screen takes to transition on when it is activated.
        /// </summary>
        internal TimeSpan TransitionOnTime { get; private protected set; } = TimeSpan.Zero;

        /// <summary>
        /// How long the screen takes to transition off when it is deactivated.
        /// </summary>
        internal TimeSpan TransitionOffTime { get; private protected set; } = TimeSpan.Zero;

        /// <summary>
        /// The current position of the screen transition, ranging from
        /// zero (fully active, no transition) to one (transitioned
        /// fully off to nothing).
        /// </summary>
        internal float TransitionPosition { get; private protected set; } = 1;

        /// <summary>
        /// The current alpha of the screen transition, ranging from
        /// 1 (fully active, no transition) to 0 (transitioned
        /// fully off to nothing).
        /// </summary>
        internal float TransitionAlpha
        {
            get { return 1f - TransitionPosition; }
        }

        /// <summary>
        /// The current screen transition state.
        /// </summary>
        internal ScreenState ScreenState { get; private protected set; } = ScreenState.TransitionOn;

        /// <summary>
        /// There are two possible reasons why a screen might be transitioning
        /// off. It could be temporarily going away to make room for another
        /// screen that is on top of it, or it could be going away for good.
        /// This property indicates whether the screen is exiting for real:
        /// if set, the screen will automatically remove itself as soon as the
        /// transition finishes.
        /// </summary>
        internal bool IsExiting { get; set; }

        /// <summary>
        /// Checks whether this screen is active and can respond to user input.
        /// </summary>
        internal bool IsActive
        {
            get
            {
                return !otherScreenHasFocus &&
                       (ScreenState == ScreenState.TransitionOn ||
                        ScreenState == ScreenState.Active);
            }
        }

        bool otherScreenHasFocus;

        /// <summary>
        /// Gets the manager that this screen belongs to.
        /// </summary>
        internal ScreenManager ScreenManager { get; set; }

        /// <summary>
        /// Gets the index of the player who is currently controlling this screen,
        /// or null if it is accepting input from any player.
        /// </summary>
        internal PlayerIndex? ControllingPlayer { get; set; }

        /// <summary>
        /// Gets the gestures the screen is interested in. The screen manager copies
        /// them into the TouchPanel whenever this screen comes to the top.
        /// </summary>
        internal GestureType EnabledGestures
        {
            get { return enabledGestures; }
            private protected set
            {
                enabledGestures = value;

                // the screen manager handles this during screen changes, but
                // if this screen is active and the gesture types are changing,
                // we have to update the TouchPanel ourself.
                if (ScreenState == ScreenState.Active)
                {
                    TouchPanel.EnabledGestures = value;
                }
            }
        }

        GestureType enabledGestures = GestureType.None;

        /// <summary>
        /// Shared textures the menus draw: a white backdrop and a check mark. The screen
        /// manager hands them over when the screen is added.
        /// </summary>
        protected internal Texture2D whitebackground;
        protected internal Texture2D check;

        /// <summary>
        /// Draw position the menus move around while drawing their check marks.
        /// </summary>
        protected Vector2 location;

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        internal virtual void LoadContent() { }

        /// <summary>
        /// Unload content for the screen.
        /// </summary>
        internal virtual void UnloadContent() { }

        /// <summary>
        /// Allows the screen to run logic, such as updating the transition position.
        /// Unlike HandleInput, this method is called regardless of whether the screen
        /// is active, hidden, or in the middle of a transition.
        /// </summary>
        internal virtual void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                      bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                // If the screen is going away to die, it should transition off.
                ScreenState = ScreenState.TransitionOff;

                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    // When the transition finishes, remove the screen.
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                // If the screen is covered by another, it should transition off.
                if (UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    // Still busy transitioning.
                    ScreenState = ScreenState.TransitionOff;
                }
                else
                {
                    // Transition finished!
                    ScreenState = ScreenState.Hidden;
                }
            }
            else
            {
                // Otherwise the screen should transition on and become active.
                if (UpdateTransition(gameTime, TransitionOnTime, -1))
                {
                    // Still busy transitioning.
                    ScreenState = ScreenState.TransitionOn;
                }
                else
                {
                    // Transition finished!
                    ScreenState = ScreenState.Active;
                }
            }
        }

        /// <summary>
        /// Helper for updating the screen transition position.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            // How much should we move by?
            float transitionDelta;

            if (time == TimeSpan.Zero)
                transitionDelta = 1;
            else
                transitionDelta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds /
                                          time.TotalMilliseconds);

            // Update the transition position.
            TransitionPosition += transitionDelta * direction;

            // Did we reach the end of the transition?
            if (((direction < 0) && (TransitionPosition <= 0)) ||
                ((direction > 0) && (TransitionPosition >= 1)))
            {
                TransitionPosition = MathHelper.Clamp(TransitionPosition, 0, 1);
                return false;
            }

            // Otherwise we are still busy transitioning.
            return true;
        }

        /// <summary>
        /// Allows the screen to handle user input. Unlike Update, this method
        /// is only called when the screen is active, and not when some other
        /// screen has taken the focus.
        /// </summary>
        internal virtual void HandleInput(InputState input) { }

        /// <summary>
        /// This is called when the screen should draw itself, on the shared SpriteBatch
        /// that the game has already begun.
        /// </summary>
        internal virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Tells the screen to go away. Unlike ScreenManager.RemoveScreen, which
        /// instantly kills the screen, this method respects the transition timings
        /// and will give the screen a chance to gradually transition off.
        /// </summary>
        internal void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
            {
                // If the screen has a zero transition time, remove it immediately.
                ScreenManager.RemoveScreen(this);
            }
            else
            {
                // Otherwise flag that it should transition off and then exit.
                IsExiting = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
