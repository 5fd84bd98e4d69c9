/*
 * Runs one betting round of a hold'em-style hand as a state object. BeginTurn opens a call dialog
 * for the human seat, and AfterPlayerAction applies the chosen call, raise or fold to pokerManager
 * and returns the next state; once the round is over, Continue returns either a showdown or an
 * open state. For a computer decision, ChooseBet maps the current game and numTurns to a street
 * number and passes control to the pre-flop, flop/turn or river routine. Each of those routines
 * grades the hand with GetBestHand and WinProbability, weighs the win chance against to_call
 * divided by the pot, and records a raise, call or fold on the player along with advice text.
 * raiseCount caps raises for each instance at the table limit, while the static lastBet carries
 * the chosen amount from the decision to the pot update.
 */
using System;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    /// <summary>
    /// Each instance keeps its own raiseCount and numTurns, so the raise cap counts only the raises
    /// applied through this instance.
    /// </summary>
    class TexasHoldBet : TexasHoldState
    {
        /// <summary>
        /// Raised only in AfterPlayerAction when a raise code reaches the pot; BeginTurn and every
        /// bet routine compare it with maxRaises to decide whether a raise is still allowed.
        /// </summary>
        protected int raiseCount;
        /// <summary>
        /// Read once from GetTableLimit in the constructor and stored as an int, so the cap stays
        /// fixed for the life of this instance.
        /// </summary>
        protected int maxRaises;
        /// <summary>
        /// Raw turn counter passed to the raise-size getters and to ShowCallDialog; ChooseBet and
        /// Continue turn it into a street number with a different offset for each game.
        /// </summary>
        protected int numTurns;

        /// <summary>
        /// raiseCount starts at zero, so a new betting state allows the full maxRaises raises.
        /// </summary>
        internal TexasHoldBet(ref PokerManager manager, ref Player currentPlayer, int turns) : base(manager, currentPlayer)
        {
            this.raiseCount = 0;
            this.maxRaises = pokerManager.GetTableLimit();
            this.numTurns = turns;
        }

        /// <summary>
        /// Adds nothing of its own; dealing is handled entirely by the base state.
        /// </summary>
        internal override void AfterDeal()
        {
            base.AfterDeal();
        }

        internal override void BeginTurn(ref int action)
        {
            // Only the player equal to AlsaNor.humanSeat chooses a bet here; any other player returns
            // without changing the dialog or waitingForInput.
            if (player.GetSeat() != AlsaNor.humanSeat)
            {
                return;
            }

            // ChooseBet runs for the human seat as well, so it fills adviceText and records a
            // suggested action on the player; its returned amount is discarded here because the
            // real amount comes later from GetUserCallResponse.
            ChooseBet(ref action);
            player.DescribeHand();

            // This uses the same chips-versus-owed test as ChooseBet, so whenever this branch is
            // taken ChooseBet has already set action to 1.
            bool cannot_cover = player.GetChips() < player.GetAmountToCall();
            if (cannot_cover)
            {
                AlsaNor.dialogType = DialogType.OPPONENT_FOLD;
            }
            else if (raiseCount < maxRaises)
            {
                // The raise option is offered only while raiseCount is below maxRaises; at the cap
                // the no-raise dialog is used instead.
                AlsaNor.dialogType = DialogType.PLAYER_RESPONSE;
            }
            else
            {
                AlsaNor.dialogType = DialogType.PLAYER_RESPONSE_NO_RAISE;
            }

            // Setting waitingForInput makes the next handling of this state return itself until the bet has
            // been resolved.
            waitingForInput = true;
            ShowCallDialog(numTurns);
        }

        /// <summary>
        /// Returns this for a call, for a raise, for any unknown code and while input is pending,
        /// and returns a new fold state on code 1. For example, if GetUserCallResponse gives -1,
        /// lastBet becomes -1, waitingForInput becomes true and this same state comes back without
        /// touching the pot.
        /// </summary>
        internal override HandState AfterPlayerAction(ref int action)
        {
            HandState t;
            // to_call is read before anything is applied, so the raise-to-call test below compares
            // against the amount owed when the action started.
            int to_call = player.GetAmountToCall();
            int seat = player.GetSeat();

            if (seat == AlsaNor.humanSeat)
            {
                // When the acting player is AlsaNor.humanSeat the amount comes from that player's input;
                // a negative result leaves waitingForInput set and the state returns itself so it waits for
                // input again.
                waitingForInput = (lastBet = GetUserCallResponse(ref action)) < 0;
            }
            else if (!waitingForInput)
            {
                // Only a non-human seat with no pending input gets a fresh decision; if
                // waitingForInput is still set for such a seat, lastBet keeps its earlier value
                // and the check below returns this.
                lastBet = ChooseBet(ref action);
            }

            // While waitingForInput is set nothing is applied to the pot and the same state is returned, so a
            // pending bet is never counted twice.
            if (waitingForInput)
            {
                return this;
            }

            // a raise of nothing is just a call
            if ((action == 5 || action == 26 || action == 27 || action == 28) && (lastBet == to_call || player.flagged))
            {
                // Any raise code whose amount equals to_call is rewritten to 4 so it is applied as
                // a call and does not use up one of the maxRaises raises; player.flagged forces the same
                // conversion of a raise once, to a call of the amount owed, and is then cleared.
                action = 4;
                lastBet = to_call;
                player.flagged = false;
            }

            // Code 4 is a call; 5, 26, 27 and 28 are raises of different sizes; 1 is a fold. Any
            // other code changes nothing and keeps this state.
            switch (action)
            {
                case 4:
                    // For a computer player, lastBet here equals to_call, because every call path
                    // in the bet routines returns to_call.
                    pokerManager.Call(seat, lastBet);
                    t = this;
                    break;
                case 5:
                case 26:
                case 27:
                case 28:
                    // raiseCount is raised before the pot update, and every raise code counts the
                    // same toward maxRaises whatever its size.
                    raiseCount++;
                    // lastBet is the full amount returned by a bet routine, which is the raise
                    // size plus to_call.
                    pokerManager.Raise(seat, lastBet);
                    t = this;
                    break;
                case 1:
                    pokerManager.Fold(seat);
                    // A fold ends this betting round, so a fold state replaces this one with waitingForInput
                    // cleared.
                    t = new TexasHoldFold(ref pokerManager, ref player) { waitingForInput = false };
                    break;
                default:
                    t = this;
                    break;
            }
            return t;
        }

        /// <summary>
        /// Converts numTurns to a street number: Texas Hold'em uses it as is, Omaha subtracts 2,
        /// and the Pineapple variants and TAHOE subtract 1. For example, Omaha with numTurns 7
        /// gives street 5 and goes to BetFlopTurn. Any game not listed keeps street 0 and bets 0
        /// with action unchanged.
        /// </summary>
        internal virtual int ChooseBet(ref int action)
        {
            int bet = 0;
            int street = 0;

            // A player who owes more than their chips folds at once with a bet of 0, before any
            // hand evaluation or advice text.
            if (player.GetAmountToCall() > player.GetChips())
            {
                player.SetAction(1, 0);
                action = 1;
                return 0;
            }

            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                    street = numTurns;
                    break;
                case Games.Omaha:
                    street = numTurns - 2;
                    break;
                case Games.Pineapple:
                case Games.CrazyPineapple:
                case Games.LAZY_PINEAPPLE:
                case Games.TAHOE:
                    street = numTurns - 1;
                    break;
                // Seven card stud picks a table directly from numTurns; any value outside 4 to 8
                // bets 0 without setting action.
                case Games.SevenCardStud:
                    switch (numTurns)
                    {
                        case 4:
                        case 5:
                            return BetPreFlop(ref action);
                        case 6:
                        case 7:
                            return BetFlopTurn(ref action);
                        case 8:
                            return BetRiver(ref action);
                        default:
                            return 0;
                    }
            }

            // Only streets 2, 5, 6 and 7 lead to a decision. Any other value, such as 3 or 4,
            // returns 0 and leaves action unchanged.
            switch (street)
            {
                case 2:
                    bet = BetPreFlop(ref action);
                    break;
                case 5:
                case 6:
                    bet = BetFlopTurn(ref action);
                    break;
                case 7:
                    bet = BetRiver(ref action);
                    break;
                default:
                    bet = 0;
                    break;
            }
            return bet;
        }

        /// <summary>
        /// Hand-strength bands are tested in a fixed order, and the lowest values come first and
        /// receive the big raise. Each band raises only while raiseCount is below maxRaises and the
        /// pot-odds test passes; otherwise it calls, and the final fallthrough folds except at seat
        /// 5.
        /// </summary>
        internal virtual int BetPreFlop(ref int action)
        {
            int seat = player.GetSeat();
            // All three raise sizes come from pokerManager for this seat and numTurns; which one
            // is used depends on the band the hand falls into.
            int small_raise = pokerManager.GetSmallRaise(seat, numTurns);
            int mid_raise = pokerManager.GetDoubleRaise(seat, numTurns);
            int big_raise = pokerManager.GetBigRaise(seat, numTurns);
            int hand_strength = 0;
            int low_rank = 0;
            int bet = 0;
            RANK_INFO ri = new RANK_INFO();
            int to_call = player.GetAmountToCall();
            HandValue handV = player.GetBestHand(ref ri, ref hand_strength, ref low_rank);
            double win_chance = handV.WinProbability(player.GetStage());
            // The win chance is stored on the player before any branch runs, so it is recorded
            // even when the player folds.
            player.SetWinChance(win_chance);
            double pot = AlsaNor.gameManager.Poker.GetPot();
            // The pot scales the threshold: with to_call 20 and a pot of 40 a raise needs
            // win_chance above 0.5, and with to_call 0 any positive win_chance counts as
            // aggressive. The division is in double, so a pot of 0 gives infinity or NaN instead
            // of throwing.
            bool aggressive = win_chance > to_call / pot;

            // Hands at 83 or below take the big raise (code 28) when allowed; otherwise they call
            // with hint 27.
            if (hand_strength <= 83)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    // The returned bet is the raise plus the amount to call, while player.SetAction records
                    // only the raise part.
                    bet = big_raise + to_call;
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[28], big_raise.ToString());
                    player.SetAction(5, big_raise);
                    action = 28;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 27);
            }

            // This band is checked before the strength bands at 85 and 87, so a hand where HasRank
            // reports both 14 and 13 takes it whatever its strength above 83.
            if (handV.HasRank(14) != 0u && handV.HasRank(13) != 0u)
            {
                // Seat 1 always just calls in this band and skips the raise test.
                if (player.GetSeat() == 1)
                {
                    return Call(ref action, to_call);
                }
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = small_raise + to_call;
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[3], small_raise.ToString());
                    player.SetAction(5, small_raise);
                    action = 26;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 4);
            }

            // Hands reaching this test are above 83 and did not pass the rank test above, so this
            // band covers strengths of 84 and 85.
            if (hand_strength <= 85)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[7], mid_raise.ToString());
                    // bet - to_call equals mid_raise, so the player records the raise part only,
                    // just as in the other raise branches.
                    player.SetAction(5, bet - to_call);
                    action = 27;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 8);
            }

            // Strengths above 85 pass through this RankAt test before the 86 to 87 band, and get
            // the mid raise with hints 10 and 11.
            if (handV.RankAt(2) > 9)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[10], mid_raise.ToString());
                    player.SetAction(5, bet - to_call);
                    action = 27;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 11);
            }

            if (hand_strength <= 87)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    // The raise hint is written before the seat check, so at seat 5 the player
                    // calls while adviceText still holds the raise text.
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[14], small_raise.ToString());
                    if (player.GetSeat() == 5)
                    {
                        return Call(ref action, to_call);
                    }
                    bet = small_raise + to_call;
                    player.SetAction(5, small_raise);
                    action = 26;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 15);
            }

            // A weak hand still calls when player.GetPlayStyle() is non-zero instead of folding.
            if (player.GetPlayStyle() != 0)
            {
                return Call(ref action, to_call);
            }

            // Hint 30 is set before the seat check, so it stays in place whether seat 5 calls or
            // another seat folds.
            AlsaNor.adviceText = AlsaNorStrategy.Hints[30];
            if (player.GetSeat() == 5)
            {
                bet = Call(ref action, to_call);
            }
            else
            {
                // A fold records the bet of 0 together with code 1.
                player.SetAction(1, bet);
                action = 1;
            }
            // player.flagged is cleared on both the fold and the call path so it cannot force the next
            // decision into a call.
            player.flagged = false;
            return bet;
        }

        /// <summary>
        /// Only mid_raise is used here, so every raise in this routine is code 27; the small and
        /// big raise getters are called but their results are discarded. Bands run in order: 68 to
        /// 79, then everything else up to 84, then flush and open-straight draws read from ri, and
        /// finally a fold.
        /// </summary>
        internal virtual int BetFlopTurn(ref int action)
        {
            int seat = player.GetSeat();
            pokerManager.GetSmallRaise(seat, numTurns);
            int mid_raise = pokerManager.GetDoubleRaise(seat, numTurns);
            pokerManager.GetBigRaise(seat, numTurns);
            int hand_strength = 0;
            int low_rank = 0;
            int bet = 0;
            RANK_INFO ri = new RANK_INFO();
            int to_call = player.GetAmountToCall();
            double pot = AlsaNor.gameManager.Poker.GetPot();
            HandValue handV = player.GetBestHand(ref ri, ref hand_strength, ref low_rank);
            double win_chance = handV.WinProbability(player.GetStage());
            player.SetWinChance(win_chance);
            bool aggressive = win_chance > to_call / pot;

            // Seat 1 calls throughout this band without trying to raise.
            if (hand_strength >= 68 && hand_strength <= 79)
            {
                if (player.GetSeat() == 1)
                {
                    return Call(ref action, to_call);
                }
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[22], mid_raise.ToString());
                    player.SetAction(5, bet - to_call);
                    action = 27;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 23);
            }

            // Hands reaching this test are below 68 or between 80 and 84. This raise branch sets
            // no adviceText, so whatever text was there before stays.
            if (hand_strength <= 84)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    player.SetAction(5, mid_raise);
                    action = 27;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 18);
            }

            // ri is filled by GetBestHand; draw counts above 3 are checked only for strengths
            // above 84.
            if (ri.flushDraw > 3)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[31], mid_raise.ToString());
                    player.SetAction(5, bet - to_call);
                    action = 27;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 32);
            }

            // As in the pre-flop routine, the raise hint is written before the seat check, so seat
            // 5 calls with the raise text showing.
            if (ri.openStraightDraw > 3)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[33], mid_raise.ToString());
                    if (player.GetSeat() == 5)
                    {
                        return Call(ref action, to_call);
                    }
                    bet = mid_raise + to_call;
                    player.SetAction(5, bet - to_call);
                    action = 27;
                    return bet;
                }
                return CallWithNote(ref action, to_call, 34);
            }

            // Nothing matched, so the player folds with a bet of 0; only seat 5 calls instead.
            AlsaNor.adviceText = AlsaNorStrategy.Hints[35];
            if (player.GetSeat() == 5)
            {
                bet = Call(ref action, to_call);
            }
            else
            {
                player.SetAction(1, bet);
                action = 1;
            }
            player.flagged = false;
            return bet;
        }

        /// <summary>
        /// The whole decision runs inside a try block. If any call throws, the error is logged and
        /// the bet reached so far is returned, which is 0 when the failure happens before a branch
        /// sets it. The branches form one else-if chain, so the first matching band decides the
        /// action.
        /// </summary>
        internal virtual int BetRiver(ref int action)
        {
            int seat = player.GetSeat();
            int small_raise = pokerManager.GetSmallRaise(seat, numTurns);
            int mid_raise = pokerManager.GetDoubleRaise(seat, numTurns);
            int big_raise = pokerManager.GetBigRaise(seat, numTurns);
            int hand_strength = 0;
            int low_rank = 0;
            int bet = 0;

            try
            {
                RANK_INFO ri = new RANK_INFO();
                int to_call = player.GetAmountToCall();
                double pot = AlsaNor.gameManager.Poker.GetPot();
                HandValue handV = player.GetBestHand(ref ri, ref hand_strength, ref low_rank);
                double win_chance = handV.WinProbability(player.GetStage());
                player.SetWinChance(win_chance);
                bool aggressive = win_chance > to_call / pot;
                // GetBestHand runs a second time and refills ri, hand_strength and low_rank; the
                // branches use these new values, while win_chance and aggressive come from the
                // first call.
                handV = player.GetBestHand(ref ri, ref hand_strength, ref low_rank);

                // This 55 to 59 band comes first, so the later 55 to 67 branch only sees values
                // from 60 to 67.
                if (hand_strength >= 55 && hand_strength <= 59)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = big_raise + to_call;
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[48], big_raise.ToString());
                        player.SetAction(5, big_raise);
                        action = 28;
                    }
                    else
                    {
                        bet = to_call;
                        if (raiseCount < maxRaises)
                        {
                            // At seat 4 the player makes a small raise even without the
                            // aggressive test.
                            if (player.GetSeat() == 4)
                            {
                                bet = small_raise + to_call;
                                player.SetAction(5, small_raise);
                                action = 26;
                            }
                            else
                            {
                                AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[49], to_call.ToString());
                                player.SetAction(4, bet);
                                action = 4;
                            }
                        }
                        else
                        {
                            AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[0], to_call.ToString());
                            player.SetAction(4, bet);
                            action = 4;
                        }
                    }
                }
                else if (hand_strength <= 36)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = big_raise + to_call;
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[37], big_raise.ToString());
                        player.SetAction(5, big_raise);
                        action = 28;
                    }
                    else
                    {
                        bet = to_call;
                        if (raiseCount < maxRaises)
                        {
                            if (player.GetSeat() == 4)
                            {
                                bet = small_raise + to_call;
                                player.SetAction(5, small_raise);
                                action = 26;
                            }
                            else
                            {
                                // This path reports bet, which equals to_call here, so the text
                                // matches the other call hints.
                                AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[38], bet.ToString());
                                player.SetAction(4, bet);
                                action = 4;
                            }
                        }
                        else
                        {
                            player.SetAction(4, bet);
                            action = 4;
                            AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[0], bet.ToString());
                        }
                    }
                }
                else if (hand_strength >= 37 && hand_strength <= 44)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = mid_raise + to_call;
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[40], mid_raise.ToString());
                        player.SetAction(5, bet - to_call);
                        action = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref action, to_call, 41);
                    }
                }
                else if (hand_strength >= 45 && hand_strength <= 49)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = mid_raise + to_call;
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[43], mid_raise.ToString());
                        player.SetAction(5, bet - to_call);
                        action = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref action, to_call, 44);
                    }
                }
                else if (hand_strength >= 68 && hand_strength < 72)
                {
                    if (player.GetSeat() == 5)
                    {
                        bet = Call(ref action, to_call);
                    }
                    else if (raiseCount < maxRaises && aggressive)
                    {
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[20], mid_raise.ToString());
                        bet = mid_raise + to_call;
                        player.SetAction(5, bet - to_call);
                        action = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref action, to_call, 21);
                    }
                }
                else if (hand_strength >= 55 && hand_strength < 68)
                {
                    if (player.GetSeat() == 5)
                    {
                        bet = Call(ref action, to_call);
                    }
                    else if (player.GetSeat() == 4)
                    {
                        bet = small_raise + to_call;
                        player.SetAction(5, small_raise);
                        action = 26;
                    }
                    else if (raiseCount < maxRaises && aggressive)
                    {
                        bet = mid_raise + to_call;
                        // The hint here reports bet, which is the raise plus to_call, whereas the
                        // other raise hints report only the raise size.
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[46], bet.ToString());
                        player.SetAction(5, bet - to_call);
                        action = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref action, to_call, 47);
                    }
                }
                else if (hand_strength >= 50 && hand_strength <= 54)
                {
                    if (player.GetSeat() == 5 || player.GetSeat() == 1)
                    {
                        bet = Call(ref action, to_call);
                    }
                    else if (raiseCount < maxRaises)
                    {
                        AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[52], small_raise.ToString());
                        bet = small_raise + to_call;
                        player.SetAction(5, small_raise);
                        action = 26;
                    }
                    else
                    {
                        bet = CallWithNote(ref action, to_call, 53);
                    }
                }
                else
                {
                    // Strengths that fall in no band, such as 85 to 100, call only at
                    // seat 5; every other case folds with a bet of 0.
                    if (hand_strength < 101 && player.GetSeat() == 5)
                    {
                        bet = Call(ref action, to_call);
                    }
                    else
                    {
                        AlsaNor.adviceText = AlsaNorStrategy.Hints[54];
                        player.SetAction(1, bet);
                        action = 1;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text is logged and the catch falls through, so bet, action and
                // adviceText keep whatever values they had reached before the failure.
                Trace.WriteLine(EventLevel.Error, v.bpr(7265) + e.ToString());
            }
            return bet;
        }

        /// <summary>
        /// This is the shared final step for every call path. It leaves adviceText untouched, so
        /// callers that want a hint must set it first.
        /// </summary>
        private int Call(ref int action, int to_call)
        {
            // Records code 4 with the call amount, sets action to 4 and returns the amount, so callers
            // get the call as their bet.
            player.SetAction(4, to_call);
            action = 4;
            return to_call;
        }

        /// <summary>
        /// note picks the hint only while raises remain; at the cap hint 0 is used. For example,
        /// with raiseCount 3, maxRaises 3 and to_call 20, the advice becomes Hints[0] followed by
        /// "20".
        /// </summary>
        private int CallWithNote(ref int action, int to_call, int note)
        {
            if (raiseCount < maxRaises)
            {
                AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[note], to_call.ToString());
            }
            else
            {
                AlsaNor.adviceText = string.Concat(AlsaNorStrategy.Hints[0], to_call.ToString());
            }
            return Call(ref action, to_call);
        }

        /// <summary>
        /// Uses the same street offsets as ChooseBet. Street 7, or Seven Card Stud at numTurns 8,
        /// leads to the showdown; anything else opens the next stage with the same numTurns. For
        /// example, Pineapple at numTurns 8 gives street 7 and the showdown, while Omaha at
        /// numTurns 8 gives street 6 and an open state.
        /// </summary>
        internal override HandState Continue()
        {
            int street = 0;

            switch (AlsaNor.CurrentGame)
            {
                case Games.TexasHoldem:
                    street = numTurns;
                    break;
                case Games.Pineapple:
                case Games.CrazyPineapple:
                case Games.LAZY_PINEAPPLE:
                case Games.TAHOE:
                    street = numTurns - 1;
                    break;
                case Games.Omaha:
                    street = numTurns - 2;
                    break;
            }

            if (street == 7 || (AlsaNor.CurrentGame == Games.SevenCardStud && numTurns == 8))
            {
                return new TexasHoldShowDown(ref pokerManager, ref player);
            }
            return new TexasHoldOpen(ref pokerManager, ref player, numTurns);
        }

        /// <summary>
        /// Static, so one value is shared by every betting state. AfterPlayerAction writes it
        /// before applying a call or raise, and its value survives into the next call.
        /// </summary>
        protected static int lastBet = 0;
    }
}
