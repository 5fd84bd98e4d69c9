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
        private GS[] aiSetup;
        private Games rule;
        private int tablePosition;
        private int firstPlayer;
        private int playerDecision;
        private bool fastDeal;
        private bool fastBetting;
        private bool fastGame;
        private int funcSwitch = 0;
        private int highestComb = 0;
        private int numberOfCombs = 0;
        private int handStage = 0;
        private int timer = 5;
        private int counter = 0;
        private int turnPlayer = 0;
        private Card dealtCard = null;
        private int pendingBlinds = 0;
        private bool repeatLastRound = false;
        private int setWaitingTimeInSeconds = 0;

        //Constructors
        internal TexasHold(GameManager c, ScreenManager s) : base(c)
        {
            string str = "Player #";
            // Only the first numberOfPlayers entries get an AI setting and a deck card. The second
            // half of playerList is created with no AI setting.
            for (int i = 0; i < numberOfPlayers; i++)
            {
                playerList[i] = new TexasHoldPlayer(str, this, i);
                playerList[i].SetAi(0);
                deck[i] = AlsaNor.cards[i];
            }
            for (int i = numberOfPlayers; i < numberOfPlayers * 2; i++)
            {
                playerList[i] = new TexasHoldPlayer(str, this, i);
            }

            //Create and init the dealer here
            dealer = new TexasHoldPlayer("DEALER", this, 12); dealer.SetAi(0);
        }
        /// <summary>
        /// This Constructor happens to be for de-serialization purposes only.
        /// </summary>
        internal TexasHold(ref PokerManager d) : base(d)
        {
            // This cast throws InvalidCastException unless the source manager is a TexasHold.
            TexasHold texasHold = (TexasHold)d;

            for (int i = 0; i < numberOfPlayers; i++)
            {
                playerList[i] = new TexasHoldPlayer(this, ref texasHold.playerList[i]);
                deck[i] = AlsaNor.cards[i];
            }
            for (int i = numberOfPlayers; i < numberOfPlayers * 2; i++)
            { playerList[i] = new TexasHoldPlayer(this, ref texasHold.playerList[i]); }
           
            AlsaNor.cfr.ClearGraphics();

            //Create and init the dealer here
            dealer = new TexasHoldPlayer("DEALER", this, 12); dealer.SetAi(0);
          
        }
        /// <summary>
        /// Method that goes through the dealer and all players in order to call PackageRound Methods.
        /// </summary>
        internal void DealerRound()
        {
            if (dealer != null) dealer.OnPackageRound();
            // Seats in the second half of playerList also get the package round call when they are
            // not null.
            for (int i = 0; i < numberOfPlayers * 2; i++)
            {
                if (playerList[i] != null) playerList[i].OnPackageRound();
            }
            base.OnPackageRound();
        }
        /// <summary>
        /// Prepares a new hand: stores the game rule and the list of game steps, and sets the starting player and the dealer.
        /// </summary>
        internal override int OnGameStart(Games g, GS[] c, int n, int d)
        {
            aiSetup = c;
            potAmount = 0;
            raiseCount = 0;
            currentPlayer = turnPlayer = n;
            // A starting player outside the seated range falls back to AlsaNor.initialPlayerIndex.
            // turnPlayer keeps the value that was passed in.
            if (currentPlayer >= numberOfPlayers) currentPlayer = AlsaNor.initialPlayerIndex;
            AlsaNor.currentPlayerIndex = currentPlayer;
            rule = g;
            tablePosition = d;
            firstPlayer = currentPlayer;
            AlsaNor.handInProgress = true;
            SetDealerPosition(currentPlayer);
            return 0;
        }
        internal override void OnGameUpdate()
        {

        }
        internal override void OnGameSettingsUpdate()
        {
            fastDeal = AlsaNor.gameController.IsRuleEnabled(RULES.FAST_DEAL);
            fastBetting = AlsaNor.gameController.IsRuleEnabled(RULES.FAST_BETTING);
            fastGame = AlsaNor.gameController.IsRuleEnabled(RULES.FAST_GAME);
        }
        internal override void OnGamePause()
        {

        }
        internal override void OnGameDraw(GameTime gameTime)
        {

        }
        /// <summary>
        /// Waits a number of updates between steps, then runs the current game step.
        /// </summary>
        internal override void OnGameEventCheck(GameTime gameTime)
        {
            if (AlsaNor.isGamePaused) return;
            try
            {
                // Each call either runs one game step or only advances the wait counter, so a step
                // runs at most once every stepDelay + 1 calls while the game is not paused.
                if (setWaitingTimeInSeconds >= AlsaNor.stepDelay)
                {
                    setWaitingTimeInSeconds = 0;
                    // funcSwitch indexes the step list passed to OnGameStart. Each handler
                    // advances it by the count of steps it finished, so a handler that returns 0
                    // repeats on a later call.
                    switch (aiSetup[funcSwitch])
                    {
                        case GS.SELECT_TABLE_POSITIONS: funcSwitch += LobbyRoundSelectBlinds(tablePosition); break;
                        case GS.SHUFFLE_CARDS: funcSwitch += RandomizePlayerCards(); break;
                        case GS.CONTROL_BETTING: funcSwitch += PlayPackageRound(rule, ref currentBet); break;
                        case GS.TRANSFER_ALL_CARDS_IN1:
                            funcSwitch += TransferDealerCards(rule);
                            // Running past the end of the step list after the first card transfer
                            // ends the hand at once.
                            if (funcSwitch > aiSetup.Length) AlsaNor.gameController.OnHandFinished(null, null);
                            break;
                        case GS.BET_ACTIONS: funcSwitch += PlayBettingRound(rule); break;
                        case GS.TRANSFER_ALL_CARDS_IN2:
                            funcSwitch += TransferDealerCardIn2(rule);
                            // A transfer can push funcSwitch past the step list.
                            // CheckRoundOverflow then either ends the hand or moves it to the last
                            // steps.
                            CheckRoundOverflow();
                            break;
                        case GS.CONTROL_BETTING_AMOUNT: funcSwitch += PlayPackageRound(rule, currentBet); break;
                        case GS.TRANSFER_ALL_CARDS_IN3:
                            funcSwitch += TransferDealerCardIn3(rule);
                            CheckRoundOverflow();
                            break;
                        case GS.CONTROL_BETTING_NO_RAISE: funcSwitch += PlayPackageRound(rule, false); break;
                        case GS.RESET_BETS:
                            ResetBets();
                            counter = 0;
                            turnPlayer = currentPlayer;
                            funcSwitch++;
                            break;
                        case GS.SET_BLIND_COUNTERS:
                            // With no blinds in use, this step changes no counter or pot and only
                            // moves on.
                            if (useBlinds)
                            {
                                // With two active players the small blind seat takes the turn, and
                                // timer keeps the current player. Otherwise timer keeps the small
                                // blind seat and the big blind seat takes the turn.
                                if (activePlayers == 2)
                                {
                                    AlsaNor.currentPlayerIndex = StageSmallBlind;
                                    timer = currentPlayer;
                                }
                                else
                                {
                                    timer = StageSmallBlind;
                                    AlsaNor.currentPlayerIndex = StageBigBlind;
                                }
                                // The pot starts at two blind amounts. With a blind amount of 10
                                // it opens at 20.
                                potAmount = blindAmount * 2;
                            }
                            funcSwitch++;
                            break;
                        case GS.POST_BLINDS:
                            if (useBlinds)
                            {
                                // Fewer than two active players leaves nothing to bet on, so the
                                // hand jumps to the closing steps.
                                if (activePlayers < 2) SkipToEnd();
                                else funcSwitch += PostBlinds(ref AlsaNor.currentPlayerIndex, ref counter, ref pendingBlinds);
                            }
                            else funcSwitch++;
                            break;
                        case GS.BLIND_DECISIONS:
                            if (useBlinds)
                            {
                                if (activePlayers < 2) SkipToEnd();
                                else if (pendingBlinds > 0)
                                {
                                    Player player = playerList[AlsaNor.currentPlayerIndex];
                                    if (!player.IsTurnActive)
                                    {
                                        player.StartTurn();
                                    }
                                    else
                                    {
                                        playerDecision = player.UpdateTurn();
                                        if (player.IsTurnFinished)
                                        {
                                            funcSwitch++;
                                            // The next seat wraps to index 1, not 0, after the
                                            // last player.
                                            AlsaNor.currentPlayerIndex = AlsaNor.currentPlayerIndex + 1 < numberOfPlayers ? AlsaNor.currentPlayerIndex + 1 : 1;
                                        }
                                    }
                                }
                                else funcSwitch++;
                            }
                            else funcSwitch++;
                            break;
                        case GS.DEAL_SECOND_CARD:
                            if (activePlayers < 2) SkipToEnd();
                            else
                            {
                                DealPlayerCards(2, ref counter, ref turnPlayer);
                                // Dealing repeats one player per step until counter reaches
                                // numberOfPlayers. Then counter and turnPlayer are reset for the
                                // next step.
                                if (counter == numberOfPlayers)
                                {
                                    counter = 0;
                                    turnPlayer = currentPlayer;
                                    funcSwitch++;
                                }
                            }
                            break;
                        case GS.DEAL_FIRST_CARD:
                            if (activePlayers < 2) SkipToEnd();
                            else
                            {
                                DealPlayerCards(1, ref counter, ref turnPlayer);
                                if (counter == numberOfPlayers)
                                {
                                    counter = 0;
                                    turnPlayer = currentPlayer;
                                    funcSwitch++;
                                }
                            }
                            break;
                        case GS.BURN_CARD:
                            // The burn only happens with two or more active players and burnCards
                            // set. The step always advances and skips the next wait either way.
                            if (activePlayers >= 2 && burnCards)
                            {
                                dealtCard = dealerDeck.Draw(1);
                                dealer.BurnCard(dealtCard);
                            }
                            // Setting the wait to the full delay makes the next call run the next
                            // step without pausing.
                            setWaitingTimeInSeconds = AlsaNor.stepDelay;
                            funcSwitch++;
                            break;
                        case GS.DEALER_DRAW_TABLE_CARD:
                            if (activePlayers < 2) SkipToEnd();
                            else
                            {
                                dealtCard = dealerDeck.Draw(2);
                                dealer.AddTableCard(dealtCard, AlsaNor.communityCardSlot);
                                // Showing the new table card starts from the current player with
                                // counter cleared, so SHOW_TABLE_CARD walks every seat once.
                                AlsaNor.currentPlayerIndex = currentPlayer;
                                counter = 0;
                                setWaitingTimeInSeconds = AlsaNor.stepDelay;
                                funcSwitch++;
                            }
                            break;
                        case GS.SHOW_TABLE_CARD:
                            setWaitingTimeInSeconds = AlsaNor.stepDelay;
                            if (activePlayers < 2)
                            {
                                // This jumps to the seventh-from-last step, the same target
                                // SkipToEnd uses, but it keeps the wait already set above.
                                funcSwitch = aiSetup.Length - 7;
                            }
                            else if (counter < numberOfPlayers)
                            {
                                // cardsSeen counts up for every seat, active or not. Only active
                                // players get the card shown.
                                PokerManager.cardsSeen[AlsaNor.currentPlayerIndex]++;
                                if (AlsaNor.playerActive[AlsaNor.currentPlayerIndex]) playerList[AlsaNor.currentPlayerIndex].ShowTableCard(dealtCard);
                                AlsaNor.currentPlayerIndex++;
                                counter++;
                                // The index wraps to initialPlayerIndex rather than 0 after the
                                // last seat.
                                if (AlsaNor.currentPlayerIndex == numberOfPlayers) AlsaNor.currentPlayerIndex = AlsaNor.initialPlayerIndex;
                            }
                            else
                            {
                                counter = 0;
                                funcSwitch++;
                            }
                            break;
                        case GS.DRAW_BLIND_VALUE_TEXT_INSIDE_POT:
                            if (activePlayers < 2) SkipToEnd();
                            else funcSwitch += PackageBlindGroup(1, ref AlsaNor.currentPlayerIndex, ref counter, currentPlayer);
                            break;
                        case GS.DRAW_3_BLIND_VALUE_TEXT_INSIDE_POT:
                            if (activePlayers < 2) SkipToEnd();
                            else funcSwitch += PackageBlindGroup(1, ref AlsaNor.currentPlayerIndex, ref counter, 0, ref firstPlayer);
                            break;
                        case GS.DEALER_GIVE_DEFAULT_BLIND_VALUES:
                            if (activePlayers < 2) SkipToEnd();
                            else funcSwitch += GiveBlindValues(ref AlsaNor.currentPlayerIndex, ref firstPlayer);
                            break;
                        case GS.HIDE_BASIC_GRAPHICS_COMPONENT: funcSwitch += PackageArmBlindGroup(ref AlsaNor.currentPlayerIndex); break;
                        // This jumps over the next three steps in the list, so it depends on their
                        // order.
                        case GS.SKIP_BLIND_ANIMATIONS: funcSwitch += 3; break;
                        case GS.WAIT_FOR_USER_SETUP:
                            // The game only waits when the user is still in the hand and someone
                            // else is too. Otherwise WAIT_FOR_USER passes straight through.
                            if (AlsaNor.playerActive[AlsaNor.userIndex] && activePlayers > 1)
                            {
                                AlsaNor.waitingForUser = true;
                            }
                            setWaitingTimeInSeconds = AlsaNor.stepDelay;
                            funcSwitch++;
                            break;
                        case GS.WAIT_FOR_USER:
                            // The step stays here until something else clears waitingForUser. Any
                            // wait time spent here has already been used up.
                            if (AlsaNor.waitingForUser) break;
                            funcSwitch++;
                            break;
                        case GS.RESET_TURN:
                            setWaitingTimeInSeconds = AlsaNor.stepDelay;
                            AlsaNor.currentPlayerIndex = firstPlayer;
                            counter = 0;
                            funcSwitch++;
                            break;
                        case GS.ARM_BLIND_VALUE_TEXT_INSIDE_POT:
                            setWaitingTimeInSeconds = AlsaNor.stepDelay;
                            funcSwitch += PackageNArmBlindGroup(ref AlsaNor.currentPlayerIndex, ref counter);
                            break;
                        case GS.STATE_GAME_WINNING:
                            HandCardsValue(ref highestComb, ref numberOfCombs, ref handStage);
                            // When repeatLastRound is set, the third card transfer runs again
                            // instead of moving on.
                            if (repeatLastRound)
                            {
                                funcSwitch += TransferDealerCardIn3(rule);
                                CheckRoundOverflow();
                            }
                            else funcSwitch++;
                            break;
                        case GS.STATE_GAME_TIE: funcSwitch++; break;
                        case GS.STATE_GAME_END: funcSwitch++; break;
                        case GS.SHOW_RESULTS:
                            // Player money is copied into AlsaNor.playerMoney before the results
                            // are shown.
                            playerList[AlsaNor.userIndex].ShowCards();
                            AlsaNor.handInProgress = false;
                            AlsaNor.cfr.quitButton.Visible = true;
                            ((GameComponent)AlsaNor.cfr.quitButton).Enabled = true;
                            AlsaNor.cfr.playAgainButton.Visible = true;
                            ((GameComponent)AlsaNor.cfr.playAgainButton).Enabled = true;
                            // The response is cleared so that PROMPT_WINNER only reacts to a
                            // choice made after the buttons appear.
                            AlsaNor.GameResponeByPlayer = Responses.None;
                            for (int i = 0; i < numberOfPlayers; i++)
                            {
                                playerList[i].IsTurnActive = false;
                                AlsaNor.playerMoney[i] = playerList[i].GetMoney();
                            }
                            AlsaNor.SetBettingControls(false);
                            AlsaNor.gameController.ShowResults(handResult);
                            funcSwitch++;
                            break;
                        case GS.PROMPT_WINNER:
                            AlsaNor.resultsShown = true;
                            AlsaNor.highestCombination = highestComb;
                            AlsaNor.numberOfCombinations = numberOfCombs;
                            // Without an Allow response funcSwitch stays put, so this step repeats
                            // on every step tick until the user picks play again.
                            if (AlsaNor.GameResponeByPlayer == Responses.Allow)
                            {
                                AlsaNor.gameController.SaveGame();
                                AlsaNor.gameController.ResetTable();
                                AlsaNor.gameController.StartNewHand();
                            }
                            break;
                    }
                }
                else
                {
                    // The wait counter counts calls, not seconds.
                    setWaitingTimeInSeconds++;
                    if (AlsaNor.skipWaiting)
                    {
                        // skipWaiting fills the wait at once, so the next call runs a step.
                        setWaitingTimeInSeconds = AlsaNor.stepDelay;
                    }
                    else
                    {
                        // With sound on and fast betting or fast game enabled, each waiting call
                        // adds 3 instead of 1. With a stepDelay of 9, a step runs after about 3
                        // waiting calls instead of 9.
                        if (!AudioManager.IsMuted() && (fastBetting || AlsaNor.gameController.IsRuleEnabled(RULES.FAST_GAME)))
                        { setWaitingTimeInSeconds += 2; }
                        // At step index 38 each waiting call after the first adds nothing, so this
                        // step takes longer than the others.
                        if ((funcSwitch == 38) && (setWaitingTimeInSeconds > 1)) { setWaitingTimeInSeconds--; }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception inside a step is logged and swallowed. funcSwitch stays as it was,
                // so the same step is tried again on the next run.
                Trace.WriteEvent(EventLevel.Error, "Unmanaged Resource:\n\n" + e.ToString());
            }
        }

        /// <summary>
        /// This jumps to the seventh-from-last step with no further wait. It assumes the step list
        /// holds at least seven steps.
        /// </summary>
        private void SkipToEnd()
        {
            setWaitingTimeInSeconds = AlsaNor.stepDelay;
            funcSwitch = aiSetup.Length - 7;
        }

        private void CheckRoundOverflow()
        {
            // The hand ends with fewer than two active players. Otherwise it jumps to the
            // second-to-last step.
            if (funcSwitch > aiSetup.Length)
            {
                if (activePlayers < 2) AlsaNor.gameController.OnHandFinished(null, null);
                else funcSwitch = aiSetup.Length - 2;
            }
        }

        internal void OnGameStateCheckDealerTransfer(int round, GameDealComponent a, GameDealComponent b)
        {
            // Rounds above 99 move a player card through the dealer. Lower values go to
            // TransferTableCard as a table card round.
            if (round > 99)
            {
                dealer.TransferPlayerCard(ref a, ref b);
            }
            else
            {
                TransferTableCard(round, a, b);
            }
            // FinishTransfer runs after both kinds of transfer.
            a.FinishTransfer(b, dealer);
        }

    }
}
