using System;
using System.Diagnostics.Tracing;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;



namespace AlsaNor
{
    internal class TexasHold : PokerManager
    {

        private Player dealer;
        private GS[] steps;
        private Games game;
        private int potCarriedIn;
        private int firstPlayer;
        private int playerDecision;
        private bool fastDeal;
        private bool fastBetting;
        private bool fastGame;
        private int stepIndex = 0;
        private int winnerSeat = 0;
        private int tieSeat = 0;
        private int wonPot = 0;
        private int otherSeat = 5;
        private int counter = 0;
        private int turnPlayer = 0;
        private Card dealtCard = null;
        private int pendingBlinds = 0;
        private int raiseCount = 0;
        private Card[] deck = new Card[52];
        private bool repeatLastRound = false;
        private int waitCount = 0;

        //Constructors
        internal TexasHold(GameManager manager, ScreenManager screenManager) : base(manager)
        {
            string name = "Player #";
            // Only the first seatCount entries get an AI setting and a deck card. The second
            // half of players is created with no AI setting.
            for (int i = 0; i < seatCount; i++)
            {
                players[i] = new TexasHoldPlayer(name, this, i);
                players[i].SetPlayStyle(0);
                deck[i] = AlsaNor.cards[i];
            }
            for (int i = seatCount; i < seatCount * 2; i++)
            {
                players[i] = new TexasHoldPlayer(name, this, i);
            }

            //Create and init the dealer here
            dealer = new TexasHoldPlayer("DEALER", this, 12); dealer.SetPlayStyle(0);
        }
        /// <summary>
        /// This Constructor happens to be for de-serialization purposes only.
        /// </summary>
        internal TexasHold(ref PokerManager source) : base(source)
        {
            // This cast throws InvalidCastException unless the source manager is a TexasHold.
            TexasHold texasHold = (TexasHold)source;

            for (int i = 0; i < seatCount; i++)
            {
                players[i] = new TexasHoldPlayer(this, ref texasHold.players[i]);
                deck[i] = AlsaNor.cards[i];
            }
            for (int i = seatCount; i < seatCount * 2; i++)
            { players[i] = new TexasHoldPlayer(this, ref texasHold.players[i]); }
           
            GameplayScreenTH.Instance.Refresh();

            //Create and init the dealer here
            dealer = new TexasHoldPlayer("DEALER", this, 12); dealer.SetPlayStyle(0);
          
        }
        /// <summary>
        /// Method that goes through the dealer and all players in order to call their Refresh methods.
        /// </summary>
        internal void DealerRound()
        {
            if (dealer != null) dealer.Refresh();
            // Seats in the second half of players also get the Refresh call when they are
            // not null.
            for (int i = 0; i < seatCount * 2; i++)
            {
                if (players[i] != null) players[i].Refresh();
            }
            base.ResetPlayers();
        }
        /// <summary>
        /// Prepares a new hand: stores the game and the list of game steps, and sets the starting player and the dealer.
        /// </summary>
        internal override int Decide(Games game, GS[] steps, int firstSeat, int carriedPot)
        {
            this.steps = steps;
            currentBet = 0;
            raiseCount = 0;
            firstActSeat = turnPlayer = firstSeat;
            // A starting player outside the seated range falls back to AlsaNor.initialPlayerIndex.
            // turnPlayer keeps the value that was passed in.
            if (firstActSeat >= seatCount) firstActSeat = AlsaNor.initialPlayerIndex;
            AlsaNor.currentPlayerIndex = firstActSeat;
            this.game = game;
            potCarriedIn = carriedPot;
            firstPlayer = firstActSeat;
            AlsaNor.handInProgress = true;
            SetDealerPosition(firstActSeat);
            return 0;
        }
        internal override void Reset()
        {

        }
        internal override void LoadContent()
        {
            fastDeal = AlsaNor.gameManager.IsRuleEnabled(RULES.FAST_DEAL);
            fastBetting = AlsaNor.gameManager.IsRuleEnabled(RULES.FAST_BETTING);
            fastGame = AlsaNor.gameManager.IsRuleEnabled(RULES.FAST_GAME);
        }
        internal override void UnloadContent()
        {

        }
        internal override void Draw(GameTime gameTime)
        {

        }
        /// <summary>
        /// Waits a number of updates between steps, then runs the current game step.
        /// </summary>
        internal override void Update(GameTime gameTime)
        {
            if (AlsaNor.isPauseScreenActive) return;
            try
            {
                // Each call either runs one game step or only advances the wait counter, so a step
                // runs at most once every stepDelay + 1 calls while the game is not paused.
                if (waitCount >= AlsaNor.stepDelay)
                {
                    waitCount = 0;
                    // stepIndex indexes the step list passed to Decide. Each handler
                    // advances it by the count of steps it finished, so a handler that returns 0
                    // repeats on a later call.
                    switch (steps[stepIndex])
                    {
                        case GS.SELECT_TABLE_POSITIONS: stepIndex += SetCarriedPot(potCarriedIn); break;
                        case GS.SHUFFLE_CARDS: stepIndex += AcknowledgeGameOver(); break;
                        case GS.CONTROL_BETTING: stepIndex += StartGame(game, ref currentBet); break;
                        case GS.TRANSFER_ALL_CARDS_IN1:
                            stepIndex += ResolveGameOver(game);
                            // Running past the end of the step list after the first card transfer
                            // ends the hand at once.
                            if (stepIndex >= steps.Length) AlsaNor.gameManager.ReturnToMainMenu(null, null);
                            break;
                        case GS.BET_ACTIONS: stepIndex += MoveBlinds(game); break;
                        case GS.TRANSFER_ALL_CARDS_IN2:
                            stepIndex += ResolveBankrupt(game);
                            // A transfer can push stepIndex past the step list.
                            // CheckRoundOverflow then either ends the hand or moves it to the last
                            // steps.
                            CheckRoundOverflow();
                            break;
                        case GS.CONTROL_BETTING_AMOUNT: stepIndex += SeatPlayers(game, currentBet); break;
                        case GS.TRANSFER_ALL_CARDS_IN3:
                            stepIndex += Restart(game);
                            CheckRoundOverflow();
                            break;
                        case GS.CONTROL_BETTING_NO_RAISE: stepIndex += StartHand(game, false); break;
                        case GS.RESET_BETS:
                            ResetBets();
                            counter = 0;
                            turnPlayer = firstActSeat;
                            stepIndex++;
                            break;
                        case GS.SET_BLIND_COUNTERS:
                            // With no blinds in use, this step changes no counter or pot and only
                            // moves on.
                            if (useBlinds)
                            {
                                // With two active players the small blind seat takes the turn, and
                                // otherSeat keeps the current player. Otherwise otherSeat keeps the small
                                // blind seat and the seat after the big blind takes the turn.
                                if (activeCount == 2)
                                {
                                    AlsaNor.currentPlayerIndex = smallBlindSeat;
                                    otherSeat = firstActSeat;
                                }
                                else
                                {
                                    otherSeat = smallBlindSeat;
                                    AlsaNor.currentPlayerIndex = firstActSeat;
                                }
                                // The pot starts at two blind amounts. With a blind amount of 10
                                // it opens at 20.
                                currentBet = blindAmount * 2;
                            }
                            stepIndex++;
                            break;
                        case GS.POST_BLINDS:
                            if (useBlinds)
                            {
                                // Fewer than two active players leaves nothing to bet on, so the
                                // hand jumps to the closing steps.
                                if (activeCount < 2) SkipToEnd();
                                else stepIndex += PlayBlindTurn(ref AlsaNor.currentPlayerIndex, ref counter, ref pendingBlinds);
                            }
                            else stepIndex++;
                            break;
                        case GS.BLIND_DECISIONS:
                            if (useBlinds)
                            {
                                if (activeCount < 2) SkipToEnd();
                                else if (pendingBlinds > 0)
                                {
                                    Player player = players[AlsaNor.currentPlayerIndex];
                                    if (!player.isTurnActive)
                                    {
                                        player.BeginTurn();
                                    }
                                    else
                                    {
                                        playerDecision = player.ContinueTurn();
                                        if (player.turnDone)
                                        {
                                            stepIndex++;
                                            // The next seat wraps to index 1, not 0, after the
                                            // last player.
                                            AlsaNor.currentPlayerIndex = AlsaNor.currentPlayerIndex + 1 < seatCount ? AlsaNor.currentPlayerIndex + 1 : 1;
                                        }
                                    }
                                }
                                else stepIndex++;
                            }
                            else stepIndex++;
                            break;
                        case GS.DEAL_SECOND_CARD:
                            if (activeCount < 2) SkipToEnd();
                            else
                            {
                                DealCard(2, ref counter, ref turnPlayer);
                                // Dealing repeats one player per step until counter reaches
                                // seatCount. Then counter and turnPlayer are reset for the
                                // next step.
                                if (counter == seatCount)
                                {
                                    counter = 0;
                                    turnPlayer = firstActSeat;
                                    stepIndex++;
                                }
                            }
                            break;
                        case GS.DEAL_FIRST_CARD:
                            if (activeCount < 2) SkipToEnd();
                            else
                            {
                                DealCard(1, ref counter, ref turnPlayer);
                                if (counter == seatCount)
                                {
                                    counter = 0;
                                    turnPlayer = firstActSeat;
                                    stepIndex++;
                                }
                            }
                            break;
                        case GS.BURN_CARD:
                            // The burn only happens with two or more active players and TexasHoldState.BurnCards
                            // set. The step always advances and skips the next wait either way.
                            if (activeCount >= 2 && TexasHoldState.BurnCards)
                            {
                                dealtCard = dealerPile.Draw(1);
                                dealer.AddCard(dealtCard);
                            }
                            // Setting the wait to the full delay makes the next call run the next
                            // step without pausing.
                            waitCount = AlsaNor.stepDelay;
                            stepIndex++;
                            break;
                        case GS.DEALER_DRAW_TABLE_CARD:
                            if (activeCount < 2) SkipToEnd();
                            else
                            {
                                dealtCard = dealerPile.Draw(2);
                                dealer.AddCard(dealtCard);
                                // Showing the new table card starts from the current player with
                                // counter cleared, so SHOW_TABLE_CARD walks every seat once.
                                AlsaNor.currentPlayerIndex = firstActSeat;
                                counter = 0;
                                waitCount = AlsaNor.stepDelay;
                                stepIndex++;
                            }
                            break;
                        case GS.SHOW_TABLE_CARD:
                            waitCount = AlsaNor.stepDelay;
                            if (activeCount < 2)
                            {
                                // This jumps to the seventh-from-last step, the same target
                                // SkipToEnd uses, but it keeps the wait already set above.
                                stepIndex = steps.Length - 7;
                            }
                            else if (counter < seatCount)
                            {
                                // dealCounts counts up for every seat, active or not. Only active
                                // players get the card shown.
                                PokerManager.dealCounts[AlsaNor.currentPlayerIndex]++;
                                if (AlsaNor.playerActive[AlsaNor.currentPlayerIndex]) players[AlsaNor.currentPlayerIndex].AddCommunityCard(dealtCard);
                                AlsaNor.currentPlayerIndex++;
                                counter++;
                                // The index wraps to initialPlayerIndex rather than 0 after the
                                // last seat.
                                if (AlsaNor.currentPlayerIndex == seatCount) AlsaNor.currentPlayerIndex = AlsaNor.initialPlayerIndex;
                            }
                            else
                            {
                                counter = 0;
                                stepIndex++;
                            }
                            break;
                        case GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT:
                            // The seat is left on the table's first seat, where RevealNext starts, so that
                            // every seat's state moves on to the next street.
                            if (activeCount < 2) SkipToEnd();
                            else stepIndex += CollectBets(1, ref AlsaNor.currentPlayerIndex, ref counter, AlsaNor.initialPlayerIndex);
                            break;
                        case GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT:
                            if (activeCount < 2) SkipToEnd();
                            else stepIndex += PlayBettingTurn(1, ref AlsaNor.currentPlayerIndex, ref counter, 0, ref firstPlayer);
                            break;
                        case GS.DEALER_GIVE_DEFAULT_BLIND_VALUES:
                            if (activeCount < 2) SkipToEnd();
                            else stepIndex += PlayCallTurn(ref AlsaNor.currentPlayerIndex, ref firstPlayer);
                            break;
                        case GS.HIDE_BASIC_GRAPHICS_COMPONENT: stepIndex += RevealNext(ref AlsaNor.currentPlayerIndex); break;
                        // This jumps over the next three steps in the list, so it depends on their
                        // order.
                        case GS.SKIP_BLIND_ANIMATIONS: stepIndex += 3; break;
                        case GS.WAIT_FOR_USER_SETUP:
                            // The game only waits when the user is still in the hand and someone
                            // else is too. Otherwise WAIT_FOR_USER passes straight through.
                            if (AlsaNor.playerActive[AlsaNor.humanSeat] && activeCount > 1)
                            {
                                AlsaNor.awaitingaction = true;
                            }
                            waitCount = AlsaNor.stepDelay;
                            stepIndex++;
                            break;
                        case GS.WAIT_FOR_USER:
                            // The step stays here until the user's Confirm clears awaitingaction. Any
                            // wait time spent here has already been used up.
                            if (AlsaNor.awaitingaction) break;
                            stepIndex++;
                            break;
                        case GS.RESET_TURN:
                            waitCount = AlsaNor.stepDelay;
                            AlsaNor.currentPlayerIndex = firstPlayer;
                            counter = 0;
                            stepIndex++;
                            break;
                        case GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT:
                            waitCount = AlsaNor.stepDelay;
                            stepIndex += ShowdownNext(ref AlsaNor.currentPlayerIndex, ref counter);
                            break;
                        case GS.STATE_GAME_WINNING:
                            SettleHand(ref winnerSeat, ref tieSeat, ref wonPot);
                            // When repeatLastRound is set, the third card transfer runs again
                            // instead of moving on.
                            if (repeatLastRound)
                            {
                                stepIndex += Restart(game);
                                CheckRoundOverflow();
                            }
                            else stepIndex++;
                            break;
                        case GS.STATE_GAME_TIE: stepIndex++; break;
                        case GS.STATE_GAME_END: stepIndex++; break;
                        case GS.SHOW_RESULTS:
                            // Player money is copied into AlsaNor.playerMoney before the results
                            // are shown.
                            players[AlsaNor.humanSeat].ShowCards();
                            AlsaNor.handInProgress = false;
                            AlsaNor.gameUserComponent.b_leave.Visible = true;
                            AlsaNor.gameUserComponent.b_leave.Enabled = true;
                            AlsaNor.DealButton.Visible = true;
                            AlsaNor.DealButton.Enabled = true;
                            // The response is cleared so that PROMPT_WINNER only reacts to a
                            // choice made after the buttons appear.
                            AlsaNor.GameResponseByPlayer = Responses.None;
                            for (int i = 0; i < seatCount; i++)
                            {
                                players[i].isTurnActive = false;
                                AlsaNor.playerMoney[i] = players[i].GetChips();
                            }
                            AlsaNor.SetBettingControls(false);
                            AlsaNor.gameManager.ShowResults(wonPot);
                            stepIndex++;
                            break;
                        case GS.PROMPT_WINNER:
                            AlsaNor.resultsShown = true;
                            AlsaNor.highestCombination = winnerSeat;
                            AlsaNor.numberOfCombinations = tieSeat;
                            // Without an Allow response stepIndex stays put, so this step repeats
                            // on every step tick until the user picks play again.
                            if (AlsaNor.GameResponseByPlayer == Responses.Allow)
                            {
                                AlsaNor.gameManager.SaveGame();
                                AlsaNor.gameManager.MoveDealerSeat();
                                // The next hand is dealt by the starter of the game being played.
                                if (game == Games.Omaha) AlsaNor.gameManager.StartOmahaHand();
                                else AlsaNor.gameManager.StartNewHand();
                            }
                            break;
                    }
                }
                else
                {
                    // The wait counter counts calls, not seconds.
                    waitCount++;
                    if (AlsaNor.skipWaiting)
                    {
                        // skipWaiting fills the wait at once, so the next call runs a step.
                        waitCount = AlsaNor.stepDelay;
                    }
                    else
                    {
                        // With sound on and fast betting or fast game enabled, each waiting call
                        // adds 3 instead of 1. With a stepDelay of 9, a step runs after about 3
                        // waiting calls instead of 9.
                        if (!AudioManager.IsMuted() && (fastBetting || AlsaNor.gameManager.IsRuleEnabled(RULES.FAST_GAME)))
                        { waitCount += 2; }
                        // At step index 38 each waiting call after the first adds nothing, so this
                        // step takes longer than the others.
                        if ((stepIndex == 38) && (waitCount > 1)) { waitCount--; }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception inside a step is logged and swallowed. stepIndex stays as it was,
                // so the same step is tried again on the next run.
                Trace.WriteLine(EventLevel.Error, "Unmanaged Resource:\n\n" + e.ToString());
            }
        }

        /// <summary>
        /// This jumps to the seventh-from-last step with no further wait. It assumes the step list
        /// holds at least seven steps.
        /// </summary>
        private void SkipToEnd()
        {
            waitCount = AlsaNor.stepDelay;
            stepIndex = steps.Length - 7;
        }

        private void CheckRoundOverflow()
        {
            // The hand ends with fewer than two active players. Otherwise it jumps to the
            // second-to-last step.
            if (stepIndex >= steps.Length)
            {
                if (activeCount < 2) AlsaNor.gameManager.ReturnToMainMenu(null, null);
                else stepIndex = steps.Length - 2;
            }
        }

        internal void AttachDealComponents(int seat, GameDealComponent component, GameDealComponent display)
        {
            // Seats above 99 stand for the dealer, who takes the components itself. Lower values
            // are a player's seat and go to AttachComponents.
            if (seat > 99)
            {
                dealer.SetComponents(ref component, ref display);
            }
            else
            {
                AttachComponents(seat, component, display);
            }
            // FinishTransfer runs after both kinds of attachment.
            component.FinishTransfer(display, dealer);
        }

    }
}
