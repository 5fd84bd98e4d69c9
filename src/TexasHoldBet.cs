using System;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    class TexasHoldBet : TexasHoldState
    {
        protected int raiseCount;
        protected int maxRaises;
        protected int numTurns;

        internal TexasHoldBet(ref PokerManager po, ref Player pp, int num_turns) : base(ref po, ref pp)
        {
            this.raiseCount = 0;
            this.maxRaises = kc.lw();
            this.numTurns = num_turns;
        }

        internal override void __n54f6c2c8befae0d0c8ac7725()
        {
            base.__n54f6c2c8befae0d0c8ac7725();
        }

        internal override void __n50a0f223bb57b1cd177bbcc7(ref int ld)
        {
            // Only the player equal to AlsaNor.da chooses a bet here; any other player returns
            // without changing the dialog or kb.
            if (kd.__n8cd7613cbba05ca501511efb() != AlsaNor.da)
            {
                return;
            }

            ChooseBet(ref ld);
            kd.bwh();

            // If the amount to call exceeds what the player has, the dialog offers only the fold
            // outcome; otherwise the raise option is shown only while raises remain.
            bool cannot_cover = kd.__nbd382e595cf2cea09881fd52() < kd.__n18ee7070c1f0d51074705149();
            if (cannot_cover)
            {
                AlsaNor.db = DialogType.OPPONENT_FOLD;
            }
            else if (raiseCount < maxRaises)
            {
                AlsaNor.db = DialogType.PLAYER_RESPONSE;
            }
            else
            {
                AlsaNor.db = DialogType.PLAYER_RESPONSE_NO_RAISE;
            }

            // Setting kb makes the next handling of this state return itself until the bet has
            // been resolved.
            kb = true;
            __n3750e03a0135a49769112a84(numTurns);
        }

        internal override HandState __na6e6d93557fd8f8dac766a7b(ref int ld)
        {
            HandState t;
            int to_call = kd.__n18ee7070c1f0d51074705149();
            int player = kd.__n8cd7613cbba05ca501511efb();

            if (player == AlsaNor.da)
            {
                // When the acting player is AlsaNor.da the amount comes from that player's input;
                // a negative result leaves kb set and the state returns itself so it waits for
                // input again.
                kb = (lastBet = __n258cf5fc0db750e348b7ab62(ref ld)) < 0;
            }
            else if (!kb)
            {
                lastBet = ChooseBet(ref ld);
            }

            // While kb is set nothing is applied to the pot and the same state is returned, so a
            // pending bet is never counted twice.
            if (kb)
            {
                return this;
            }

            // a raise of nothing is just a call
            if ((ld == 5 || ld == 26 || ld == 27 || ld == 28) && lastBet == to_call || kd.axe)
            {
                // Any raise code whose amount equals to_call is rewritten to 4 so it is applied as
                // a call and does not use up one of the maxRaises raises; kd.axe forces the same
                // conversion once and is then cleared.
                ld = 4;
                kd.axe = false;
            }

            switch (ld)
            {
                case 4:
                    kc.__n63af4b98098c7671d356ce63(player, lastBet);
                    t = this;
                    break;
                case 5:
                case 26:
                case 27:
                case 28:
                    // Only raise codes 5, 26, 27 and 28 increase raiseCount, which every raise
                    // branch compares against maxRaises.
                    raiseCount++;
                    kc.__nab4a78e7d170a1d5a43d304d(player, lastBet);
                    t = this;
                    break;
                case 1:
                    kc.__n134754371a27225b03fea874(player);
                    // A fold ends this betting round, so a fold state replaces this one with kb
                    // cleared.
                    t = new TexasHoldFold(ref kc, ref kd) { kb = false };
                    break;
                default:
                    t = this;
                    break;
            }
            return t;
        }

        internal virtual int ChooseBet(ref int ld)
        {
            int bet = 0;
            int street = 0;

            // A player who cannot cover the amount to call folds at once with a bet of 0, before
            // any hand evaluation runs.
            if (kd.__n18ee7070c1f0d51074705149() > kd.__nbd382e595cf2cea09881fd52())
            {
                kd.ayj(1, 0);
                ld = 1;
                return 0;
            }

            // Each game is mapped onto one street count so the same three betting tables serve
            // them all. For example an Omaha round with numTurns 7 gives street 5 and uses
            // BetFlopTurn.
            switch (AlsaNor.cu)
            {
                case Games.TEXAS_HOLDEM:
                    street = numTurns;
                    break;
                case Games.OMAHA:
                    street = numTurns - 2;
                    break;
                case Games.PINEAPPLE:
                case Games.CRAZY_PINEAPPLE:
                case Games.LAZY_PINEAPPLE:
                case Games.TAHOE:
                    street = numTurns - 1;
                    break;
                // Seven card stud picks a table directly from numTurns; any value outside 4 to 8
                // bets 0 without setting ld.
                case Games.SEVEN_CARD_STUD:
                    switch (numTurns)
                    {
                        case 4:
                        case 5:
                            return BetPreFlop(ref ld);
                        case 6:
                        case 7:
                            return BetFlopTurn(ref ld);
                        case 8:
                            return BetRiver(ref ld);
                        default:
                            return 0;
                    }
            }

            switch (street)
            {
                case 2:
                    bet = BetPreFlop(ref ld);
                    break;
                case 5:
                case 6:
                    bet = BetFlopTurn(ref ld);
                    break;
                case 7:
                    bet = BetRiver(ref ld);
                    break;
                default:
                    bet = 0;
                    break;
            }
            return bet;
        }

        internal virtual int BetPreFlop(ref int ld)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            int small_raise = kc.lq(player, numTurns);
            int mid_raise = kc.lr(player, numTurns);
            int big_raise = kc.ls(player, numTurns);
            int hand_strength = 0;
            int seq_len = 0;
            int bet = 0;
            RANK_INFO ri = new RANK_INFO();
            int to_call = kd.__n18ee7070c1f0d51074705149();
            HandValue handV = kd.ayj(ref ri, ref hand_strength, ref seq_len);
            double win_chance = handV.bwf(kd.aym());
            kd.ayj(win_chance);
            double rnd = AlsaNor.fd.gi.ls();
            // The random factor scales the threshold: with to_call 20 and rnd 0.5 a raise needs
            // win_chance above 40, and with to_call 0 any positive win_chance counts as
            // aggressive. The division is in double, so an rnd of 0 gives infinity or NaN instead
            // of throwing.
            bool aggressive = win_chance > to_call / rnd;

            // The hand_strength tests run in order and the first match wins, so each later band
            // covers only values above the earlier ones.
            if (hand_strength <= 83)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    // The returned bet is the raise plus the amount to call, while kd.ayj records
                    // only the raise part.
                    bet = big_raise + to_call;
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[28], big_raise.ToString());
                    kd.ayj(5, big_raise);
                    ld = 28;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 27);
            }

            // This band is checked before the strength bands at 85 and 87, so a hand where bwd
            // reports both 14 and 13 takes it whatever its strength above 83.
            if (handV.bwd(14) != 0u && handV.bwd(13) != 0u)
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 1)
                {
                    return Call(ref ld, to_call);
                }
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = small_raise + to_call;
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[3], small_raise.ToString());
                    kd.ayj(5, small_raise);
                    ld = 26;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 4);
            }

            if (hand_strength <= 85)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[7], mid_raise.ToString());
                    kd.ayj(5, bet - to_call);
                    ld = 27;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 8);
            }

            if (handV.awr(2) > 9)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[10], mid_raise.ToString());
                    kd.ayj(5, bet - to_call);
                    ld = 27;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 11);
            }

            if (hand_strength <= 87)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[14], small_raise.ToString());
                    if (kd.__n8cd7613cbba05ca501511efb() == 5)
                    {
                        return Call(ref ld, to_call);
                    }
                    bet = small_raise + to_call;
                    kd.ayj(5, small_raise);
                    ld = 26;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 15);
            }

            // A weak hand still calls when kd.ayj() is non-zero instead of folding.
            if (kd.ayj() != 0)
            {
                return Call(ref ld, to_call);
            }

            AlsaNor.du = AlsaNorStrategy.bbj[30];
            if (kd.__n8cd7613cbba05ca501511efb() == 5)
            {
                bet = Call(ref ld, to_call);
            }
            else
            {
                // bet is still 0 here, so the fold is recorded with an amount of 0 and the method
                // returns 0.
                kd.ayj(1, bet);
                ld = 1;
            }
            // kd.axe is cleared on both the fold and the call path so it cannot force the next
            // decision into a call.
            kd.axe = false;
            return bet;
        }

        internal virtual int BetFlopTurn(ref int ld)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            // Only the middle raise size is used on these streets; the small and big size lookups
            // are still made but their results are discarded.
            kc.lq(player, numTurns);
            int mid_raise = kc.lr(player, numTurns);
            kc.ls(player, numTurns);
            int hand_strength = 0;
            int seq_len = 0;
            int bet = 0;
            RANK_INFO ri = new RANK_INFO();
            int to_call = kd.__n18ee7070c1f0d51074705149();
            double rnd = AlsaNor.fd.gi.ls();
            HandValue handV = kd.ayj(ref ri, ref hand_strength, ref seq_len);
            double win_chance = handV.bwf(kd.aym());
            kd.ayj(win_chance);
            bool aggressive = win_chance > to_call / rnd;

            // The 68 to 79 band is tested before the 84 bound, so it takes priority over the lower
            // band that would also match.
            if (hand_strength >= 68 && hand_strength <= 79)
            {
                if (kd.__n8cd7613cbba05ca501511efb() == 1)
                {
                    return Call(ref ld, to_call);
                }
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[22], mid_raise.ToString());
                    // Unlike the other raise branches this records code 27 and the full bet, not
                    // code 5 and the raise part alone.
                    kd.ayj(27, bet);
                    ld = 27;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 23);
            }

            if (hand_strength <= 84)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    kd.ayj(5, mid_raise);
                    ld = 27;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 18);
            }

            if (ri.apa > 3)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    bet = mid_raise + to_call;
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[31], mid_raise.ToString());
                    kd.ayj(5, bet - to_call);
                    ld = 27;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 32);
            }

            if (ri.aoz > 3)
            {
                if (raiseCount < maxRaises && aggressive)
                {
                    AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[33], mid_raise.ToString());
                    if (kd.__n8cd7613cbba05ca501511efb() == 5)
                    {
                        return Call(ref ld, to_call);
                    }
                    bet = mid_raise + to_call;
                    kd.ayj(5, bet - to_call);
                    ld = 27;
                    return bet;
                }
                return CallWithNote(ref ld, to_call, 34);
            }

            AlsaNor.du = AlsaNorStrategy.bbj[35];
            if (kd.__n8cd7613cbba05ca501511efb() == 5)
            {
                bet = Call(ref ld, to_call);
            }
            else
            {
                kd.ayj(1, bet);
                ld = 1;
            }
            kd.axe = false;
            return bet;
        }

        internal virtual int BetRiver(ref int ld)
        {
            int player = kd.__n8cd7613cbba05ca501511efb();
            int small_raise = kc.lq(player, numTurns);
            int mid_raise = kc.lr(player, numTurns);
            int big_raise = kc.ls(player, numTurns);
            int hand_strength = 0;
            int seq_len = 0;
            int bet = 0;

            try
            {
                RANK_INFO ri = new RANK_INFO();
                int to_call = kd.__n18ee7070c1f0d51074705149();
                double rnd = AlsaNor.fd.gi.ls();
                HandValue handV = kd.ayj(ref ri, ref hand_strength, ref seq_len);
                double win_chance = handV.bwf(kd.aym());
                kd.ayj(win_chance);
                bool aggressive = win_chance > to_call / rnd;
                // The hand is evaluated a second time; the branches below use the strength and ri
                // from this second call.
                handV = kd.ayj(ref ri, ref hand_strength, ref seq_len);

                // This 55 to 59 band comes first, so the later 55 to 67 branch only sees values
                // from 60 to 66.
                if (hand_strength >= 55 && hand_strength <= 59)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = big_raise + to_call;
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[48], big_raise.ToString());
                        kd.ayj(5, big_raise);
                        ld = 28;
                    }
                    else
                    {
                        bet = to_call;
                        if (raiseCount < maxRaises)
                        {
                            // When kd reports 4 the player makes a small raise even without the
                            // aggressive test; the whole bet, not just the raise, is passed to
                            // kd.ayj here.
                            if (kd.__n8cd7613cbba05ca501511efb() == 4)
                            {
                                bet = small_raise + to_call;
                                kd.ayj(5, bet);
                                ld = 26;
                            }
                            else
                            {
                                AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[49], to_call.ToString());
                                kd.ayj(4, bet);
                                ld = 4;
                            }
                        }
                        else
                        {
                            AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[0], to_call.ToString());
                            kd.ayj(4, bet);
                            ld = 4;
                        }
                    }
                }
                else if (hand_strength <= 36)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = big_raise + to_call;
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[37], big_raise.ToString());
                        kd.ayj(5, big_raise);
                        ld = 28;
                    }
                    else
                    {
                        bet = to_call;
                        if (raiseCount < maxRaises)
                        {
                            if (kd.__n8cd7613cbba05ca501511efb() == 4)
                            {
                                bet = small_raise + to_call;
                                kd.ayj(5, bet);
                                ld = 26;
                            }
                            else
                            {
                                AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[38], bet.ToString());
                                kd.ayj(4, bet);
                                ld = 4;
                            }
                        }
                        else
                        {
                            kd.ayj(4, bet);
                            ld = 4;
                            AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[0], bet.ToString());
                        }
                    }
                }
                else if (hand_strength >= 37 && hand_strength <= 44)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = mid_raise + to_call;
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[40], mid_raise.ToString());
                        kd.ayj(5, bet - to_call);
                        ld = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref ld, to_call, 41);
                    }
                }
                else if (hand_strength >= 45 && hand_strength <= 49)
                {
                    if (raiseCount < maxRaises && aggressive)
                    {
                        bet = mid_raise + to_call;
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[43], mid_raise.ToString());
                        kd.ayj(5, bet - to_call);
                        ld = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref ld, to_call, 44);
                    }
                }
                else if (hand_strength >= 68 && hand_strength < 72)
                {
                    if (kd.__n8cd7613cbba05ca501511efb() == 5)
                    {
                        bet = Call(ref ld, to_call);
                    }
                    else if (raiseCount < maxRaises && aggressive)
                    {
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[20], mid_raise.ToString());
                        bet = mid_raise + to_call;
                        kd.ayj(5, bet - to_call);
                        ld = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref ld, to_call, 21);
                    }
                }
                else if (hand_strength >= 55 && hand_strength < 67)
                {
                    if (kd.__n8cd7613cbba05ca501511efb() == 5)
                    {
                        bet = Call(ref ld, to_call);
                    }
                    else if (kd.__n8cd7613cbba05ca501511efb() == 4)
                    {
                        bet = small_raise + to_call;
                        kd.ayj(5, bet);
                        ld = 26;
                    }
                    else if (raiseCount < maxRaises && aggressive)
                    {
                        bet = mid_raise + to_call;
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[46], bet.ToString());
                        kd.ayj(5, bet - to_call);
                        ld = 27;
                    }
                    else
                    {
                        bet = CallWithNote(ref ld, to_call, 47);
                    }
                }
                else if (hand_strength >= 50 && hand_strength <= 54)
                {
                    if (kd.__n8cd7613cbba05ca501511efb() == 5 || kd.__n8cd7613cbba05ca501511efb() == 1)
                    {
                        bet = Call(ref ld, to_call);
                    }
                    else if (raiseCount < maxRaises)
                    {
                        AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[52], small_raise.ToString());
                        bet = small_raise + to_call;
                        kd.ayj(5, small_raise);
                        ld = 26;
                    }
                    else
                    {
                        bet = CallWithNote(ref ld, to_call, 53);
                    }
                }
                else
                {
                    // Strengths that fall in no band, such as 85 to 100, call only when kd reports
                    // 5; every other case folds with a bet of 0.
                    if (hand_strength < 101 && kd.__n8cd7613cbba05ca501511efb() == 5)
                    {
                        bet = Call(ref ld, to_call);
                    }
                    else
                    {
                        AlsaNor.du = AlsaNorStrategy.bbj[54];
                        kd.ayj(1, bet);
                        ld = 1;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure in the river logic is logged and bet keeps whatever value it had
                // reached, so the method still returns normally.
                Trace.bod(EventLevel.Error, v.bpr(7265) + e.ToString());
            }
            return bet;
        }

        private int Call(ref int ld, int to_call)
        {
            // Records code 4 with the call amount, sets ld to 4 and returns the amount, so callers
            // get the call as their bet.
            kd.ayj(4, to_call);
            ld = 4;
            return to_call;
        }

        private int CallWithNote(ref int ld, int to_call, int note)
        {
            // Once the raise cap is reached the shared note at index 0 replaces the branch note,
            // and the amount shown is the call amount.
            if (raiseCount < maxRaises)
            {
                AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[note], to_call.ToString());
            }
            else
            {
                AlsaNor.du = string.Concat(AlsaNorStrategy.bbj[0], to_call.ToString());
            }
            return Call(ref ld, to_call);
        }

        internal override HandState __n31f3e944208936b5ff53cfaf()
        {
            int street = 0;

            switch (AlsaNor.cu)
            {
                case Games.TEXAS_HOLDEM:
                    street = numTurns;
                    break;
                case Games.PINEAPPLE:
                case Games.CRAZY_PINEAPPLE:
                case Games.LAZY_PINEAPPLE:
                case Games.TAHOE:
                    street = numTurns - 1;
                    break;
                case Games.OMAHA:
                    street = numTurns - 2;
                    break;
            }

            // The last street, or numTurns 8 in seven card stud, goes to the showdown; every other
            // round opens the next one with the same numTurns.
            if (street == 7 || (AlsaNor.cu == Games.SEVEN_CARD_STUD && numTurns == 8))
            {
                return new TexasHoldShowDown(ref kc, ref kd);
            }
            return new TexasHoldOpen(ref kc, ref kd, numTurns);
        }

        /// <summary>
        /// Being static, lastBet is shared by every instance of this state and keeps its value from
        /// one round to the next.
        /// </summary>
        protected static int lastBet = 0;
    }
}
