using System;
using System.Diagnostics.Tracing;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace AlsaNor
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Stays null if the lookup fails; Draw then skips the image.
        /// </summary>
        Texture2D backgroundTexture;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        internal BackgroundScreen()
        {
            // Both transitions last half a second, so the fade uses TransitionAlpha over that
            // span.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Loads graphics content for this screen. The background texture is taken
        /// from the shared, already loaded texture collection; a failure is traced.
        /// </summary>
        internal override void LoadContent()
        {
            try{
              // Looked up by key from the shared collection rather than loaded here; a missing key
              // throws and is traced instead of ending loading.
              backgroundTexture = AlsaNor.gameManager.screenTextures["backgroundTexture"];
            }
            catch(Exception ex)
            {
              Trace.WriteLine(EventLevel.Error,"A dream's error: " + ex);
            }
            // Base loading still runs even when the texture lookup failed.
            base.LoadContent();
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        internal override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false keeps the background from transitioning off while other screens cover
            // it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        internal override void Draw(GameTime gameTime)
        {
            // Null when loading failed; drawing is skipped rather than throwing every frame.
            if(backgroundTexture != null) 
            {
              // Stretched to the full viewport, and multiplied by TransitionAlpha so it fades in
              // and out with the screen.
              ScreenManager.SpriteBatch.Draw(backgroundTexture, 
                                           ScreenManager.GraphicsDevice.Viewport.Bounds,
                                           Color.White * TransitionAlpha);
            }
            base.Draw(gameTime);
        }


        #endregion
    }
}
