/*
 * Runs one betting turn of a hold'em hand for a single seat. For the human seat it shows a call or
 * check dialog and reads the reply; for computer seats it picks an action from hand strength, seat
 * and pot odds. BeginTurn opens the prompt, AfterPlayerAction turns the chosen action code into a
 * fold, check, call or raise on the manager and returns the next state, and Continue hands over to
 * an open state. The static lastBet carries the chosen amount from the decision step to the
 * manager call.
 */
namespace AlsaNor
{
    class TexasBlindBet : TexasHoldState
    {
        protected int raiseCount;
        protected int initialBet;
        /// <summary>
        /// Static, so every instance shares one value. It holds the amount from the latest decision
        /// or dialog reply, and a negative reply means the dialog has not been answered yet.
        /// </summary>
        protected static int lastBet = 0;
        /// <summary>
        /// Passed to the manager's raise-size getters and to the dialogs, and handed on to every
        /// state this one creates.
        /// </summary>
        protected int betRound;

        internal TexasBlindBet(ref PokerManager pokerManager, ref Player currentPlayer, int round)
            : base(pokerManager, currentPlayer)
        {
            raiseCount = 0;
            initialBet = pokerManager.GetCurrentBet();
            betRound = round;
        }


        internal override void AfterDeal()
        {
            base.AfterDeal();
        }

        internal override HandState CardDealt(int rank, int suit)
        {
            // Each dealt card advances the round counter, so the raise sizes asked of the manager
            // depend on how many cards have been dealt.
            betRound++;
            return this;
        }


        internal override void BeginTurn(ref int action)
        {
            int toCall = player.GetAmountToCall();
            // Only the human seat gets a dialog. Computer seats decide later in AfterPlayerAction.
            if (player.GetSeat() != AlsaNor.humanSeat) return;
            // DecideBet runs for the human seat too. Its amount is discarded here, but it sets the
            // advice text and the player's recorded action before the dialog opens.
            DecideBet(ref action);
            player.DescribeHand();
            AlsaNor.dialogType = DialogType.PlayerAction;
            // Makes AfterPlayerAction read the dialog reply instead of deciding for the seat.
            waitingForInput = true;
            bool mustCall = (toCall != 0);
            if (mustCall)
            {
                ShowCallDialog(betRound);
            }
            else
            {
                ShowCheckDialog(betRound);
            }
        }

        internal override HandState AfterPlayerAction(ref int action)
        {
            int toCall = player.GetAmountToCall();
            // The human seat reads the reply matching the dialog BeginTurn chose; a negative reply
            // keeps waitingForInput true. A computer seat decides only when no input is pending.
            if (player.GetSeat() == AlsaNor.humanSeat)
            {
                if (toCall != 0)
                    waitingForInput = (lastBet = GetUserCallResponse(ref action)) < 0;
                else
                    waitingForInput = (lastBet = GetUserCheckResponse(ref action)) < 0;
            }
            else if (!waitingForInput)
            {
                lastBet = DecideBet(ref action);
            }
            // While input is pending the same state is returned, so the caller polls it again.
            if (waitingForInput)
                return this;
            // A raise whose amount equals the amount to call is treated as a call. For example,
            // with 20 to call, a small raise of 0 gives lastBet 20 and action 26, which becomes 4.
            if ((action == 5 || action == 26 || action == 27 || action == 28) && lastBet == toCall)
                action = 4;
            // A human call with nothing to call becomes a check.
            if (player.GetSeat() == AlsaNor.humanSeat && action == 4 && toCall == 0)
                action = 3;
            // Codes 2, 5, 26, 27 and 28 all raise. Any code not listed leaves the hand in this
            // state.
            switch (action)
            {
                case 1:
                    {
                        pokerManager.Fold(player.GetSeat());
                        // Clearing waitingForInput keeps the new state from blocking on input that
                        // belongs to this one.
                        return new TexasHoldFold(ref pokerManager, ref player) { waitingForInput = false };
                    }
                case 3:
                    {
                        pokerManager.Check(player.GetSeat());
                        // A check keeps this state rather than moving to a bet state.
                        return this;
                    }
                case 4:
                    {
                        pokerManager.Call(player.GetSeat(), lastBet);
                        return new TexasHoldBet(ref pokerManager, ref player, betRound) { waitingForInput = false };
                    }
                case 2:
                case 5:
                case 26:
                case 27:
                case 28:
                    {
                        // The amount is whatever the decision returned. From DecideFacingBet that
                        // already includes the amount to call; from DecideOpening it is the raise
                        // alone.
                        pokerManager.Raise(player.GetSeat(), lastBet);
                        return new TexasHoldBet(ref pokerManager, ref player, betRound) { waitingForInput = false };
                    }
                default:
                    return this;
            }
        }

        /// <summary>
        /// Takes the forced cases before the strategy. Facing 50 with 30 chips the seat folds
        /// (action 1, amount 0); with nothing to call and fewer chips than the small bet it checks.
        /// </summary>
        internal virtual int DecideBet(ref int action)
        {
            int toCall = player.GetAmountToCall();
            if (toCall != 0)
            {
                if (player.GetAmountToCall() > player.GetChips())
                {
                    player.SetAction(1, 0);
                    action = 1;
                    return 0;
                }
                return DecideFacingBet(ref action);
            }
            if (pokerManager.GetSmallBet() > player.GetChips())
            {
                player.SetAction(3, 0);
                action = 3;
                return 0;
            }
            return DecideOpening(ref action);
        }

        /// <summary>
        /// Tiers are tested in order, so a strength of 80 takes the first branch even when the hand
        /// also holds ranks 14 and 13. Seat 5 raises less in the top tiers and checks in the lower
        /// ones. The return value is the raise size, or 0 on a check.
        /// </summary>
        internal virtual int DecideOpening(ref int action)
        {
            int seat = player.GetSeat();
            int smallRaise = pokerManager.GetSmallRaise(seat, betRound);
            int mediumRaise = pokerManager.GetDoubleRaise(seat, betRound);
            int largeRaise = pokerManager.GetBigRaise(seat, betRound);
            int strength = 0;
            int lowRank = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = player.GetBestHand(ref rankInfo, ref strength, ref lowRank);
            // The chance is stored on the player; this method does not read it again.
            double winChance = hand.WinProbability(player.GetStage());
            player.SetWinChance(winChance);

            if (strength <= 83)
            {
                if (seat == 5)
                {
                    amount = mediumRaise;
                    player.SetAction(5, amount);
                    action = 27;
                }
                else
                {
                    amount = largeRaise;
                    player.SetAction(5, largeRaise);
                    action = 28;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[28] + amount;
                }
            }
            else if (hand.HasRank(14) != 0 && hand.HasRank(13) != 0)
            {
                if (seat == 5)
                {
                    amount = smallRaise;
                    player.SetAction(5, amount);
                    action = 26;
                }
                else
                {
                    amount = largeRaise;
                    player.SetAction(5, largeRaise);
                    action = 28;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[3] + amount;
                }
            }
            else if (strength <= 85)
            {
                // Seat 1 checks in this tier instead of raising.
                if (seat == 1)
                {
                    amount = 0;
                    player.SetAction(12, amount);
                    action = 3;
                }
                else if (seat == 5)
                {
                    amount = smallRaise;
                    player.SetAction(5, amount);
                    action = 26;
                }
                else
                {
                    amount = mediumRaise;
                    player.SetAction(5, amount);
                    action = 27;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[7] + amount;
                }
            }
            else if (hand.RankAt(2) > 9)
            {
                if (seat == 5)
                {
                    player.SetAction(12, 0);
                    action = 3;
                }
                else
                {
                    amount = mediumRaise;
                    player.SetAction(5, amount);
                    action = 27;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[10] + amount;
                }
            }
            else if (strength <= 87)
            {
                if (seat == 5)
                {
                    amount = 0;
                    player.SetAction(12, amount);
                    action = 3;
                }
                else
                {
                    amount = smallRaise;
                    player.SetAction(5, amount);
                    action = 26;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[14] + amount;
                }
            }
            else
            {
                AlsaNor.adviceText = AlsaNorStrategy.Hints[12];
                player.SetAction(12, amount);
                action = 3;
            }
            return amount;
        }

        /// <summary>
        /// Whenever it raises, the returned amount is the raise plus the amount to call, while
        /// SetAction records only the raise. A call returns the amount to call and a fold returns
        /// 0.
        /// </summary>
        internal virtual int DecideFacingBet(ref int action)
        {
            int seat = player.GetSeat();
            int smallRaise = pokerManager.GetSmallRaise(seat, betRound);
            int largeRaise = pokerManager.GetBigRaise(seat, betRound);
            int strength = 0;
            int lowRank = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            int toCall = player.GetAmountToCall();
            HandValue hand = player.GetBestHand(ref rankInfo, ref strength, ref lowRank);
            double winChance = hand.WinProbability(player.GetStage());
            player.SetWinChance(winChance);
            // The pot is read from AlsaNor.gameManager.Poker, not from the pokerManager field.
            double pot = AlsaNor.gameManager.Poker.GetPot();
            // Integer toCall divided by a double gives a double threshold. For example, with 20 to
            // call and a pot of 100 the threshold is 0.2, so a 0.25 win chance counts as
            // good odds.
            bool goodOdds = winChance > toCall / pot;

            if (strength <= 83)
            {
                if (goodOdds)
                {
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[28] + largeRaise;
                    // For example, with a large raise of 40 and 20 to call, the returned amount is
                    // 60 and the recorded raise is 40.
                    amount = largeRaise + toCall;
                    player.SetAction(5, largeRaise);
                    action = 28;
                }
                else
                {
                    amount = toCall;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[27] + toCall;
                    player.SetAction(4, amount);
                    action = 4;
                }
            }
            else if (hand.HasRank(14) != 0 && hand.HasRank(13) != 0)
            {
                if (goodOdds)
                {
                    amount = smallRaise + toCall;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[3] + smallRaise;
                    player.SetAction(5, smallRaise);
                    action = 26;
                }
                else
                {
                    amount = toCall;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[4] + toCall;
                    player.SetAction(4, toCall);
                    action = 4;
                }
            }
            else if (strength <= 85)
            {
                // Seats 1 and 5 call in this tier whatever the odds.
                if (seat == 1 || seat == 5)
                {
                    amount = toCall;
                    player.SetAction(4, amount);
                    action = 4;
                }
                else if (goodOdds)
                {
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[7] + smallRaise;
                    amount = smallRaise + toCall;
                    player.SetAction(5, amount - toCall);
                    action = 26;
                }
                else
                {
                    amount = toCall;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[8] + toCall;
                    player.SetAction(4, toCall);
                    action = 4;
                }
            }
            else if (hand.RankAt(2) > 9)
            {
                if (goodOdds)
                {
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[10] + smallRaise;
                    // With good odds, seat 5 still only calls; the advice text is set before the
                    // seat check either way.
                    if (seat == 5)
                    {
                        amount = toCall;
                        player.SetAction(4, amount);
                        action = 4;
                    }
                    else
                    {
                        amount = smallRaise + toCall;
                        player.SetAction(5, amount - toCall);
                        action = 26;
                    }
                }
                else
                {
                    amount = toCall;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[11] + toCall;
                    player.SetAction(4, toCall);
                    action = 4;
                }
            }
            else if (strength <= 87)
            {
                if (goodOdds)
                {
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[14] + smallRaise;
                    if (seat == 5)
                    {
                        amount = toCall;
                        player.SetAction(4, amount);
                        action = 4;
                    }
                    else
                    {
                        amount = smallRaise + toCall;
                        player.SetAction(5, smallRaise);
                        action = 26;
                    }
                }
                else
                {
                    amount = toCall;
                    AlsaNor.adviceText = AlsaNorStrategy.Hints[15] + toCall;
                    player.SetAction(4, toCall);
                    action = 4;
                }
            }
            else
            {
                AlsaNor.adviceText = AlsaNorStrategy.Hints[30];
                player.SetAction(1, amount);
                action = 1;
            }
            return amount;
        }

        internal override HandState Continue()
        {
            // The new open state starts from the current round count, so cards dealt while in this
            // state carry over.
            return new TexasHoldOpen(ref pokerManager, ref player, betRound);
        }
    }
}
