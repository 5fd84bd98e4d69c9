/*
 * Runs a poker table as a game screen. The constructor keeps the first InputHelper among the game
 * components and stores itself in the static Instance. LoadContent creates a new TexasHold manager
 * and wires seats, user input and buttons in AddComponents, which also starts a new game with
 * sound muted. It then clears the history and starts the mode chosen by AlsaNor.CurrentGame. Each
 * frame the manager is updated only while no other screen covers this one, and input can open the
 * pause screens or set AlsaNor.isMenu.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
#endregion

namespace AlsaNor
{
    // This screen implements the actual game logic.
	class GameplayScreenTH : GameScreen
	{
		#region Fields
		
		/// <summary>
		/// Stays null when no InputHelper is registered as a game component.
		/// </summary>
		InputHelper input;
	    /// <summary>
	    /// Counts frames that had touches while the human seat could act.
	    /// </summary>
	    int touchFrames = 0;
	    /// <summary>
	    /// Each construction overwrites this, so it refers to the most recently created screen.
	    /// </summary>
	    internal static GameplayScreenTH Instance;
		#endregion

		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		internal GameplayScreenTH()
		{
			// The screen appears at once but takes half a second to transition off.
			TransitionOnTime = TimeSpan.FromSeconds(0.0);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);

		    // The break keeps the first InputHelper found in component order.
		    for (int i = 0; i < AlsaNor.gameManager.Game.Components.Count; i++)
		    {
		        if (AlsaNor.gameManager.Game.Components[i] is InputHelper)
		        {
		            input = (InputHelper)AlsaNor.gameManager.Game.Components[i];
                    break;
		        }
		    }

			EnabledGestures = GestureType.Tap;
            
            Instance = this;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion

        internal override void LoadContent()
        {
            bool rewarded = AlsaNor.IsRewarded();
            if (rewarded == true)
            {
                AlsaNor.SetRewarded(true);
            }
            // The manager must exist before AddComponents, which calls Poker.SetUserInput on it.
            AlsaNor.gameManager.Poker = new TexasHold(AlsaNor.gameManager, AlsaNor.screenManager);
            AddComponents();
            base.LoadContent();
            // History is cleared after NewGame in AddComponents and before the chosen mode starts.
            AlsaNor.History.Clear();
            // There is no default case, so a game value not listed here starts no mode.
            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                    AlsaNor.StartTexasHoldem();
                    break;
                case Games.Omaha:
                    AlsaNor.StartOmaha();
                    break;
                case Games.Tournament:
                    AlsaNor.StartTournament();
                    break;
                case Games.SitAndGo:
                    AlsaNor.StartSitAndGo();
                    break;
                case Games.HeadsUp:
                    AlsaNor.StartHeadsUp();
                    break;
                case Games.Challenge:
                    AlsaNor.StartChallenge();
                    break;
                case Games.Practice:
                    AlsaNor.StartPractice();
                    break;
                case Games.Tutorial:
                    AlsaNor.StartTutorial();
                    break;
            }
        }

        internal override void UnloadContent()
        {
            base.UnloadContent();
        }

		#region Update and Draw
		
		/// <summary>
		/// Updates the poker table unless another screen covers this one.
		/// </summary>
		internal override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
		    PokerManager poker = AlsaNor.gameManager.Poker;
			// Skipping the update while covered, for example under the pause screen, freezes the
			// hand in place.
			if (poker != null && !coveredByOtherScreen)
			{
			   AlsaNor.gameManager.Poker.Update(gameTime);
			}
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}

		internal override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
		}
	   
		/// <summary>
		/// Lets the game respond to player input.
		/// </summary>
		internal override void HandleInput(InputState input)
		{
			// The touch check below still runs in the same frame after a pause request.
			if (input.IsPauseGame(null))
			{
				PauseGame();
			}
			// All four conditions must hold, and humanSeat indexes playerActive.
			if (input.TouchState.Count > 0 && AlsaNor.isGameRunning && AlsaNor.isInputEnabled && AlsaNor.playerActive[AlsaNor.humanSeat])
			{
				touchFrames++;
				// The first qualifying frame brings the count to 1 and does nothing else; the
				// second brings it to 2 and sets isMenu. The counter is not reset here.
				if (touchFrames > 1)
				{
			        AlsaNor.isMenu = true;
				}
			}
			base.HandleInput(input);
		}

        internal void PauseGame()
        {
            // The background screen is added first so that the pause screen sits above it.
            ScreenManager.AddScreen(new BackgroundScreen(), null);
            ScreenManager.AddScreen(new PauseScreen(), null);
        }

        internal void Refresh()
        {
        }

        private void AddComponents()
        {
            // The betting buttons are the GameUserComponent's panels (built in its Prepare), and
            // the cards are dealt by the poker manager's own steps.
            // The manager holds two players a seat (seatCount * 2), and every one of them needs its
            // components: the next hand's manager copies them all.
            for (int i = 0; i < AlsaNor.gameManager.numberOfPlayers() * 2; i++)
            {
                AlsaNor.gameManager.AttachSeatComponents(i);
            }
            AlsaNor.gameManager.Poker.SetUserInput(AlsaNor.gameUserComponent);
            AlsaNor.DealButton.Visible = true;
            AlsaNor.DealButton.Enabled = true;
            AlsaNor.CheckButton.Visible = true;
            AlsaNor.CheckButton.Enabled = true;
            AlsaNor.FoldButton.Visible = true;
            AlsaNor.FoldButton.Enabled = true;
            AlsaNor.CallButton.Visible = true;
            AlsaNor.CallButton.Enabled = true;
            AlsaNor.RaiseButton.Visible = true;
            AlsaNor.RaiseButton.Enabled = true;
            AlsaNor.gameUserComponent.Enabled = true;
            AlsaNor.gameUserComponent.Visible = true;
            // NewGame runs muted, and the player's previous sound setting is restored afterwards.
            bool soundOn = AlsaNor.soundOn;
            AlsaNor.soundOn = false;
            AlsaNor.NewGame();
            AlsaNor.soundOn = soundOn;
        }

		#endregion
	}
}
