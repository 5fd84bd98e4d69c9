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
		
		InputHelper input;
	    int speed = 0;
	    internal static GameplayScreenTH Instance;
		#endregion

		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		internal GameplayScreenTH()
		{
			TransitionOnTime = TimeSpan.FromSeconds(0.0);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);

		    // Takes the first InputHelper among the game components. The field stays null if there
		    // is none.
		    for (int i = 0; i < AlsaNor.Manager.Game.Components.Count; i++)
		    {
		        if (AlsaNor.Manager.Game.Components[i] is InputHelper)
		        {
		            input = (InputHelper)AlsaNor.Manager.Game.Components[i];
                    break;
		        }
		    }

			EnabledGestures = GestureType.Tap;
            
            // Holds the most recently constructed gameplay screen.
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
            // The poker manager has to exist before AddComponents, because that method adds
            // players and controls to it.
            AlsaNor.Manager.Poker = new TexasHold(AlsaNor.Manager, AlsaNor.SharedContent);
            AddComponents();
            base.LoadContent();
            // History is cleared before the chosen mode starts, so the new game begins with none.
            AlsaNor.History.Clear();
            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                    AlsaNor.StartTexasHoldem();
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
		    PokerManager gManager_ = AlsaNor.Manager.Poker;
			// Play is frozen while another screen, such as the pause screen, covers this one. The
			// base update still runs so screen transitions continue.
			if (gManager_ != null && !coveredByOtherScreen)
			{
			   AlsaNor.Manager.Poker.Update(gameTime);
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
			if (input.IsPauseGame(null))
			{
				PauseGame();
			}
			if (input.TouchState.Count > 0 && AlsaNor.isGameActive && AlsaNor.isInputEnabled && !AlsaNor.isFolded[AlsaNor.humanPlayer])
			{
				// Counts processed frames that have a touch while this player can still act. The
				// menu flag is set from the second such frame onward.
				speed++;
				if (speed > 1)
				{
			        AlsaNor.isMenu = true;
				}
			}
			base.HandleInput(input);
		}

        internal void PauseGame()
        {
            // The background screen is added before the pause screen so that it sits beneath it.
            ScreenManager.AddScreen(new BackgroundScreen(), null);
            ScreenManager.AddScreen(new PauseScreen(), null);
        }

        internal void Refresh()
        {
        }

        private void AddComponents()
        {
            // Button ids 0 to 5 take images 0 to 5. The second loop gives ids 7 to 11 images 1 to
            // 5 again, so id 6 gets no button here.
            for (int i = 0; i < 6; i++)
            {
                AlsaNor.Manager.AddButton(i, AlsaNor.ImageNames[i]);
            }
            for (int i = 7; i < 12; i++)
            {
                AlsaNor.Manager.AddButton(i, AlsaNor.ImageNames[i - 6]);
            }
            for (int i = 0; i < AlsaNor.Manager.HandCount(); i++)
            {
                AlsaNor.Manager.Poker.InitializePlayer(i, AlsaNor.Manager.Players[i]);
            }
            AlsaNor.Manager.Poker.AddControl(AlsaNor.DealButton, AlsaNor.Manager.Textures[13]);
            AlsaNor.Manager.Poker.AddControl(AlsaNor.RaiseButton);
            // Two cards are added for every hand.
            for (int i = 0; i < AlsaNor.Manager.HandCount()*2; i++)
            {
                AlsaNor.Manager.AddCard(i);
            }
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
            AlsaNor.Manager.Hud.Enabled = true;
            AlsaNor.Manager.Hud.Visible = true;
            bool soundOn = AlsaNor.soundOn;
            AlsaNor.soundOn = false;
            AlsaNor.NewGame();
            AlsaNor.Manager.ShuffleDeck();
            AlsaNor.Manager.DealCards();
            // Sound is switched off so that starting a new game, shuffling and dealing stay
            // silent, and the player's setting is put back afterwards.
            AlsaNor.soundOn = soundOn;
        }

		#endregion
	}
}
