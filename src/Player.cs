/*
 * Models one seat at a poker table: its chips, bets, cards, win and loss record, and up to six
 * HandValue combinations used to rank its hand. Each dealt card goes into the pile and is then
 * routed, by game variant and by its position in the pile, into the combinations that use it.
 * Betting events for this seat change its own chips and round bet. Events for other seats replace
 * the held state object with whatever that state's transition returns. Ranking feeds the hint text
 * in DescribeHand and the adjusted rank for computer seats. The component references must be
 * assigned through SetComponents, and state must be assigned, before display calls or StartHand,
 * because neither is checked for null there.
 */
namespace AlsaNor
{
    internal abstract class Player
    {
        #region Rank Names

        /// <summary>
        /// Indexed by rank minus one, for ranks 1 to 14. DescribeHand promotes a rank of 1 to 14
        /// before indexing, so an ace reads entry 13. Entries 0 and 13 come from the same string,
        /// so an ace has the same name in either position.
        /// </summary>
        private static string[] rankNames = new string[] {
            v.bpr(6), v.bpr(2), v.bpr(14), v.bpr(8), v.bpr(21), v.bpr(30), v.bpr(26),
            v.bpr(36), v.bpr(46), v.bpr(43), v.bpr(55), v.bpr(48), v.bpr(58), v.bpr(6)
        };
        #endregion

        /// <summary>
        /// Set by BeginTurn. ContinueTurn clears it once the new state no longer waits for input,
        /// at the same moment it sets turnDone.
        /// </summary>
        internal bool isTurnActive = false;

        /// <summary>
        /// Indexes AlsaNor.startingMoney and PokerManager.dealCounts and is compared with
        /// AlsaNor.humanSeat. ShowStatus, UpdateChips, MoveChips, ShowAction and ShowChips return
        /// early for seats above 5, and Refresh skips the player panel for them.
        /// </summary>
        protected int seat;

        /// <summary>
        /// GetCardCount reads the number of held cards from this pile. AddHoleCard depends on that
        /// count to decide which combinations get a new card.
        /// </summary>
        internal PlayerPile cards;

        internal PokerManager manager;

        /// <summary>
        /// The constructors leave this null. Every transition call (CardDealt, Bet, Check, Call,
        /// Raise, Fold, AfterEndRound, AfterPlayerAction, Continue) returns the object to keep, so
        /// callers assign the result back instead of expecting the old object to change.
        /// </summary>
        protected HandState state;

        /// <summary>
        /// Each view kind comes as a pair: the component whose methods are called, and the display
        /// passed to those methods as an argument. SetComponents fills both halves, and the copy
        /// constructor takes both from its source.
        /// </summary>
        protected GamePlayerComponent playerDisplay;

        protected GamePlayerComponent playerComponent;

        protected GameChipComponent chipDisplay;

        protected GameChipComponent chipComponent;

        protected GameBetComponent betDisplay;

        protected GameBetComponent betComponent;

        protected GameDealComponent dealDisplay;

        protected GameDealComponent dealComponent;

        protected GameUserComponent userComponent;

        /// <summary>
        /// Lowered by OnBet, OnCall, OnRaise and PayBlind and raised by OnWin. isAllIn reports true
        /// once this reaches exactly 0 on a seat that has not folded.
        /// </summary>
        protected int chips;

        /// <summary>
        /// Recomputed in OnWin for both winners and losers as chips minus this seat's starting
        /// money.
        /// </summary>
        protected int profit;

        internal bool turnDone = false;

        /// <summary>
        /// Set only by OnFold for this seat. Both constructors start it cleared.
        /// </summary>
        internal bool folded = false;

        /// <summary>
        /// The copy constructor clears this on the new object and also on the source object.
        /// </summary>
        internal bool flagged = false;

        /// <summary>
        /// A seat still in the hand with no chips left has put everything in.
        /// </summary>
        internal bool isAllIn {
            get { return chips == 0 && !folded; }
        }

        /// <summary>
        /// Action code stored by SetAction. Zero means no action this round: ResetRound sets it
        /// back to 0, and GetDisplayedAction then returns 0.
        /// </summary>
        protected int lastAction;

        protected int actionAmount;

        /// <summary>
        /// What this seat has put in during the current betting round. GetAmountToCall subtracts it
        /// from the manager's current bet. OnBet, OnCall and OnRaise add to it, and ResetRound
        /// clears it.
        /// </summary>
        protected int roundBet;

        /// <summary>
        /// Passed as the stage argument to every RankHand call, so it must match the current
        /// betting round before ranking.
        /// </summary>
        protected int stage;

        protected int roundExtra;

        /// <summary>
        /// handsWon and handsLost are both updated in OnWin. AdjustRank uses their sum as a running
        /// hand count and compares them for some seats.
        /// </summary>
        internal int handsWon;

        internal int handsLost;

        internal int handsFolded;

        /// <summary>
        /// The largest pot this seat has won, and the best rank (lower is better) it won with, for
        /// the statistics dialog.
        /// </summary>
        internal int bestpot;

        /// <summary>
        /// Starts at 101, the same value the multi-combination loops start from and AdjustRank
        /// clamps to. The first win at any lower rank replaces it.
        /// </summary>
        protected int bestRank = 101;

        /// <summary>
        /// Incremented once per StartHand call.
        /// </summary>
        protected int handsPlayed;

        /// <summary>
        /// Read by AdjustRank, where style 1 moves ranks to fixed values in many bands. The
        /// subclass sets it through SetPlayStyle, and the copy constructor carries it over.
        /// </summary>
        protected int playStyle;

        /// <summary>
        /// Set by SetAction as amount to call divided by amount to call plus pot. DescribeHand
        /// compares hitChance against multiples of it.
        /// </summary>
        protected double potOdds;

        protected double winChance;

        /// <summary>
        /// Looked up in DescribeHand from the current combination's valueTable, with the number of
        /// outs as the row and the deal count as the column.
        /// </summary>
        protected double hitChance;

        /// <summary>
        /// Omaha fills all six entries with two-card pairs from four hole cards: 0 = cards 1+2, 1 =
        /// 1+3, 2 = 1+4, 3 = 2+3, 4 = 2+4, 5 = 3+4. The Pineapple variants use three: 0 = 1+2, 1 =
        /// 1+3, 2 = 2+3. Other games use only entry 0. AddHoleCard keeps this layout.
        /// </summary>
        internal HandValue[] handValues = new HandValue[6];

        internal string name;

        internal abstract void SetPlayStyle(int style);

        /// <summary>
        /// Builds a fresh seat with no chips, a null state and no components. handValues is filled
        /// here, so the null check in Reset passes on any constructed seat.
        /// </summary>
        internal Player(string playerName, PokerManager pokerManager, int seatIndex) {
            folded = false;
            flagged = false;
            cards = new PlayerPile(7);
            for (int i = 0; i < 6; i++) {
                handValues[i] = new HandValue();
            }
            manager = pokerManager;
            state = null;
            chips = 0;
            profit = 0;
            seat = seatIndex;
            name = playerName;
            lastAction = 0;
            roundBet = 0;
            stage = 0;
            roundExtra = 0;
            handsWon = 0;
            handsLost = 0;
            handsFolded = 0;
            handsPlayed = 0;
            playStyle = 0;
            potOdds = 0D;
            winChance = 0D;
            hitChance = 0D;
            playerDisplay = null;
            playerComponent = null;
            chipDisplay = null;
            chipComponent = null;
            betDisplay = null;
            betComponent = null;
            dealDisplay = null;
            dealComponent = null;
            userComponent = null;
        }

        /// <summary>
        /// Builds a replacement seat from source. Chips, profit, seat, name, statistics, play style
        /// and all component references carry over. Cards, hand combinations, round values and odds
        /// start fresh. The source's deal and bet components must already be set, because AddHolder
        /// is called on them here without a null check.
        /// </summary>
        internal Player(PokerManager pokerManager, ref Player source) {
            folded = false;
            source.flagged = false;
            flagged = false;
            cards = new PlayerPile(7);
            for (int i = 0; i < 6; i++) {
                handValues[i] = new HandValue();
            }
            manager = pokerManager;
            state = null;
            chips = source.chips;
            profit = source.profit;
            seat = source.seat;
            name = source.name;
            lastAction = 0;
            roundBet = 0;
            stage = 0;
            roundExtra = 0;
            handsWon = source.handsWon;
            handsLost = source.handsLost;
            handsFolded = source.handsFolded;
            handsPlayed = source.handsPlayed;
            bestpot = source.bestpot;
            bestRank = source.bestRank;
            playStyle = source.playStyle;
            potOdds = 0D;
            winChance = 0D;
            hitChance = 0D;
            playerDisplay = source.playerDisplay;
            playerComponent = source.playerComponent;
            chipDisplay = source.chipDisplay;
            chipComponent = source.chipComponent;
            betDisplay = source.betDisplay;
            betComponent = source.betComponent;
            dealDisplay = source.dealDisplay;
            dealComponent = source.dealComponent;
            userComponent = source.userComponent;
            dealComponent.AddHolder(dealDisplay, source);
            betComponent.AddHolder(betDisplay);
        }

        /// <summary>
        /// Clears the name, tells the state object a deal happened, restarts all six combinations
        /// with Begin and resets the pile's active cards. The state and pile checks let this run
        /// before a state has been assigned.
        /// </summary>
        internal virtual void Reset() {
            name = null;
            if (state != null) {
                state.AfterDeal();
            }
            if (handValues[0] != null) {
                for (int i = 0; i < 6; i++) {
                    handValues[i].Begin();
                }
            }
            if (cards != null) {
                cards.ActiveCardReset();
            }
        }

        internal int GetPlayStyle() {
            return playStyle;
        }

        internal int GetProfit() {
            return profit;
        }

        /// <summary>
        /// Records the chosen action and amount before anything else, so GetActionText reflects the
        /// choice even in Game35. Game35 then only refreshes the hand label and skips the pot odds.
        /// </summary>
        internal void SetAction(int action, int amount) {
            lastAction = action;
            actionAmount = amount;
            if (AlsaNor.CurrentGame == Games.Game35) {
                DescribeHand();
                return;
            }
            int toCall = GetAmountToCall();
            int pot = manager.GetPot();
            // When nothing is owed, the value from manager.GetSmallBet() is used instead, so the odds still
            // describe a price of entry. Example: to-call 0, GetSmallBet 10, pot 40 gives 10 / 50 = 0.2.
            if (toCall == 0) {
                toCall = manager.GetSmallBet();
            }
            potOdds = (double)toCall / (toCall + pot);
            // An action 5 with an amount of 0 or less is stored as action 4 carrying the current
            // amount to call. Example: action 5, amount 0, owing 20 becomes action 4 with amount
            // 20, and GetActionText then shows that amount.
            if (action == 5 && amount <= 0) {
                lastAction = 4;
                actionAmount = GetAmountToCall();
            }
        }

        internal int GetActionAmount() {
            return actionAmount;
        }

        internal void SetActionAmount(int amount) {
            actionAmount = amount;
        }

        internal void SetWinChance(double chance) {
            winChance = chance;
        }

        /// <summary>
        /// Returns the potOdds from the last SetAction and the winChance from the last
        /// SetWinChance. Neither value is recomputed here.
        /// </summary>
        internal void GetOdds(ref double odds, ref double chance) {
            odds = potOdds;
            chance = winChance;
        }

        /// <summary>
        /// Maps lastAction to a label and, for some codes, an amount text built with one shared
        /// format string. Codes 23, 26, 27 and 28 reuse the label of code 2. Code 4 shows an amount
        /// only when it is positive, and codes not listed leave both outputs null.
        /// </summary>
        internal virtual void GetActionText(ref string action, ref string amount) {
            action = null;
            amount = null;
            switch (lastAction) {
            case 1:
                action = v.bpr(4006);
                break;
            case 2:
                action = v.bpr(4003);
                amount = string.Format(v.bpr(7213), actionAmount);
                break;
            case 3:
                action = v.bpr(4012);
                break;
            case 4:
                action = v.bpr(5493);
                if (actionAmount > 0) {
                    amount = string.Format(v.bpr(7213), actionAmount);
                }
                break;
            case 5:
                action = v.bpr(4022);
                amount = string.Format(v.bpr(7213), actionAmount);
                break;
            case 13:
                action = v.bpr(4016);
                break;
            case 14:
                action = v.bpr(7696);
                break;
            case 15:
                action = v.bpr(4028);
                break;
            case 16:
                action = v.bpr(4039);
                break;
            case 17:
                action = v.bpr(5062);
                break;
            case 23:
            case 26:
            case 27:
            case 28:
                action = v.bpr(4003);
                amount = string.Format(v.bpr(7213), actionAmount);
                break;
            }
        }

        /// <summary>
        /// The two strings are value parameters, so the caller's variables never change. The result
        /// is lastAction only when GetActionText produced a non-empty amount. Example: code 1
        /// returns 0, code 4 with amount 0 returns 0, and code 5 returns 5.
        /// </summary>
        internal int GetDisplayedAction(string action, string amount) {
            if (lastAction == 0) {
                return 0;
            }
            GetActionText(ref action, ref amount);
            if (amount != null && amount.Length != 0) {
                return lastAction;
            }
            return 0;
        }

        /// <summary>
        /// Builds this seat's hand label and sends it to the bet display. For the seat in
        /// AlsaNor.humanSeat it also appends hint lines to AlsaNor.GeneralTips, cleared first so hints
        /// from an earlier call never pile up; the other seats leave the list alone.
        /// </summary>
        internal void DescribeHand() {
            bool firstMarked = false;
            bool secondMarked = false;
            int firstRank = 0;
            int nextRank = 0;
            int firstSuit = 0;
            int nextSuit = 0;
            int extra = 0;
            int cardsSeen = 0;
            int bestIndex = 0;
            int handCount = 0;
            // Number of cards in a complete hand for the cards-seen tests below: 7 by default and
            // 5 for Game15 and Game33. While cardsSeen is below it, more cards can still come and
            // odds text is built.
            int fullHand = 7;
            string handText = null;
            string oddsText = null;
            if (seat == AlsaNor.humanSeat) {
                AlsaNor.GeneralTips.Clear();
            }
            // Refreshes the player panel before the Game35 exit, so that game still gets the panel
            // update but no hand label.
            playerComponent.Init(this, playerDisplay, 0);
            if (AlsaNor.CurrentGame == Games.Game35) {
                return;
            }
            // Outside the game against the AI, or before any card is held, the bet view gets a null
            // label and no hints are produced.
            if (AlsaNor.CurrentGameMode != GameModes.GAME_AI || GetCardCount() <= 0) {
                betComponent.SetQuote(this, betDisplay, handText);
                return;
            }
            int outs = 0;
            int totalOuts = 0;
            int bestRank = 0;
            RANK_INFO bestInfo = new RANK_INFO();
            // handCount 0 means the hand lives only in handValues[0]. Games not listed here, such
            // as Game33 and Game34, keep 0.
            switch (AlsaNor.CurrentGame) {
            case Games.TexasHoldem:
            case Games.Game10:
            case Games.Game13:
            case Games.Game15:
                handCount = 0;
                break;
            case Games.Omaha:
                handCount = 6;
                break;
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
                handCount = 3;
                break;
            }
            if (handCount == 0) {
                // Game33 and Game34 rank with mode 5 and the others with mode 33, the same choice
                // GetBestHand makes.
                if (AlsaNor.CurrentGame == Games.Game33 || AlsaNor.CurrentGame == Games.Game34) {
                    bestRank = handValues[0].RankHand(ref bestInfo, stage, 5u);
                } else {
                    bestRank = handValues[0].RankHand(ref bestInfo, stage, 33u);
                }
                bestIndex = 0;
            } else {
                RANK_INFO info = new RANK_INFO();
                // Starting at 101 with a <= comparison means ties go to the later combination.
                // Example: ranks 60, 40, 40 leave bestIndex at 2.
                bestRank = 101;
                for (int i = 0; i < handCount; i++) {
                    Card first = handValues[i].GetHoleCard(0);
                    Card second = handValues[i].GetHoleCard(1);
                    // A combination is skipped when either hole card has bit 8 set in GetColor,
                    // the mark EvaluateHand places on cards outside the chosen pair. If every
                    // combination is skipped, bestRank stays 101.
                    if (first != null) {
                        firstMarked = (first.GetColor() & 8) > 0;
                    }
                    if (second != null) {
                        secondMarked = (second.GetColor() & 8) > 0;
                    }
                    if (!firstMarked && !secondMarked) {
                        int rank = handValues[i].RankHand(ref info, stage, 33u);
                        if (rank <= bestRank) {
                            bestRank = rank;
                            bestInfo.aoo = info.aoo;
                            bestInfo.aop = info.aop;
                            bestInfo.expectedValue = info.expectedValue;
                            bestInfo.aor = info.aor;
                            bestInfo.handValue = info.handValue;
                            bestInfo.topRank = info.topRank;
                            bestInfo.bottomRank = info.bottomRank;
                            bestInfo.flushSuit = info.flushSuit;
                            bestInfo.bestRanks[0] = info.bestRanks[0];
                            bestInfo.bestRanks[1] = info.bestRanks[1];
                            bestInfo.bestRanks[2] = info.bestRanks[2];
                            bestInfo.bestRanks[3] = info.bestRanks[3];
                            bestInfo.bestRanks[4] = info.bestRanks[4];
                            bestInfo.insideStraightDraw = info.insideStraightDraw;
                            bestInfo.openStraightDraw = info.openStraightDraw;
                            bestInfo.flushDraw = info.flushDraw;
                            bestInfo.insideStraightFlushDraw = info.insideStraightFlushDraw;
                            bestInfo.openStraightFlushDraw = info.openStraightFlushDraw;
                            bestInfo.drawSuit = info.drawSuit;
                            bestInfo.outRank = info.outRank;
                            bestInfo.secondOutRank = info.secondOutRank;
                            bestInfo.api = info.api;
                            bestInfo.apj = info.apj;
                            bestIndex = i;
                        }
                    }
                }
            }
            // Cards seen counts from this seat's deal count, minus 1 in the Pineapple variants and
            // Game10 and minus 2 in Omaha and Game13. Example: an Omaha deal count of 6 gives 4.
            // Games not listed leave it at 0.
            switch (AlsaNor.CurrentGame) {
            case Games.TexasHoldem:
                cardsSeen = PokerManager.dealCounts[seat];
                break;
            case Games.Game15:
            case Games.Game33:
                cardsSeen = PokerManager.dealCounts[seat];
                fullHand = 5;
                break;
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
            case Games.Game10:
                cardsSeen = PokerManager.dealCounts[seat] - 1;
                break;
            case Games.Omaha:
            case Games.Game13:
                cardsSeen = PokerManager.dealCounts[seat] - 2;
                break;
            }
            if (AlsaNor.CurrentGame != Games.TexasHoldem) {
                handText = v.bpr(2487);
            } else {
                handText = v.bpr(4033);
            }
            // Each odds call reports its outs through the ref argument. outs is set back to 0
            // between calls so each call starts clean, and totalOuts sums all six. Example: 4 outs
            // from StraightOdds and 9 from FlushOdds give 13.
            double singleOdds = handValues[bestIndex].MatchOdds(1u, ref outs);
            totalOuts += outs;
            outs = 0;
            double doubleOdds = handValues[bestIndex].MatchOdds(2u, ref outs);
            totalOuts += outs;
            outs = 0;
            double tripleOdds = handValues[bestIndex].MatchOdds(3u, ref outs);
            totalOuts += outs;
            outs = 0;
            double drawOdds = handValues[bestIndex].StraightOdds(bestInfo, ref outs);
            totalOuts += outs;
            outs = 0;
            double anyOdds = handValues[bestIndex].FlushOdds(ref outs);
            totalOuts += outs;
            outs = 0;
            double rankOdds = handValues[bestIndex].StraightFlushOdds(bestInfo, ref outs);
            totalOuts += outs;
            // A rank of 101 with cards still to come means no made hand, so the label describes
            // draws instead. The later checks overwrite handText: an open straight draw replaces
            // an inside one, which replaces a straight flush draw label. A flush draw is appended
            // to whatever label is current, and oddsText grows with each matching draw.
            if (bestRank == 101 && cardsSeen < fullHand) {
                oddsText = string.Format(v.bpr(4043), singleOdds);
                if (bestInfo.openStraightFlushDraw != 0 || bestInfo.insideStraightFlushDraw != 0) {
                    if (bestInfo.insideStraightFlushDraw != 0) {
                        handText = string.Concat(v.bpr(4076), bestInfo.insideStraightFlushDraw, v.bpr(4084));
                    } else {
                        handText = string.Concat(v.bpr(3588), bestInfo.openStraightFlushDraw, v.bpr(4084));
                    }
                    if (drawOdds > 0D) {
                        oddsText += string.Format(v.bpr(3598), drawOdds);
                    }
                    if (rankOdds > 0D) {
                        oddsText += string.Format(v.bpr(3613), rankOdds);
                    }
                    if (anyOdds > 0D) {
                        oddsText += string.Format(v.bpr(3634), anyOdds);
                    }
                }
                if (bestInfo.insideStraightDraw != 0) {
                    handText = string.Concat(v.bpr(4076), bestInfo.insideStraightDraw, v.bpr(3650));
                    if (drawOdds > 0D) {
                        oddsText += string.Format(v.bpr(3598), drawOdds);
                    }
                }
                if (bestInfo.openStraightDraw != 0) {
                    handText = string.Concat(v.bpr(3588), bestInfo.openStraightDraw, v.bpr(3650));
                    if (drawOdds > 0D) {
                        oddsText += string.Format(v.bpr(3598), drawOdds);
                    }
                    if (anyOdds > 0D) {
                        oddsText += string.Format(v.bpr(3634), anyOdds);
                    }
                }
                if (bestInfo.flushDraw != 0 && anyOdds > 0D) {
                    handText = string.Concat(handText, v.bpr(6516), bestInfo.flushDraw, v.bpr(3656));
                    oddsText += string.Format(v.bpr(3634), anyOdds);
                }
            } else {
                // With a made hand, the label is its name. Odds text is set only inside rank bands
                // 55 to 67, 68 to 79 and 80 to 92 while cards remain, so other ranks leave
                // oddsText null.
                handText = handValues[bestIndex].HandName(bestRank);
                if (cardsSeen < fullHand) {
                    // Within a band, the second odds uses its standalone format when the first
                    // odds is 0 and is appended otherwise. Example: singleOdds 0 and tripleOdds
                    // 0.04 give only the triple text.
                    if (bestRank >= 55 && bestRank <= 67) {
                        if (singleOdds > 0D) {
                            oddsText = string.Format(v.bpr(3667), singleOdds);
                        }
                        if (tripleOdds > 0D) {
                            if (singleOdds == 0D) {
                                oddsText = string.Format(v.bpr(3710), tripleOdds);
                            } else {
                                oddsText += string.Format(v.bpr(3740), tripleOdds);
                            }
                        }
                    } else if (bestRank >= 68 && bestRank <= 79) {
                        if (doubleOdds > 0D) {
                            oddsText = string.Format(v.bpr(3667), doubleOdds);
                        }
                    } else if (bestRank >= 80 && bestRank <= 92) {
                        if (singleOdds > 0D) {
                            oddsText = string.Format(v.bpr(3765), singleOdds);
                        }
                        if (doubleOdds > 0D) {
                            if (singleOdds == 0D) {
                                oddsText = string.Format(v.bpr(3797), doubleOdds);
                            } else {
                                oddsText += string.Format(v.bpr(3824), doubleOdds);
                            }
                        }
                    }
                }
            }
            // In Texas Hold'em, while the label is still the default text, the name of the higher
            // hole-card rank is appended. Aces read as 1 are promoted to 14 first. Example: ranks
            // 1 and 9 become 14 and 9, and rankNames[13] is appended.
            if (AlsaNor.CurrentGame == Games.TexasHoldem) {
                cards.UpdateFirst(ref firstRank, ref firstSuit, ref extra);
                cards.UpdateNext(ref nextRank, ref nextSuit, ref extra);
                if (handText.Equals(v.bpr(4033))) {
                    if (firstRank == 1) {
                        firstRank = 14;
                    }
                    if (nextRank == 1) {
                        nextRank = 14;
                    }
                    switch (bestIndex) {
                    case 0:
                        handText += nextRank > firstRank ? rankNames[nextRank - 1] : rankNames[firstRank - 1];
                        break;
                    case 1:
                        cards.UpdateNext(ref nextRank, ref nextSuit, ref extra);
                        if (nextRank == 1) {
                            nextRank = 14;
                        }
                        handText += nextRank > firstRank ? rankNames[nextRank - 1] : rankNames[firstRank - 1];
                        break;
                    case 2:
                        cards.UpdateNext(ref nextRank, ref nextSuit, ref extra);
                        cards.UpdateNext(ref nextRank, ref nextSuit, ref extra);
                        if (nextRank == 1) {
                            nextRank = 14;
                        }
                        handText += nextRank > firstRank ? rankNames[nextRank - 1] : rankNames[firstRank - 1];
                        break;
                    case 3:
                        firstRank = nextRank;
                        cards.UpdateNext(ref nextRank, ref firstSuit, ref extra);
                        if (nextRank == 1) {
                            nextRank = 14;
                        }
                        handText += nextRank > firstRank ? rankNames[nextRank - 1] : rankNames[firstRank - 1];
                        break;
                    case 4:
                        firstRank = nextRank;
                        cards.UpdateNext(ref nextRank, ref firstSuit, ref extra);
                        cards.UpdateNext(ref nextRank, ref firstSuit, ref extra);
                        if (nextRank == 1) {
                            nextRank = 14;
                        }
                        handText += nextRank > firstRank ? rankNames[nextRank - 1] : rankNames[firstRank - 1];
                        break;
                    case 5:
                        cards.UpdateNext(ref firstRank, ref firstSuit, ref extra);
                        if (firstRank == 1) {
                            nextRank = 14;
                        }
                        cards.UpdateNext(ref nextRank, ref firstSuit, ref extra);
                        if (nextRank == 1) {
                            nextRank = 14;
                        }
                        handText += nextRank > firstRank ? rankNames[nextRank - 1] : rankNames[firstRank - 1];
                        break;
                    }
                    // Once more than one card has been dealt to this seat and fewer than seven are
                    // seen, the odds text is replaced with the single-odds format.
                    if (PokerManager.dealCounts[seat] > 1 && cardsSeen < 7) {
                        oddsText = string.Format(v.bpr(4043), singleOdds);
                    }
                }
            }
            // Every seat reaching this point sends its final label to the bet view, before the
            // hint section that only the human seat runs.
            betComponent.SetQuote(this, betDisplay, handText);
            // Hint lines go only to the seat in AlsaNor.humanSeat. Other seats stop after their bet-view
            // label.
            if (seat != AlsaNor.humanSeat) {
                return;
            }
            System.Text.StringBuilder text = new System.Text.StringBuilder(160);
            // The first hint line's prefix depends on the game: one prefix for Omaha, the
            // Pineapple variants, Game10 and Game13, and another for the rest.
            if (AlsaNor.CurrentGame == Games.Omaha || AlsaNor.CurrentGame == Games.Pineapple || AlsaNor.CurrentGame == Games.CrazyPineapple || AlsaNor.CurrentGame == Games.LAZY_PINEAPPLE || AlsaNor.CurrentGame == Games.Game10 || AlsaNor.CurrentGame == Games.Game13) {
                text.Append(v.bpr(278) + handText);
            } else {
                text.Append(v.bpr(295) + handText);
            }
            // With fewer than five cards seen, the hints are the hand label, a suited note when
            // the first and next suits match (not shown for games 10, 13, 15, 33, 34), a strength
            // band from bestInfo.expectedValue, and the odds text.
            if (cardsSeen < 5) {
                if (firstSuit == nextSuit) {
                    if (AlsaNor.CurrentGame != Games.Game10 && AlsaNor.CurrentGame != Games.Game15 && AlsaNor.CurrentGame != Games.Game33 && AlsaNor.CurrentGame != Games.Game34 && AlsaNor.CurrentGame != Games.Game13) {
                        text.Append(v.bpr(299));
                    }
                }
                // Inserting at Count appends, so hint lines keep the order they are produced in.
                AlsaNor.GeneralTips.Insert(AlsaNor.GeneralTips.Count, text.ToString());
                text.Clear();
                if (AlsaNor.CurrentGame != Games.Game10 && AlsaNor.CurrentGame != Games.Game13 && AlsaNor.CurrentGame != Games.Game33 && AlsaNor.CurrentGame != Games.Game34) {
                    text.Append(v.bpr(305));
                    // The expectedValue bands are tested from most extreme to least. Values between 0 and 1
                    // fall into the last band, and exactly 0 has a band of its own.
                    if (bestInfo.expectedValue < -0.3) {
                        text.Append(v.bpr(314));
                    } else if (bestInfo.expectedValue < -0.2) {
                        text.Append(v.bpr(342));
                    } else if (bestInfo.expectedValue < 0D) {
                        text.Append(v.bpr(354));
                    } else if (bestInfo.expectedValue == 0D) {
                        text.Append(v.bpr(373));
                    } else if (bestInfo.expectedValue > 2D) {
                        text.Append(v.bpr(382));
                    } else if (bestInfo.expectedValue > 1D) {
                        text.Append(v.bpr(394));
                    } else if (bestInfo.expectedValue > 0D) {
                        text.Append(v.bpr(422));
                    }
                    AlsaNor.GeneralTips.Insert(AlsaNor.GeneralTips.Count, text.ToString());
                }
                AlsaNor.GeneralTips.Insert(AlsaNor.GeneralTips.Count, oddsText);
                return;
            }
            // With five or more cards seen, only the label line is added here, and nothing more
            // follows once cardsSeen passes fullHand.
            AlsaNor.GeneralTips.Insert(AlsaNor.GeneralTips.Count, text.ToString());
            text.Clear();
            if (cardsSeen > fullHand) {
                return;
            }
            // Table column from the dealt-card count minus the variant's offset (5, 6 or 7). It
            // must stay within the bounds of the valueTable table.
            int column = 0;
            switch (AlsaNor.CurrentGame) {
            case Games.TexasHoldem:
                column = PokerManager.dealCounts[AlsaNor.hintSeat] - 5;
                break;
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
            case Games.Game10:
                column = PokerManager.dealCounts[AlsaNor.hintSeat] - 6;
                break;
            case Games.Omaha:
            case Games.Game13:
                column = PokerManager.dealCounts[AlsaNor.hintSeat] - 7;
                break;
            }
            if (totalOuts > 0 && cardsSeen < fullHand) {
                // Capped at 22 so that totalOuts - 1 stays within the 0..21 row range of valueTable. The
                // branch only runs when totalOuts is above 0, so the row index never goes below 0.
                if (totalOuts > 22) {
                    totalOuts = 22;
                }
                // Row is outs minus one and column is the deal-count offset. Example: Texas
                // Hold'em, deal count 6 and 9 outs read valueTable[8, 1].
                hitChance = handValues[bestIndex].valueTable[totalOuts - 1, column];
                text.Clear();
                text.Append(string.Format(v.bpr(425), totalOuts, hitChance, potOdds));
                // Four bands compare hit chance with pot odds: above 4 times, above 2 times, at
                // least equal, and below. Example: potOdds 0.2 and hitChance 0.35 fail 0.8 and 0.4
                // but pass 0.2, so the third message is chosen.
                if (hitChance > potOdds * 4D) {
                    text.Append(v.bpr(491));
                } else if (hitChance > potOdds * 2D) {
                    text.Append(v.bpr(501));
                } else if (hitChance >= potOdds) {
                    text.Append(v.bpr(510));
                } else {
                    text.Append(v.bpr(506));
                }
            } else {
                // With no outs, or with a full hand, the line is left empty. An empty line and
                // oddsText are still appended below unless the Game15 exception applies.
                text.Clear();
            }
            // In game 15 these last two lines are left out when AlsaNor.er is set.
            if (AlsaNor.CurrentGame != Games.Game15 || !AlsaNor.er) {
                AlsaNor.GeneralTips.Insert(AlsaNor.GeneralTips.Count, text.ToString());
                AlsaNor.GeneralTips.Insert(AlsaNor.GeneralTips.Count, oddsText);
            }
        }

        internal void SetName(string playerName) {
            name = playerName;
        }

        internal string GetName() {
            return name;
        }

        internal GameChipComponent GetChipDisplay() {
            return chipDisplay;
        }

        /// <summary>
        /// The SetComponents overloads only store references. The display methods call these
        /// components without null checks, so each pair must be set before its view is used.
        /// </summary>
        internal void SetComponents(ref GamePlayerComponent component, ref GamePlayerComponent display) {
            playerDisplay = display;
            playerComponent = component;
        }

        internal void SetComponents(ref GameChipComponent component, ref GameChipComponent display) {
            chipDisplay = display;
            chipComponent = component;
        }

        internal void SetComponents(ref GameBetComponent component, ref GameBetComponent display) {
            betDisplay = display;
            betComponent = component;
        }

        internal void SetComponents(ref GameDealComponent component, ref GameDealComponent display) {
            dealDisplay = display;
            dealComponent = component;
        }

        internal void SetComponents(ref GameUserComponent component) {
            userComponent = component;
        }

        /// <summary>
        /// The player panel is refreshed only for seats 0 to 5. UpdateChips applies the same limit
        /// itself, and mode 0 then mode 1 redraw the stack before the count.
        /// </summary>
        internal virtual void Refresh() {
            if (seat < 6) {
                playerComponent.Init(this, playerDisplay, 0);
            }
            UpdateChips(0);
            UpdateChips(1);
        }

        internal virtual void ShowStatus(int status) {
            if (seat > 5) {
                return;
            }
            playerComponent.Prepare(this, playerDisplay, status);
        }

        internal virtual void UpdateChips() {
            UpdateChips(0);
        }

        /// <summary>
        /// Mode 0 redraws the stack only when chips is non-zero, so an emptied stack is not
        /// redrawn. Any other mode redraws the count.
        /// </summary>
        internal virtual void UpdateChips(int mode) {
            if (seat > 5) {
                return;
            }
            if (mode != 0) {
                chipComponent.ShowCount(this, chipDisplay, chips);
            } else if (chips != 0) {
                chipComponent.ShowStack(this, chipDisplay, chips);
            }
        }

        /// <summary>
        /// Moves the chip graphic toward target and then redraws the count. An amount of 0 does
        /// nothing, not even the count update.
        /// </summary>
        internal virtual void MoveChips(ref GameChipComponent target, int amount) {
            if (seat > 5) {
                return;
            }
            if (amount == 0) {
                return;
            }
            chipComponent.MoveChips(chipDisplay, target, amount);
            chipComponent.ShowCount(this, chipDisplay, chips);
        }

        internal virtual void DealCards() {
            dealComponent.PlaceNextCards(this, ref dealDisplay, ref cards, 1, 2);
        }

        internal virtual void ShowCards() {
            dealComponent.AttachPile(this, dealDisplay, (CardPile)cards);
        }

        internal virtual void ShowAction(int action, int amount) {
            if (seat > 5) {
                return;
            }
            betComponent.ShowActionText(this, betDisplay, action, amount);
            chipComponent.ShowCount(this, chipDisplay, chips);
        }

        internal virtual void SetRoundBet(int amount) {
            roundBet = amount;
        }

        internal virtual int GetRoundBet() {
            return roundBet;
        }

        /// <summary>
        /// Clears only combination 0 in Texas Hold'em, Game10 and Game13, and all six elsewhere. It
        /// then advances state through AfterEndRound, which requires state to be set, and redraws
        /// the panel, action, stack and count. It returns 1 in every case.
        /// </summary>
        internal virtual int StartHand(int firstSeat, int secondSeat, int amount) {
            handsPlayed++;
            chipComponent.ShowCount(this, chipDisplay, chips);
            cards.Shuffle();
            if (AlsaNor.CurrentGame == Games.TexasHoldem || AlsaNor.CurrentGame == Games.Game10 || AlsaNor.CurrentGame == Games.Game13) {
                handValues[0].Clear();
            } else {
                for (int i = 0; i < 6; i++) {
                    handValues[i].Clear();
                }
            }
            state = state.AfterEndRound();
            playerComponent.Init(this, playerDisplay, 1);
            ShowAction(7, 0);
            chipComponent.ShowStack(this, chipDisplay, chips);
            chipComponent.ShowCount(this, chipDisplay, chips);
            return 1;
        }

        /// <summary>
        /// Every seat clears the shared pot view and advances its state. Only the two named seats
        /// lose amount from chips, and amount is not compared with chips first.
        /// </summary>
        internal void PayBlind(int firstSeat, int secondSeat, int amount) {
            AlsaNor.gameChipComponent.ClearPot();
            state = state.AfterEndRound();
            if (seat != firstSeat && seat != secondSeat) {
                return;
            }
            chips -= amount;
            ShowAction(7, 0);
            chipComponent.ShowStack(this, chipDisplay, chips);
            chipComponent.ShowCount(this, chipDisplay, chips);
        }

        /// <summary>
        /// AddCard must run before AddHoleCard, because AddHoleCard routes the card by
        /// GetCardCount. Reversed, the first card would see a count of 0 and go to the default case
        /// instead of its pair.
        /// </summary>
        internal virtual void ReceiveCard(Card card, bool visible) {
            AddCard(card, visible);
            AddHoleCard(card);
            // Each delivered card decrements the shared counter AlsaNor.unseenCards.
            AlsaNor.unseenCards--;
        }

        internal virtual void ReceiveCard(Card card) {
            AddCard(card);
            AddHoleCard(card);
            AlsaNor.unseenCards--;
        }

        /// <summary>
        /// Extra cards do not decrement AlsaNor.unseenCards, and AddExtraCard only changes the hand
        /// in Game35.
        /// </summary>
        internal virtual void ReceiveExtraCard(Card card) {
            AddCard(card);
            AddExtraCard(card);
        }

        /// <summary>
        /// The card is returned to the pile with AddBack and the view redrawn. The shared unseen
        /// counter also drops by one.
        /// </summary>
        internal virtual void RemoveCard(Card card) {
            cards.AddBack(card);
            dealComponent.AttachPile(this, dealDisplay, (CardPile)cards);
            AlsaNor.unseenCards--;
        }

        internal virtual void AddCard(Card card, bool visible) {
            cards.Add(card, visible);
            dealComponent.AttachPile(this, dealDisplay, (CardPile)cards);
        }

        internal virtual void AddCard(Card card) {
            cards.Add(card);
            dealComponent.AttachPile(this, dealDisplay, (CardPile)cards);
        }

        /// <summary>
        /// A board card joins every active combination: one in Texas Hold'em, Game10 and Game13,
        /// three in the Pineapple variants, and six in Omaha. The state transition runs between
        /// adding the card and releasing it, and games not listed still reach the transition.
        /// </summary>
        internal virtual void AddCommunityCard(Card card) {
            int rank = 0;
            int suit = 0;
            int extra = 0;
            card.GetCardProperties(ref rank, ref suit, ref extra);
            switch (AlsaNor.CurrentGame) {
            case Games.TexasHoldem:
            case Games.Game10:
            case Games.Game13:
                handValues[0].AddBoardCard(rank, suit);
                break;
            case Games.Omaha:
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
                handValues[0].AddBoardCard(rank, suit);
                handValues[1].AddBoardCard(rank, suit);
                handValues[2].AddBoardCard(rank, suit);
                if (AlsaNor.CurrentGame == Games.Omaha) {
                    handValues[3].AddBoardCard(rank, suit);
                    handValues[4].AddBoardCard(rank, suit);
                    handValues[5].AddBoardCard(rank, suit);
                }
                break;
            }
            state = state.CardDealt(rank, suit);
            switch (AlsaNor.CurrentGame) {
            case Games.TexasHoldem:
            case Games.Game10:
            case Games.Game13:
                handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                break;
            case Games.Omaha:
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
                handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                if (AlsaNor.CurrentGame == Games.Omaha) {
                    handValues[3].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[4].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[5].ReleaseCard(rank, suit, card.GetPiqueFlag());
                }
                break;
            }
        }

        /// <summary>
        /// Routes a hole card by its position in the pile to the combinations that contain it,
        /// following the layout described at handValues. A fifth or later card goes to every
        /// combination, and games not listed use only combination 0.
        /// </summary>
        internal virtual void AddHoleCard(Card card) {
            int rank = 0;
            int suit = 0;
            int extra = 0;
            card.GetCardProperties(ref rank, ref suit, ref extra);
            switch (AlsaNor.CurrentGame) {
            case Games.Omaha:
                switch (GetCardCount()) {
                case 1:
                    handValues[0].PlaceCard(rank, suit);
                    handValues[1].PlaceCard(rank, suit);
                    handValues[2].PlaceCard(rank, suit);
                    break;
                case 2:
                    handValues[0].PlaceCard(rank, suit);
                    handValues[3].PlaceCard(rank, suit);
                    handValues[4].PlaceCard(rank, suit);
                    break;
                case 3:
                    handValues[1].PlaceCard(rank, suit);
                    handValues[3].PlaceCard(rank, suit);
                    handValues[5].PlaceCard(rank, suit);
                    break;
                case 4:
                    handValues[2].PlaceCard(rank, suit);
                    handValues[4].PlaceCard(rank, suit);
                    handValues[5].PlaceCard(rank, suit);
                    break;
                default:
                    handValues[0].PlaceCard(rank, suit);
                    handValues[1].PlaceCard(rank, suit);
                    handValues[2].PlaceCard(rank, suit);
                    handValues[3].PlaceCard(rank, suit);
                    handValues[4].PlaceCard(rank, suit);
                    handValues[5].PlaceCard(rank, suit);
                    break;
                }
                break;
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
                switch (GetCardCount()) {
                case 1:
                    handValues[0].PlaceCard(rank, suit);
                    handValues[1].PlaceCard(rank, suit);
                    break;
                case 2:
                    handValues[0].PlaceCard(rank, suit);
                    handValues[2].PlaceCard(rank, suit);
                    break;
                case 3:
                    handValues[1].PlaceCard(rank, suit);
                    handValues[2].PlaceCard(rank, suit);
                    break;
                default:
                    handValues[0].PlaceCard(rank, suit);
                    handValues[1].PlaceCard(rank, suit);
                    handValues[2].PlaceCard(rank, suit);
                    break;
                }
                break;
            default:
                handValues[0].PlaceCard(rank, suit);
                break;
            }
            // Game35 skips the state transition for hole cards but still releases the card below.
            if (AlsaNor.CurrentGame != Games.Game35) {
                state = state.CardDealt(rank, suit);
            }
            switch (AlsaNor.CurrentGame) {
            case Games.Omaha:
                switch (GetCardCount()) {
                case 1:
                    handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                case 2:
                    handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[3].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[4].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                case 3:
                    handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[3].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[5].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                case 4:
                    handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[4].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[5].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                default:
                    handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[3].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[4].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[5].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                }
                break;
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
                switch (GetCardCount()) {
                case 1:
                    handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                case 2:
                    handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                case 3:
                    handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                default:
                    handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[1].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    handValues[2].ReleaseCard(rank, suit, card.GetPiqueFlag());
                    break;
                }
                break;
            default:
                handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
                break;
            }
        }

        /// <summary>
        /// Only Game35 uses extra cards. The card is added to and released in combination 0, and
        /// other games ignore it.
        /// </summary>
        internal virtual void AddExtraCard(Card card) {
            if (AlsaNor.CurrentGame != Games.Game35) {
                return;
            }
            int rank = 0;
            int suit = 0;
            int extra = 0;
            card.GetCardProperties(ref rank, ref suit, ref extra);
            handValues[0].AddCard(rank, suit);
            handValues[0].ReleaseCard(rank, suit, card.GetPiqueFlag());
        }

        /// <summary>
        /// Rank 0 resets the board in each active combination with End(). A non-zero rank adds the
        /// card, and in games 6 to 9 it also decrements AlsaNor.unseenCards.
        /// </summary>
        internal virtual void UpdateCommunityCard(int rank, int suit) {
            switch (AlsaNor.CurrentGame) {
            case Games.TexasHoldem:
            case Games.Game10:
            case Games.Game13:
                if (rank != 0) {
                    handValues[0].AddBoardCard(rank, suit);
                } else {
                    handValues[0].End();
                }
                break;
            case Games.Omaha:
            case Games.Pineapple:
            case Games.CrazyPineapple:
            case Games.LAZY_PINEAPPLE:
                if (rank != 0) {
                    handValues[0].AddBoardCard(rank, suit);
                    handValues[1].AddBoardCard(rank, suit);
                    handValues[2].AddBoardCard(rank, suit);
                    if (AlsaNor.CurrentGame == Games.Omaha) {
                        handValues[3].AddBoardCard(rank, suit);
                        handValues[4].AddBoardCard(rank, suit);
                        handValues[5].AddBoardCard(rank, suit);
                    }
                    AlsaNor.unseenCards--;
                } else {
                    handValues[0].End();
                    handValues[1].End();
                    handValues[2].End();
                    if (AlsaNor.CurrentGame == Games.Omaha) {
                        handValues[3].End();
                        handValues[4].End();
                        handValues[5].End();
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Clearing lastAction makes GetDisplayedAction return 0 until the next SetAction.
        /// </summary>
        internal virtual void ResetRound(int newStage) {
            lastAction = 0;
            stage = newStage;
            roundBet = 0;
            roundExtra = 0;
        }

        internal int GetStage() {
            return stage;
        }

        internal void SetStage(int newStage) {
            stage = newStage;
        }

        /// <summary>
        /// With one combination, ranks with the given mode and adjusts if asked. With several,
        /// CompareHand keeps the lowest rank, ties going to the later index, and fills info. The
        /// Pineapple count uses the enum range Pineapple..LAZY_PINEAPPLE, so those values must stay
        /// adjacent in Games.
        /// </summary>
        internal virtual int EvaluateHand(ref RANK_INFO info, uint mode, bool adjust) {
            int bestIndex = 0;
            int handCount = 0;
            int lowRank = 0;
            Games game = AlsaNor.CurrentGame;
            if (game == Games.Omaha) {
                handCount = 6;
            } else if (game >= Games.Pineapple && game <= Games.LAZY_PINEAPPLE) {
                handCount = 3;
            }
            int rank = 101;
            if (handCount == 0) {
                rank = handValues[0].RankHand(ref info, stage, mode);
                if (adjust) {
                    rank = AdjustRank(seat, rank);
                }
            } else {
                RANK_INFO candidate = new RANK_INFO();
                for (int i = 0; i < handCount; i++) {
                    CompareHand(i, ref info, ref candidate, ref rank, ref lowRank, ref bestIndex, adjust);
                }
            }
            // One time only, while AlsaNor.eu is set, for the seat in AlsaNor.humanSeat in games 6 to 9:
            // every held card outside the best pair gets flag 8, so later evaluations skip
            // combinations that use those cards. Clearing eu stops this from running again.
            if (AlsaNor.eu && seat == AlsaNor.humanSeat) {
                game = AlsaNor.CurrentGame;
                if (game >= Games.Omaha && game <= Games.LAZY_PINEAPPLE) {
                    Card first = handValues[bestIndex].GetHoleCard(0);
                    Card second = handValues[bestIndex].GetHoleCard(1);
                    int firstRank = first.GetRank();
                    int firstSuit = first.GetSuit();
                    int secondRank = second.GetRank();
                    int secondSuit = second.GetSuit();
                    for (int i = 0; i < cards.Count(); i++) {
                        Card card = cards.GetCard(i);
                        int cardRank = card.GetRank();
                        int cardSuit = card.GetSuit();
                        if ((cardRank != firstRank || cardSuit != firstSuit) && (cardRank != secondRank || cardSuit != secondSuit)) {
                            cards.SetCard(i, 8);
                            AlsaNor.eu = false;
                        }
                    }
                }
            }
            return rank;
        }

        internal virtual void SortCards() {
            cards.SortCards();
        }

        /// <summary>
        /// The state object starts the turn without being replaced, and its result value is not
        /// used. Action code 9 is shown first.
        /// </summary>
        internal virtual void BeginTurn() {
            int result = 0;
            isTurnActive = true;
            turnDone = false;
            ShowAction(9, 0);
            state.BeginTurn(ref result);
        }

        /// <summary>
        /// Replaces state with the result of AfterPlayerAction. The turn ends only when the new
        /// state stops waiting for input, so a state that still waits keeps isTurnActive set for
        /// the next call.
        /// </summary>
        internal virtual int ContinueTurn() {
            int result = 0;
            state = state.AfterPlayerAction(ref result);
            if (!state.waitingForInput) {
                ShowAction(9, 0);
                turnDone = true;
                isTurnActive = false;
            }
            return result;
        }

        internal virtual void ShowWaiting() {
            ShowAction(10, 0);
        }

        internal virtual void AdvanceState() {
            state = state.Continue();
        }

        /// <summary>
        /// Example: a current bet of 40 with roundBet 15 gives 25. roundBet 50 clamps to 0, and a
        /// current bet of 0 returns 0 before subtracting.
        /// </summary>
        internal virtual int GetAmountToCall() {
            int highBet = manager.GetCurrentBet();
            if (highBet == 0) {
                return 0;
            }
            int toCall = highBet - roundBet;
            if (toCall < 0) {
                toCall = 0;
            }
            return toCall;
        }

        internal virtual void SetChips(int amount) {
            chips = amount;
        }

        internal virtual int GetChips() {
            return chips;
        }

        /// <summary>
        /// For this seat, the amount is added to the round bet and taken from chips. For another
        /// seat, the move is passed to the state object. Call and raise follow the same pattern.
        /// </summary>
        internal virtual void OnBet(int seatIndex, int amount) {
            if (seatIndex == seat) {
                roundBet += amount;
                chips -= amount;
            } else {
                state = state.Bet(seatIndex, amount);
            }
        }

        internal virtual void OnCheck(int seatIndex) {
            if (seatIndex != seat) {
                state = state.Check(seatIndex);
            }
        }

        internal virtual void OnCall(int seatIndex, int amount) {
            if (seatIndex == seat) {
                roundBet += amount;
                chips -= amount;
            } else {
                state = state.Call(seatIndex, amount);
            }
        }

        internal virtual void OnRaise(int seatIndex, int amount) {
            if (seatIndex == seat) {
                roundBet += amount;
                chips -= amount;
            } else {
                state = state.Raise(seatIndex, amount);
            }
        }

        /// <summary>
        /// Another seat's fold only advances state. This seat's fold marks it, counts it, shows
        /// action 1, and detaches and empties the pile, so GetCardCount then reads the emptied
        /// pile.
        /// </summary>
        internal virtual void OnFold(int seatIndex) {
            if (seatIndex != seat) {
                state = state.Fold(seatIndex);
                return;
            }
            folded = true;
            handsFolded++;
            ShowAction(1, 0);
            dealComponent.DetachPile(this, dealDisplay, (CardPile)cards);
            cards.Empty();
        }

        /// <summary>
        /// Profit is measured as current chips minus the entry in AlsaNor.startingMoney. A loss records only
        /// the count and profit, not a chip change.
        /// </summary>
        internal virtual void OnWin(int seatIndex, int amount) {
            if (seatIndex != seat) {
                profit = chips - AlsaNor.startingMoney[seat];
                handsLost++;
                return;
            }
            chips += amount;
            profit = chips - AlsaNor.startingMoney[seatIndex];
            handsWon++;
            if (amount > bestpot) {
                bestpot = amount;
            }
            // The record rank is evaluated with mode 33 and no adjustment, so bestRank reflects
            // the real hand rather than AdjustRank's change.
            RANK_INFO info = new RANK_INFO();
            int rank = EvaluateHand(ref info, 33u, false);
            if (rank < bestRank) {
                bestRank = rank;
            }
            ShowAction(11, amount);
            if (AlsaNor.CurrentGame == Games.Game35) {
                // Game35 gets an extra panel update with 2 before the update with 10 that every
                // winner gets.
                playerComponent.Init(this, playerDisplay, 2);
            }
            playerComponent.Init(this, playerDisplay, 10);
        }

        internal virtual int GetSeat() {
            return seat;
        }

        internal GameChipComponent GetChipView() {
            return chipDisplay;
        }

        /// <summary>
        /// The held-card count is the return value of UpdateFirst. The rank, suit and extra it
        /// fills are thrown away.
        /// </summary>
        internal virtual int GetCardCount() {
            int rank = 0;
            int suit = 0;
            int extra = 0;
            return cards.UpdateFirst(ref rank, ref suit, ref extra);
        }

        /// <summary>
        /// Name of the best hand this seat has won with (high card until it wins one).
        /// </summary>
        internal string BestHand() {
            return handValues[0].HandName(bestRank);
        }

        internal virtual int GetHandsLost() {
            return handsLost;
        }

        /// <summary>
        /// Game35 returns combination 0 without ranking and leaves info, rank and lowRank
        /// untouched. Otherwise lowRank comes from mode 4, rank from mode 5 or 33, and AdjustRank
        /// applies in both the single and multi-combination paths.
        /// </summary>
        internal HandValue GetBestHand(ref RANK_INFO info, ref int rank, ref int lowRank) {
            int bestIndex = 0;
            int handCount = 0;
            if (AlsaNor.CurrentGame == Games.Game35) {
                return handValues[bestIndex];
            }
            Games game = AlsaNor.CurrentGame;
            if (game == Games.Omaha) {
                handCount = 6;
            } else if (game >= Games.Pineapple && game <= Games.LAZY_PINEAPPLE) {
                handCount = 3;
            }
            if (handCount == 0) {
                lowRank = handValues[0].RankHand(ref info, stage, 4u);
                if (AlsaNor.CurrentGame == Games.Game33 || AlsaNor.CurrentGame == Games.Game34) {
                    rank = handValues[0].RankHand(ref info, stage, 5u);
                } else {
                    rank = handValues[0].RankHand(ref info, stage, 33u);
                }
                rank = AdjustRank(seat, rank);
            } else {
                RANK_INFO candidate = new RANK_INFO();
                rank = 101;
                lowRank = 101;
                for (int i = 0; i < handCount; i++) {
                    CompareHand(i, ref info, ref candidate, ref rank, ref lowRank, ref bestIndex, true);
                }
            }
            return handValues[bestIndex];
        }

        /// <summary>
        /// Skips a combination if either hole card carries bit 8. lowRank tracks the lowest mode-4
        /// rank among all unskipped combinations, whether or not they win. candidate is reused, so
        /// the copy below reflects the mode-33 call. A tie with bestRank replaces the earlier
        /// winner.
        /// </summary>
        private void CompareHand(int index, ref RANK_INFO best, ref RANK_INFO candidate, ref int bestRank, ref int lowRank, ref int bestIndex, bool adjust) {
            bool firstMarked = false;
            bool secondMarked = false;
            Card first = handValues[index].GetHoleCard(0);
            Card second = handValues[index].GetHoleCard(1);
            if (first != null) {
                firstMarked = (first.GetColor() & 8) > 0;
            }
            if (second != null) {
                secondMarked = (second.GetColor() & 8) > 0;
            }
            if (firstMarked || secondMarked) {
                return;
            }
            int low = handValues[index].RankHand(ref candidate, stage, 4u);
            if (low < lowRank) {
                lowRank = low;
            }
            int rank = handValues[index].RankHand(ref candidate, stage, 33u);
            int adjusted = rank;
            if (adjust) {
                adjusted = AdjustRank(seat, rank);
            }
            if (adjusted > bestRank) {
                return;
            }
            bestRank = adjusted;
            best.aoo = candidate.aoo;
            best.aop = candidate.aop;
            best.expectedValue = candidate.expectedValue;
            best.aor = candidate.aor;
            best.aos = candidate.aos;
            best.handValue = candidate.handValue;
            best.topRank = candidate.topRank;
            best.bottomRank = candidate.bottomRank;
            best.flushSuit = candidate.flushSuit;
            best.bestRanks[0] = candidate.bestRanks[0];
            best.bestRanks[1] = candidate.bestRanks[1];
            best.bestRanks[2] = candidate.bestRanks[2];
            best.bestRanks[3] = candidate.bestRanks[3];
            best.bestRanks[4] = candidate.bestRanks[4];
            best.insideStraightDraw = candidate.insideStraightDraw;
            best.openStraightDraw = candidate.openStraightDraw;
            best.flushDraw = candidate.flushDraw;
            best.insideStraightFlushDraw = candidate.insideStraightFlushDraw;
            best.openStraightFlushDraw = candidate.openStraightFlushDraw;
            best.drawSuit = candidate.drawSuit;
            best.outRank = candidate.outRank;
            best.secondOutRank = candidate.secondOutRank;
            best.holdsKing = candidate.holdsKing;
            best.aph = candidate.aph;
            best.api = candidate.api;
            best.apj = candidate.apj;
            best.apk = candidate.apk;
            bestIndex = index;
        }

        /// <summary>
        /// Changes a computer seat's rank, where lower is stronger, according to seat, play style
        /// and record. The seat in AlsaNor.humanSeat, and seats without a case, are returned unchanged.
        /// The result is clamped to 0..101.
        /// </summary>
        private int AdjustRank(int seatIndex, int rank) {
            int adjusted = rank;
            if (seatIndex == AlsaNor.humanSeat) {
                return rank;
            }
            switch (seatIndex) {
            case 1:
                // Example for seat 1: rank 20 becomes 1 with style 1, or 16 otherwise.
                if (rank <= 23) {
                    if (playStyle == 1) {
                        adjusted = 1;
                    } else {
                        adjusted -= 4;
                    }
                } else if (rank <= 36) {
                    if (playStyle == 1) {
                        adjusted = 23;
                    } else if (handsWon > handsLost) {
                        adjusted -= 4;
                    }
                } else if (rank <= 44) {
                    if (playStyle == 1) {
                        adjusted = 36;
                    }
                } else if (rank <= 49) {
                    if (playStyle == 1) {
                        adjusted = 44;
                    }
                } else if (rank <= 54) {
                    // Example: rank 50 with 10 hands won and 6 lost gives a total of 16. 50 is
                    // above 8, so the rank drops by 4 to 46.
                    if (rank > (handsLost + handsWon) / 2) {
                        adjusted -= (handsLost + handsWon) / 4;
                    }
                } else if (rank <= 67) {
                    if (playStyle == 1) {
                        adjusted = 36;
                    } else {
                        adjusted -= 4;
                    }
                } else if (rank <= 79) {
                    // The AlsaNor.PlayerCount - 1 < 4 test allows the rank to be set to 67 even without
                    // play style 1. The decrement after it can then lower the value further.
                    if (playStyle == 1 || AlsaNor.PlayerCount - 1 < 4) {
                        adjusted = 67;
                    }
                    if (rank > (handsLost + handsWon) / 2) {
                        adjusted -= (handsLost + handsWon) / 4;
                    }
                } else if (rank <= 92) {
                    if (playStyle == 1) {
                        // Example: rank 85, style 1, 30 hands recorded: 101 plus 5 gives 106,
                        // which the clamp below brings back to 101.
                        adjusted = 101;
                        if (rank > (handsLost + handsWon) / 2) {
                            adjusted += (handsLost + handsWon) / 6;
                        }
                    }
                }
                break;
            case 2:
                if (rank <= 36) {
                    if (playStyle == 1) {
                        adjusted = 1;
                    } else {
                        adjusted -= 4;
                    }
                } else if (rank <= 79) {
                    if (playStyle == 1 || AlsaNor.PlayerCount - 1 < 4) {
                        adjusted = 67;
                    }
                } else if (rank <= 92) {
                    if (playStyle == 0) {
                        adjusted = 101;
                    }
                }
                break;
            case 4:
                if (rank <= 23) {
                    if (playStyle == 1) {
                        adjusted = 11;
                    } else {
                        adjusted -= 4;
                    }
                } else if (rank <= 36) {
                    if (playStyle == 1) {
                        adjusted = 23;
                    } else if (handsWon > handsLost) {
                        adjusted -= 4;
                    }
                } else if (rank <= 44) {
                    if (playStyle == 1) {
                        adjusted = 36;
                    }
                } else if (rank <= 49) {
                    if (playStyle == 1) {
                        adjusted = 44;
                    }
                } else if (rank > 54) {
                    if (rank <= 67) {
                        if (playStyle == 1) {
                            adjusted = 55;
                        }
                    } else if (rank <= 79) {
                        if (playStyle == 1 || AlsaNor.PlayerCount - 1 < 4) {
                            adjusted = 67;
                        }
                        if (rank > (handsLost + handsWon) / 2) {
                            adjusted -= (handsLost + handsWon) / 4;
                        }
                    } else if (rank <= 92) {
                        if (playStyle == 1) {
                            adjusted = 83;
                            if (rank > (handsLost + handsWon) / 2) {
                                adjusted -= (handsLost + handsWon) / 6;
                            }
                        }
                    }
                }
                break;
            case 5:
                // Seat 5 tests rank against half the recorded hands first. With no hands recorded,
                // any positive rank passes and drops by 0. Example: 40 hands and rank 30 give 30 −
                // 6 = 24. Rank 15 falls through and becomes 67 under style 1 or with fewer than 5
                // players.
                if (rank > (handsLost + handsWon) / 2) {
                    adjusted -= (handsLost + handsWon) / 6;
                } else if (rank <= 92) {
                    if (playStyle == 1 || AlsaNor.PlayerCount - 1 < 4) {
                        adjusted = 67;
                    }
                }
                break;
            }
            // Final clamp to 0..101, so the large shifts above cannot leave the rank range.
            if (adjusted > 101) {
                adjusted = 101;
            }
            if (adjusted < 0) {
                adjusted = 0;
            }
            return adjusted;
        }

        /// <summary>
        /// Asks the manager for three amounts based on this seat and amount and shows them in the
        /// amount input. The overload without an argument uses the manager's other three getters.
        /// </summary>
        internal virtual void UpdateBetRange(int amount) {
            int low = manager.GetSmallRaise(seat, amount);
            int high = manager.GetDoubleRaise(seat, amount);
            int pot = manager.GetBigRaise(seat, amount);
            manager.ShowAmountInput(low, high, pot);
        }

        internal virtual int ReadBet(ref int amount) {
            return manager.ReadAmountInput(ref amount);
        }

        internal virtual void UpdateBetRange() {
            int low = manager.GetDoubleSmallBet(seat);
            int high = manager.GetQuadrupleBet(seat);
            int pot = manager.GetDoubleBigBet(seat);
            manager.ShowAmountInput(low, high, pot);
        }

        internal virtual int ReadCurrentBet(ref int amount) {
            manager.GetDoubleSmallBet(seat);
            manager.GetQuadrupleBet(seat);
            manager.GetDoubleBigBet(seat);
            return manager.ReadAmountInput(ref amount);
        }

        /// <summary>
        /// An amount to call larger than the seat's chips is shown as 0. Example: 80 owed with 50
        /// chips shows 0.
        /// </summary>
        internal virtual void UpdateRaiseRange(int amount) {
            int toCall = GetAmountToCall();
            int low = manager.GetSmallRaise(seat, amount);
            int high = manager.GetDoubleRaise(seat, amount);
            int pot = manager.GetBigRaise(seat, amount);
            if (toCall > chips) {
                toCall = 0;
            }
            manager.ShowActionInput(toCall, low, high, pot);
        }

        internal virtual int ReadRaise(ref int amount) {
            return manager.ReadActionInput(ref amount);
        }

        /// <summary>
        /// Unlike the raise ranges, the amount to call is passed through unchanged even when it
        /// exceeds chips.
        /// </summary>
        internal virtual void UpdateCallRange(int amount) {
            int pot = manager.GetBigRaise(seat, amount);
            int high = manager.GetDoubleRaise(seat, amount);
            int low = manager.GetSmallRaise(seat, amount);
            manager.ShowChoiceInput(low, high, pot, GetAmountToCall());
        }

        internal virtual int ReadCall(ref int amount) {
            return manager.ReadChoiceInput(ref amount);
        }

        internal virtual void UpdateRaiseRange() {
            int toCall = GetAmountToCall();
            int low = manager.GetDoubleSmallBet(seat);
            int high = manager.GetQuadrupleBet(seat);
            int pot = manager.GetDoubleBigBet(seat);
            if (toCall > chips) {
                toCall = 0;
            }
            manager.ShowActionInput(toCall, low, high, pot);
        }

        internal virtual int ReadCurrentRaise(ref int amount) {
            GetAmountToCall();
            manager.GetDoubleSmallBet(seat);
            manager.GetQuadrupleBet(seat);
            manager.GetDoubleBigBet(seat);
            return manager.ReadActionInput(ref amount);
        }

        /// <summary>
        /// Redraws only the count, and only for seats 0 to 5.
        /// </summary>
        internal void ShowChips() {
            if (seat > 5) {
                return;
            }
            chipComponent.ShowCount(this, chipDisplay, chips);
        }

        internal void ShowActive() {
            playerComponent.Init(this, playerDisplay, 1);
        }
    }
}
