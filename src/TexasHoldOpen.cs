using System;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    /// <summary>
    /// Betting-round state for one player. It keeps its own round counter, which the game type maps
    /// onto a street before the computer player decides.
    /// </summary>
    class TexasHoldOpen : TexasHoldState
    {
        protected int round;

        internal TexasHoldOpen(ref PokerManager manager, ref Player player, int startRound) : base(manager, player)
        {
            round = startRound;
        }

        internal override void __n54f6c2c8befae0d0c8ac7725()
        {
            base.__n54f6c2c8befae0d0c8ac7725();

            return;
        }

        internal override void __n50a0f223bb57b1cd177bbcc7(ref int action)
        {
            bool isCurrent = (kd.__n8cd7613cbba05ca501511efb() == AlsaNor.da);

            if (isCurrent)
            {
                DecideAction(ref action);
                kd.bwh();
                kb = true;
                __nc1f2b4b3c8d9f1c2cb5cc969(round);
            }
        }

        /// <summary>
        /// Static, so one value is shared by every instance. It holds the last decision of
        /// whichever player moved most recently.
        /// </summary>
        protected static int playerDecision = 0;

        internal override HandState __na6e6d93557fd8f8dac766a7b(ref int action)
        {
            if (kd.__n8cd7613cbba05ca501511efb() == AlsaNor.da)
            {
                // A negative result keeps kb set, so the method returns this state and waits
                // instead of switching.
                playerDecision = __n9c9f2ae96c0bbc0f4f78bd46(ref action);
                kb = playerDecision < 0;
            }
            else if (kb == false)
            {
                playerDecision = DecideAction(ref action);
                // Sets kd.axe when action 3 comes with a zero decision and RU_DOUBLE_BONUS is off,
                // or with a nonzero decision and RU_DOUBLE_BONUS is on.
                if ((playerDecision == 0 && action == 3 && !AlsaNor.fd.io(RULES.RU_DOUBLE_BONUS))
                    || (playerDecision != 0 && action == 3 && AlsaNor.fd.io(RULES.RU_DOUBLE_BONUS)))
                {
                    kd.axe = true;
                }
            }

            // While kb is true the state never changes, whatever the action code.
            if (kb == true)
            {
                return this;
            }

            // Action 1 leads to the fold state. Actions 2, 26, 27 and 28 lead to the bet state
            // with the same round. Action 3 and any other code stay here.
            switch (action)
            {
                case 1:
                    kc.__n134754371a27225b03fea874(kd.__n8cd7613cbba05ca501511efb());
                    return new TexasHoldFold(ref kc, ref kd)
                    {
                        kb = false
                    };
                case 2:
                case 26:
                case 27:
                case 28:
                    kc.__n5c328662f5e153059e07f17f(kd.__n8cd7613cbba05ca501511efb(), playerDecision);
                    return new TexasHoldBet(ref kc, ref kd, round)
                    {
                        kb = false
                    };
                case 3:
                    kc.__n0a33920c81331508f7339517(kd.__n8cd7613cbba05ca501511efb());
                    return this;
                default:
                    return this;
            }
        }

        internal override HandState __nbc4142b606ddbf000b649052(int action, int amount)
        {
            // Only the round counter moves on. The state object is reused, so DecideAction sees
            // the next street on the next call.
            round++;
            return this;
        }

        internal override HandState __n5caa7590fe6c77b43b244ca8(int action, int amount)
        {
            return new TexasHoldBet(ref kc, ref kd, round);
        }

        /// <summary>
        /// Returns the stake and writes the action code through the ref argument. It returns 0 for
        /// any round that maps to no street.
        /// </summary>
        internal virtual int DecideAction(ref int action)
        {
            int street = 0;

            // When kc.lu() exceeds kd.__nbd382e595cf2cea09881fd52(), no hand is rated. The result
            // is action 3 with a zero stake.
            if (kc.lu() > kd.__nbd382e595cf2cea09881fd52())
            {
                kd.ayj(3, 0);
                action = 3;
                return 0;
            }

            // Each game counts rounds from a different start, so the offset brings them to one
            // street numbering. Example: CASINO_HOLDEM at round 3 gives street 2, the pre-flop
            // branch.
            Games game = AlsaNor.cu;
            switch (game)
            {
                case Games.TEXAS_HOLDEM:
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
                // The tournament maps its rounds directly and returns from here, skipping the
                // street switch below.
                case Games.HOLDEM_TOURNAMENT:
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

            // A game not listed above leaves street at 0 and falls to the default, returning 0
            // with action untouched.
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
        /// The checks run in a fixed order, and the first match sets the action, the stake and the
        /// hint. Reordering them changes which hint and stake a hand gets.
        /// </summary>
        internal virtual int PreFlopAction(ref int action)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            int smallBet = kc.lq(player, round);
            int mediumBet = kc.lr(player, round);
            int largeBet = kc.ls(player, round);
            int handRank = 0;
            int handInfo = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = kd.ayj(ref rankInfo, ref handRank, ref handInfo);
            double strength = hand.bwf(kd.aym());
            kd.ayj(strength);
            // Rank 83 or below takes the top branch before any card checks, even for hands that
            // would also match the checks below.
            bool topHand = handRank <= 83;

            if (topHand)
            {
                // In every betting branch, the player value 5 gets one size smaller than the
                // others. Here that is medium instead of large.
                if (kd.__n8cd7613cbba05ca501511efb() == 5)
                {
                    amount = mediumBet;
                    action = 27;
                }
                else
                {
                    amount = largeBet;
                    action = 28;
                }
                AlsaNor.du = AlsaNorStrategy.bbj[29] + amount;
                kd.ayj(2, amount);
                return amount;
            }

            if (hand.bwd(14) == 2)
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 5)
                {
                    amount = mediumBet;
                    action = 27;
                }
                else
                {
                    amount = largeBet;
                    action = 28;
                }
                AlsaNor.du = AlsaNorStrategy.bbj[1] + amount;
                kd.ayj(2, amount);
                return amount;
            }

            if (hand.bwd(14) != 0 && hand.bwd(13) != 0)
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 5)
                {
                    amount = mediumBet;
                    action = 27;
                }
                else
                {
                    amount = largeBet;
                    action = 28;
                }
                AlsaNor.du = AlsaNorStrategy.bbj[2] + amount;
                kd.ayj(2, amount);
                return amount;
            }

            // Reached only with handRank above 83. The ranks 84 and 85 therefore land here.
            if (!(handRank > 85))
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 5)
                {
                    amount = smallBet;
                    action = 26;
                }
                else
                {
                    amount = mediumBet;
                    action = 27;
                }
                AlsaNor.du = AlsaNorStrategy.bbj[6] + amount;
                kd.ayj(2, amount);
                return amount;
            }

            if (hand.awr(2) > 9)
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 5)
                {
                    amount = smallBet;
                    action = 26;
                }
                else
                {
                    amount = mediumBet;
                    action = 27;
                }
                AlsaNor.du = AlsaNorStrategy.bbj[9] + amount;
                kd.ayj(2, amount);
                return amount;
            }

            // For ranks 86 and 87, player value 5 takes action 3 with amount still 0. Other player
            // values bet small.
            if (!(handRank > 87))
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 5)
                {
                    kd.ayj(3, amount);
                    action = 3;
                }
                else
                {
                    amount = smallBet;
                    action = 26;
                    kd.ayj(2, amount);
                }
                AlsaNor.du = AlsaNorStrategy.bbj[13] + amount;
                return amount;
            }

            // Only under RU_DOUBLE_BONUS can player value 4 still bet small with a rank up to 92.
            // Everyone else takes action 3 with a zero stake.
            if (AlsaNor.fd.io(RULES.RU_DOUBLE_BONUS))
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 4 && !(handRank > 92))
                {
                    amount = smallBet;
                    kd.ayj(2, amount);
                    action = 26;
                }
                else
                {
                    AlsaNor.du = AlsaNorStrategy.bbj[12];
                    kd.ayj(3, amount);
                    action = 3;
                }
                return amount;
            }

            AlsaNor.du = AlsaNorStrategy.bbj[12];
            kd.ayj(3, amount);
            action = 3;
            return amount;
        }

        /// <summary>
        /// Rank 92 or below bets medium. Otherwise a value above 3 in rankInfo.apa or rankInfo.aoz
        /// also bets medium, and both share hint 24.
        /// </summary>
        internal virtual int FlopAction(ref int action)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            int smallBet = kc.lq(player, round);
            int mediumBet = kc.lr(player, round);
            int largeBet = kc.ls(player, round);
            int handRank = 0;
            int handInfo = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = kd.ayj(ref rankInfo, ref handRank, ref handInfo);
            double strength = hand.bwf(kd.aym());
            kd.ayj(strength);

            if (handRank <= 92)
            {
                amount = mediumBet;
                AlsaNor.du = AlsaNorStrategy.bbj[5] + amount;
                kd.ayj(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.apa > 3)
            {
                amount = mediumBet;
                AlsaNor.du = AlsaNorStrategy.bbj[24] + amount;
                kd.ayj(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.aoz > 3)
            {
                amount = mediumBet;
                AlsaNor.du = AlsaNorStrategy.bbj[24] + amount;
                kd.ayj(2, amount);
                action = 27;
                return amount;
            }

            // The hint is set before the branch, so all three fallback actions share hint 26.
            AlsaNor.du = AlsaNorStrategy.bbj[26];
            // Player value 2 folds, player value 4 bets medium with action 2, and any other player
            // takes action 3 with the amount from kd.
            if (kd.__n8cd7613cbba05ca501511efb() == 2)
            {
                kd.ayj(1, 0);
                action = 1;
                return amount;
            }

            if (kd.__n8cd7613cbba05ca501511efb() == 4)
            {
                amount = mediumBet;
                kd.ayj(2, amount);
                action = 2;
                return amount;
            }

            amount = kd.__n18ee7070c1f0d51074705149();
            kd.ayj(3, amount);
            action = 3;
            return amount;
        }

        /// <summary>
        /// This has the same structure as FlopAction, but the first bet threshold is 83 instead of
        /// 92 and it uses hint 29.
        /// </summary>
        internal virtual int TurnAction(ref int action)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            int smallBet = kc.lq(player, round);
            int mediumBet = kc.lr(player, round);
            int largeBet = kc.ls(player, round);
            int handRank = 0;
            int handInfo = 0;
            int amount = 0;
            RANK_INFO rankInfo = new RANK_INFO();
            HandValue hand = kd.ayj(ref rankInfo, ref handRank, ref handInfo);
            double strength = hand.bwf(kd.aym());
            kd.ayj(strength);

            if (handRank <= 83)
            {
                amount = mediumBet;
                AlsaNor.du = AlsaNorStrategy.bbj[29] + amount;
                kd.ayj(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.apa > 3)
            {
                amount = mediumBet;
                AlsaNor.du = AlsaNorStrategy.bbj[24] + amount;
                kd.ayj(2, amount);
                action = 27;
                return amount;
            }

            if (rankInfo.aoz > 3)
            {
                amount = mediumBet;
                AlsaNor.du = AlsaNorStrategy.bbj[24] + amount;
                kd.ayj(2, amount);
                action = 27;
                return amount;
            }

            AlsaNor.du = AlsaNorStrategy.bbj[26];
            if (kd.__n8cd7613cbba05ca501511efb() == 2)
            {
                kd.ayj(1, 0);
                action = 1;
                return amount;
            }

            if (kd.__n8cd7613cbba05ca501511efb() == 4)
            {
                amount = mediumBet;
                kd.ayj(2, amount);
                action = 2;
                return amount;
            }

            amount = kd.__n18ee7070c1f0d51074705149();
            kd.ayj(3, amount);
            action = 3;
            return amount;
        }

        /// <summary>
        /// The rank is read without the returned HandValue, and the strength is recorded as 0
        /// rather than computed.
        /// </summary>
        internal virtual int RiverAction(ref int action)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            int smallBet = kc.lq(player, round);
            int mediumBet = kc.lr(player, round);
            int largeBet = kc.ls(player, round);
            int handRank = 0;
            int handInfo = 0;
            int amount = 0;

            // If anything in here throws, the error is traced and whatever amount was set so far
            // is returned. The action may be left as the caller passed it.
            try
            {
                RANK_INFO rankInfo = new RANK_INFO();
                kd.ayj(ref rankInfo, ref handRank, ref handInfo);
                kd.ayj(0d);

                // This range is tested first, so ranks 55 to 59 always bet large with hint 48. The
                // later 55 to 66 branch therefore only ever sees 60 to 66.
                if (handRank >= 55 && !(handRank > 59))
                {
                    amount = largeBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[48] + amount;
                    kd.ayj(2, amount);
                    action = 28;
                }
                else if (!(handRank > 36))
                {
                    amount = largeBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[36] + amount;
                    kd.ayj(2, amount);
                    action = 28;
                }
                else if (handRank >= 37 && !(handRank > 44))
                {
                    amount = mediumBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[39] + amount;
                    kd.ayj(2, amount);
                    action = 27;
                }
                else if (handRank >= 45 && !(handRank > 49))
                {
                    amount = mediumBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[42] + amount;
                    kd.ayj(2, amount);
                    action = 27;
                }
                else if (handRank >= 50 && !(handRank > 54))
                {
                    amount = smallBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[50] + amount;
                    kd.ayj(2, amount);
                    action = 26;
                }
                else if (handRank >= 55 && handRank < 67)
                {
                    amount = mediumBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[45] + amount;
                    kd.ayj(2, amount);
                    action = 27;
                }
                else if (handRank >= 68 && handRank < 72)
                {
                    amount = mediumBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[19] + amount;
                    kd.ayj(2, amount);
                    action = 27;
                }
                else if (handRank >= 68 && !(handRank > 72))
                {
                    amount = smallBet;
                    AlsaNor.du = AlsaNorStrategy.bbj[19] + amount;
                    kd.ayj(2, amount);
                    action = 26;
                }
                else
                {
                    // Any rank above 72, or exactly 67, lands here. The fallback per player value
                    // is the same as on the flop and turn.
                    AlsaNor.du = AlsaNorStrategy.bbj[51];
                    if (kd.__n8cd7613cbba05ca501511efb() == 2)
                    {
                        kd.ayj(1, 0);
                        action = 1;
                    }
                    else if (kd.__n8cd7613cbba05ca501511efb() == 4)
                    {
                        amount = mediumBet;
                        kd.ayj(2, amount);
                        action = 2;
                    }
                    else
                    {
                        amount = kd.__n18ee7070c1f0d51074705149();
                        kd.ayj(3, amount);
                        action = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.bod(EventLevel.Error, v.bpr(7255) + ex.ToString());
            }

            return amount;
        }
    }
}
