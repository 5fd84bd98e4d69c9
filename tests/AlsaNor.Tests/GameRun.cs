using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace AlsaNor.Tests
{
    /// <summary>
    /// Test helper: reaches the running game and ends it after a number of frames.
    /// </summary>
    internal static class GameRun
    {
        // Every game a test made stays referenced and undisposed: deleting the GL context of an
        // old game while another runs crashes Mesa's X11 driver.
        private static readonly List<Game> Alive = new List<Game>();

        internal static Game Current =>
            (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// Creates the game as Activity1 does and runs its first frame (Initialize, LoadContent),
        /// without entering the blocking loop: the test steps it with Frames.
        /// </summary>
        internal static AlsaNor Start()
        {
            // The asset lists are read through Game.Activity, which the activity sets in OnCreate.
            Game.Activity ??= new AndroidGameActivity();
            AlsaNor.CurrentGame = Games.None;
            AlsaNor.PlayerCount = 6;
            AlsaNor.isGameRunning = false;
            AlsaNor.isPauseScreenActive = false;
            AlsaNor.popupShowing = false;
            var game = new AlsaNor();
            Alive.Add(game);
            game.RunOneFrame();
            return game;
        }

        /// <summary>Runs count more frames of the game.</summary>
        internal static void Frames(Game game, int count)
        {
            for (int i = 0; i < count; i++)
            {
                game.RunOneFrame();
            }
        }

        /// <summary>Adds a component that counts updates and exits the game once done(count) is true.</summary>
        internal static void ExitWhen(Game game, Func<int, bool> done)
        {
            Alive.Add(game);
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
