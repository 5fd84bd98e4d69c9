using System;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace AlsaNor.Tests
{
    /// <summary>
    /// Test helper: reaches the running game and ends it after a number of frames.
    /// </summary>
    internal static class GameRun
    {
        internal static Game Current =>
            (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>Adds a component that counts updates and exits the game once done(count) is true.</summary>
        internal static void ExitWhen(Game game, Func<int, bool> done)
        {
            game.Components.Add(new FrameHook(game, done));
        }

        private sealed class FrameHook : GameComponent
        {
            private readonly Func<int, bool> done;
            private int frames;

            internal FrameHook(Game game, Func<int, bool> done) : base(game)
            {
                this.done = done;
                UpdateOrder = int.MaxValue;
            }

            public override void Update(GameTime gameTime)
            {
                if (done(++frames))
                {
                    Game.Exit();
                }
            }
        }
    }
}
