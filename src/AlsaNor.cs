using System.Diagnostics.Tracing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlsaNor
{
    /// <summary>
    /// The game class that Activity1 builds and runs: the 800x480 landscape screen, the shared
    /// SpriteBatch service and the statics that the rest of the program reads as AlsaNor.x.
    /// </summary>
    internal partial class AlsaNor : Game
    {
        internal static EventLevel Level = EventLevel.Informational;

        internal static AndroidProgrammaticAd AdProvider;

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

        protected override void Initialize()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Services.AddService(typeof(SpriteBatch), spriteBatch);
            base.Initialize();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
