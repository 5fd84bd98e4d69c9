/*
 * Picks a betting action for one seat in several hold'em variants and moves the hand to its next
 * state. BeginTurn works out advice for the human seat, then shows a check dialog and sets
 * waitingForInput. AfterPlayerAction reads the dialog response, or lets DecideAction choose for a
 * computer seat, and passes the action code to pokerManager. A fold returns a TexasHoldFold, a bet
 * returns a TexasHoldBet, and a check keeps this state. The round counter grows with each dealt
 * card, and DecideAction maps it to a street strategy for the current game.
 */
using System;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    class TexasHoldOpen : TexasHoldState
    {
        /// <summary>
        /// Starts at the constructor's startRound and goes up by one in CardDealt. DecideAction
        /// turns it into a street number, and the pokerManager raise getters also take it.
        /// </summary>
        protected int round;

        /// <summary>
        /// The manager and player go to the base state. startRound sets the counter, so the caller
        /// decides which street this state begins on.
        /// </summary>
        internal TexasHoldOpen(ref PokerManager manager, ref Player player, int startRound) : base(manager, player)
        {
            round = startRound;
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        internal override void AfterDeal()
        {
            base.AfterDeal();

            return;
        }

        /// <summary>
        /// Only the human seat does anything here. DecideAction runs first so that adviceText and
        /// the suggested player action are set before the hand is described and the dialog opens
        /// for this round. Setting waitingForInput then keeps AfterPlayerAction returning this
        /// state until a response arrives.
        /// </summary>
        internal override void BeginTurn(ref int action)
        {
            bool isHuman = (player.GetSeat() == AlsaNor.humanSeat);

            if (isHuman)
            {
                DecideAction(ref action);
                player.DescribeHand();
                waitingForInput = true;
                ShowCheckDialog(round);
            }
        }

        /// <summary>
        /// Static, so every instance of this class and its subclasses shares it. It holds the most
        /// recent decision from any seat, and its value becomes the stake in pokerManager.Bet.
        /// </summary>
        protected static int playerDecision = 0;

        /// <summary>
        /// A computer seat is decided here only when no input is pending. The action code, set
        /// through ref by the dialog or by DecideAction, then picks the next state.
        /// </summary>
        internal override HandState AfterPlayerAction(ref int action)
        {
            if (player.GetSeat() == AlsaNor.humanSeat)
            {
                // A negative result keeps waitingForInput set, so the method returns this state and waits
                // instead of switching.
                playerDecision = GetUserCheckResponse(ref action);
                waitingForInput = playerDecision < 0;
            }
            else if (waitingForInput == false)
            {
                // DecideAction writes the action code through ref and returns the stake. For
                // action 3 that stake is zero or the amount to call.
                playerDecision = DecideAction(ref action);
                // Sets player.flagged when action 3 comes with a zero decision and RU_DOUBLE_BONUS is off,
                // or with a nonzero decision and RU_DOUBLE_BONUS is on.
                if ((playerDecision == 0 && action == 3 && !AlsaNor.gameManager.IsRuleEnabled(RULES.RU_DOUBLE_BONUS))
                    || (playerDecision != 0 && action == 3 && AlsaNor.gameManager.IsRuleEnabled(RULES.RU_DOUBLE_BONUS)))
                {
                    player.flagged = true;
                }
            }

            // While waitingForInput is true the state never changes, whatever the action code.
            if (waitingForInput == true)
            {
                return this;
            }

            // Codes 1 fold, codes 2 and 26 to 28 bet, and code 3 checks. For example, a top
            // preflop hand at seat 3 gives action 28 and largeBet. Bet then gets that stake, and
            // the next state is a TexasHoldBet on the same round.
            switch (action)
            {
                case 1:
                    pokerManager.Fold(player.GetSeat());
                    // The object initializer runs after the constructor, so the new state always
                    // starts with waitingForInput cleared.
                    return new TexasHoldFold(ref pokerManager, ref player)
                    {
                        waitingForInput = false
                    };
                case 2:
                case 26:
                case 27:
                case 28:
                    pokerManager.Bet(player.GetSeat(), playerDecision);
                    // The current round goes into the bet state, so the street count carries over.
                    return new TexasHoldBet(ref pokerManager, ref player, round)
                    {
                        waitingForInput = false
                    };
                case 3:
                    pokerManager.Check(player.GetSeat());
                    // Returning this keeps round and waitingForInput as they are for the next
                    // call.
                    return this;
                default:
                    return this;
            }
        }

        /// <summary>
        /// Rank and suit are ignored. Each dealt card adds one to round, which moves DecideAction
        /// toward later streets.
        /// </summary>
        internal override HandState CardDealt(int rank, int suit)
        {
            round++;
            return this;
        }

        internal override HandState Bet(int action, int amount)
        {
            // A bet from elsewhere moves this player into a bet state on the same round. The
            // action and amount arguments are not read.
            return new TexasHoldBet(ref pokerManager, ref player, round);
        }

        /// <summary>
        /// Returns the stake and sets action through ref. For Texas hold'em, round 5 gives street 5
        /// and FlopAction. For Ultimate, round 7 also gives street 5. For Casino hold'em, round 3
        /// gives street 2 and PreFlopAction. A game not listed keeps street 0, so it returns 0 and
        /// leaves action untouched.
        /// </summary>
        internal virtual int DecideAction(ref int action)
        {
            int street = 0;

            // When pokerManager.GetSmallBet() exceeds player.GetChips(), no hand is rated. The result
            // is action 3 with a zero stake.
            if (pokerManager.GetSmallBet() > player.GetChips())
            {
                player.SetAction(3, 0);
                action = 3;
                return 0;
            }

            Games game = AlsaNor.CurrentGame;
            switch (game)
            {
                case Games.TexasHoldem:
                    street = round;
                    break;
                case Games.ULTIMATE_TEXAS_HOLDEM:
                    street = round - 2;
                    break;
                case Games.CASINO_HOLDEM:
                case Games.HOLDEM_BONUS:
                case Games.TEXAS_HOLDEM_BONUS:
                case Games.TEXAS_HOLDEM_PROGRESSIVE:
                    street = round - 1;
                    break;
                case Games.HOLDEM_TOURNAMENT:
                    // The tournament maps round straight to a strategy and returns at once,
                    // skipping the street switch. Rounds 4 and 5 both count as preflop.
                    switch (round)
                    {
                        case 4:
                        case 5:
                            return PreFlopAction(ref action);
                        case 6:
                            return FlopAction(ref action);
                        case 7:
                            return TurnAction(ref action);
                        case 8:
                            return RiverAction(ref action);
                        default:
                            return 0;
                    }
            }

            // Any street besides 2, 5, 6 and 7 returns 0 without setting action, advice or the
            // player's action.
            switch (street)
            {
                case 2:
                    return PreFlopAction(ref action);
                case 5:
                    return FlopAction(ref action);
                case 6:
                    return TurnAction(ref action);
                case 7:
                    return RiverAction(ref action);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Tests the best hand's rank against fixed thresholds in order, and the first match wins.
        /// The stake sizes come from pokerManager for this seat and round. The win chance is stored
        /// on the player before any branch runs.
        /// </summary>
        internal virtual int PreFlopAction(ref int action)
        {
            int seat = player.GetSeat();
            int smallBet = pokerManager.GetSmallRaise(seat, round);
            int mediumBet = pokerManager.GetDoubleRaise(seat, round);
            int largeBet = pokerManager.GetBigRaise(seat, round);
            int handRank = 0;
            int lowRank = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = player.GetBestHand(ref rankInfo, ref handRank, ref lowRank);
            double strength = hand.WinProbability(player.GetStage());
            player.SetWinChance(strength);
            // Ranks 83 and below take the strongest branch. The later tests compare handRank
            // against higher limits, 85, 87 and 92.
            bool topHand = handRank <= 83;

            if (topHand)
            {
                // In every betting branch, seat 5 gets one size smaller than the
                // others. Here that is medium instead of large.
                if (player.GetSeat() == 5)
                {
                    amount = mediumBet;
                    action = 27;
                }
                else
                {
                    amount = largeBet;
                    action = 28;
                }
                AlsaNor.adviceText = AlsaNorStrategy.Hints[29] + amount;
                player.SetAction(2, amount);
                return amount;
            }

            // Reached only by ranks above 83, when HasRank(14) returns 2.
            if (hand.HasRank(14) == 2)
            {
                if (player.GetSeat() == 5)
                {
                    amount = mediumBet;
                    action = 27;
                }
                else
                {
                    amount = largeBet;
                    action = 28;
                }
                AlsaNor.adviceText = AlsaNorStrategy.Hints[1] + amount;
                player.SetAction(2, amount);
                return amount;
            }

            // Needs both HasRank(14) and HasRank(13) to be nonzero. Its bet sizes match the branch
            // before it, but it uses hint 2.
            if (hand.HasRank(14) != 0 && hand.HasRank(13) != 0)
            {
                if (player.GetSeat() == 5)
                {
                    amount = mediumBet;
                    action = 27;
                }
                else
                {
                    amount = largeBet;
                    action = 28;
                }
                AlsaNor.adviceText = AlsaNorStrategy.Hints[2] + amount;
                player.SetAction(2, amount);
                return amount;
            }

            // The hand ranks that get here and pass are 84 and 85, because lower ranks returned at
            // the top-hand test. Sizes drop one step, so seat 5 bets small and the others bet
            // medium.
            if (!(handRank > 85))
            {
                if (player.GetSeat() == 5)
                {
                    amount = smallBet;
                    action = 26;
                }
                else
                {
                    amount = mediumBet;
                    action = 27;
                }
                AlsaNor.adviceText = AlsaNorStrategy.Hints[6] + amount;
                player.SetAction(2, amount);
                return amount;
            }

            // Applies only to ranks above 85, and depends on RankAt(2) being above 9.
            if (hand.RankAt(2) > 9)
            {
                if (player.GetSeat() == 5)
                {
                    amount = smallBet;
                    action = 26;
                }
                else
                {
                    amount = mediumBet;
                    action = 27;
                }
                AlsaNor.adviceText = AlsaNorStrategy.Hints[9] + amount;
                player.SetAction(2, amount);
                return amount;
            }

            // For ranks 86 and 87, seat 5 takes action 3 with amount still 0. Other seats bet
            // small.
            if (!(handRank > 87))
            {
                if (player.GetSeat() == 5)
                {
                    player.SetAction(3, amount);
                    action = 3;
                }
                else
                {
                    amount = smallBet;
                    action = 26;
                    player.SetAction(2, amount);
                }
                AlsaNor.adviceText = AlsaNorStrategy.Hints[13] + amount;
                return amount;
            }

            // Only under RU_DOUBLE_BONUS can seat 4 still bet small with a rank up to 92.
            // Everyone else takes action 3 with a zero stake.
            if (AlsaNor.gameManager.IsRuleEnabled(RULES.RU_DOUBLE_BONUS))
            {
                // With the rule on, this bet covers only seat 4 with a rank from 88 to 92.
                if (player.GetSeat() == 4 && !(handRank > 92))
                {
                    amount = smallBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[13] + amount;
                    player.SetAction(2, amount);
                    action = 26;
                }
                else
                {
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[12];
                    player.SetAction(3, amount);
                    action = 3;
                }
                return amount;
            }

            // With the rule off, every hand that reaches here, rank 88 or above with no earlier
            // match, takes action 3 with amount still 0.
            AlsaNor.adviceText = AlsaNorStrategy.Hints[12];
            player.SetAction(3, amount);
            action = 3;
            return amount;
        }

        /// <summary>
        /// Rank 92 or below bets medium. Otherwise a value above 3 in rankInfo.flushDraw or rankInfo.openStraightDraw
        /// also bets medium, and both share hint 24.
        /// </summary>
        internal virtual int FlopAction(ref int action)
        {
            int seat = player.GetSeat();
            int smallBet = pokerManager.GetSmallRaise(seat, round);
            int mediumBet = pokerManager.GetDoubleRaise(seat, round);
            int largeBet = pokerManager.GetBigRaise(seat, round);
            int handRank = 0;
            int lowRank = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = player.GetBestHand(ref rankInfo, ref handRank, ref lowRank);
            double strength = hand.WinProbability(player.GetStage());
            player.SetWinChance(strength);

            if (handRank <= 92)
            {
                amount = mediumBet;
                AlsaNor.adviceText = AlsaNorStrategy.Hints[5] + amount;
                player.SetAction(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.flushDraw > 3)
            {
                amount = mediumBet;
                AlsaNor.adviceText = AlsaNorStrategy.Hints[24] + amount;
                player.SetAction(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.openStraightDraw > 3)
            {
                amount = mediumBet;
                AlsaNor.adviceText = AlsaNorStrategy.Hints[24] + amount;
                player.SetAction(2, amount);
                action = 27;
                return amount;
            }

            // Set before the seat checks, so all three seat outcomes share hint 26 with no amount
            // added.
            AlsaNor.adviceText = AlsaNorStrategy.Hints[26];
            // Seat 2 folds, seat 4 bets medium with action 2, and any other seat takes action 3
            // with the amount to call.
            if (player.GetSeat() == 2)
            {
                player.SetAction(1, 0);
                action = 1;
                return amount;
            }

            if (player.GetSeat() == 4)
            {
                amount = mediumBet;
                player.SetAction(2, amount);
                action = 2;
                return amount;
            }

            // The amount to call becomes the stake, and AfterPlayerAction hands it to
            // pokerManager.Check for action 3.
            amount = player.GetAmountToCall();
            player.SetAction(3, amount);
            action = 3;
            return amount;
        }

        /// <summary>
        /// Follows FlopAction step by step. The only change is the first test, rank 83 or below
        /// with hint 29, where the flop uses 92 with hint 5. So a rank from 84 to 92 bets on the
        /// flop but falls through to the draw and seat tests here.
        /// </summary>
        internal virtual int TurnAction(ref int action)
        {
            int seat = player.GetSeat();
            int smallBet = pokerManager.GetSmallRaise(seat, round);
            int mediumBet = pokerManager.GetDoubleRaise(seat, round);
            int largeBet = pokerManager.GetBigRaise(seat, round);
            int handRank = 0;
            int lowRank = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = player.GetBestHand(ref rankInfo, ref handRank, ref lowRank);
            double strength = hand.WinProbability(player.GetStage());
            // The turn still stores a computed win chance, while RiverAction sets it to zero.
            player.SetWinChance(strength);

            if (handRank <= 83)
            {
                amount = mediumBet;
                AlsaNor.adviceText = AlsaNorStrategy.Hints[29] + amount;
                player.SetAction(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.flushDraw > 3)
            {
                amount = mediumBet;
                AlsaNor.adviceText = AlsaNorStrategy.Hints[24] + amount;
                player.SetAction(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.openStraightDraw > 3)
            {
                amount = mediumBet;
                AlsaNor.adviceText = AlsaNorStrategy.Hints[24] + amount;
                player.SetAction(2, amount);
                action = 27;
                return amount;
            }

            AlsaNor.adviceText = AlsaNorStrategy.Hints[26];
            if (player.GetSeat() == 2)
            {
                player.SetAction(1, 0);
                action = 1;
                return amount;
            }

            if (player.GetSeat() == 4)
            {
                amount = mediumBet;
                player.SetAction(2, amount);
                action = 2;
                return amount;
            }

            amount = player.GetAmountToCall();
            player.SetAction(3, amount);
            action = 3;
            return amount;
        }

        /// <summary>
        /// Puts the final hand into rank bands, and lower bands bet larger. No win probability is
        /// computed here. If anything in the try block throws, the error is logged and the method
        /// returns whatever amount held at that point, with action possibly unchanged.
        /// </summary>
        internal virtual int RiverAction(ref int action)
        {
            int seat = player.GetSeat();
            int smallBet = pokerManager.GetSmallRaise(seat, round);
            int mediumBet = pokerManager.GetDoubleRaise(seat, round);
            int largeBet = pokerManager.GetBigRaise(seat, round);
            int handRank = 0;
            int lowRank = 0;
            int amount = 0;

            try
            {
                RANK_INFO rankInfo = new RANK_INFO();
                player.GetBestHand(ref rankInfo, ref handRank, ref lowRank);
                player.SetWinChance(0d);

                // This range is tested first, so ranks 55 to 59 always bet large with hint 48. The
                // later 55 to 67 branch therefore only ever sees 60 to 67.
                if (handRank >= 55 && !(handRank > 59))
                {
                    amount = largeBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[48] + amount;
                    player.SetAction(2, amount);
                    action = 28;
                }
                else if (!(handRank > 36))
                {
                    amount = largeBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[36] + amount;
                    player.SetAction(2, amount);
                    action = 28;
                }
                else if (handRank >= 37 && !(handRank > 44))
                {
                    amount = mediumBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[39] + amount;
                    player.SetAction(2, amount);
                    action = 27;
                }
                else if (handRank >= 45 && !(handRank > 49))
                {
                    amount = mediumBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[42] + amount;
                    player.SetAction(2, amount);
                    action = 27;
                }
                else if (handRank >= 50 && !(handRank > 54))
                {
                    amount = smallBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[50] + amount;
                    player.SetAction(2, amount);
                    action = 26;
                }
                else if (handRank >= 55 && handRank < 68)
                {
                    amount = mediumBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[45] + amount;
                    player.SetAction(2, amount);
                    action = 27;
                }
                else if (handRank >= 68 && handRank < 72)
                {
                    amount = mediumBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[19] + amount;
                    player.SetAction(2, amount);
                    action = 27;
                }
                else if (handRank >= 68 && !(handRank > 72))
                {
                    amount = smallBet;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[19] + amount;
                    player.SetAction(2, amount);
                    action = 26;
                }
                else
                {
                    // Any rank above 72 lands here. The fallback per seat is the same
                    // as on the flop and turn.
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[51];
                    if (player.GetSeat() == 2)
                    {
                        player.SetAction(1, 0);
                        action = 1;
                    }
                    else if (player.GetSeat() == 4)
                    {
                        amount = mediumBet;
                        player.SetAction(2, amount);
                        action = 2;
                    }
                    else
                    {
                        amount = player.GetAmountToCall();
                        player.SetAction(3, amount);
                        action = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged at error level and not rethrown, so the caller still
                // gets a return value.
                Trace.WriteLine(EventLevel.Error, v.bpr(7255) + ex.ToString());
            }

            // Returns 0 for a fold, or when an exception came before any stake was set. Otherwise
            // it returns the bet size or the amount to call.
            return amount;
        }
    }
}
