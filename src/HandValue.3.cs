namespace AlsaNor
{
    internal partial class HandValue
    {
        internal int TestFlush(ref RANK_INFO meHand, uint finishStage)
        {
            for (int suit = 1; suit <= 4; suit++)
            {
                uint num;
                if (finishStage == 4u)
                {
                    // At finishStage 4 only row 15 is counted, so row 0 cards cannot add to the
                    // suit total at that stage.
                    num = this.grid[15, suit];
                }
                else
                {
                    num = this.grid[0, suit] + this.grid[15, suit];
                }
                if (num >= 5u)
                {
                    // Under Omaha the flush only counts when two of the suit's cards sit in row 0
                    // and three in row 15; fewer rejects the hand outright and stops checking the
                    // remaining suits.
                    if (AlsaNor.CurrentGame == Games.Omaha && (this.grid[0, suit] < 2u || this.grid[15, suit] < 3u))
                    {
                        return 0;
                    }
                    this.cBest(1, 14, suit, suit);
                    meHand.aow = suit;
                    for (int rankValue = 2; rankValue <= 14; rankValue++)
                    {
                        if (this.grid[rankValue, suit] != 0u)
                        {
                            meHand.aov = rankValue;
                            break;
                        }
                    }
                    for (int rankValue2 = 14; rankValue2 >= 2; rankValue2--)
                    {
                        if (this.grid[rankValue2, suit] != 0u)
                        {
                            meHand.aou = rankValue2;
                            break;
                        }
                    }
                    // Rank value falls as the top card rises, so a stronger flush scores lower:
                    // ace-high gives 44 - 14 + 7 = 37, six-high gives 45.
                    meHand.aot = 44 - meHand.aou + 7;
                    // The best five are the highest cards of the flush suit only, since cards of
                    // other suits take no part in a flush's tie-break.
                    int items = 0;
                    for (int rankValue3 = 14; rankValue3 >= 2 && items < 5; rankValue3--)
                    {
                        if (this.grid[rankValue3, suit] != 0u)
                        {
                            meHand.aox[items++] = rankValue3;
                        }
                    }
                    this.findHighCards(ref meHand);
                    return meHand.aot;
                }
            }
            return 0;
        }
        internal int TestFlushDraw(ref RANK_INFO meHand, uint finishStage)
        {
            meHand.apa = 0;
            for (int suit = 1; suit <= 4; suit++)
            {
                uint num;
                if (finishStage == 4u)
                {
                    num = this.grid[15, suit];
                }
                else
                {
                    num = this.grid[0, suit] + this.grid[15, suit];
                }
                // Three of one suit is noted without its suit and the later suits are still
                // tried; a four-card draw returns at once and stores the suit in apd.
                if (num == 3u)
                {
                    meHand.apa = 3;
                }
                if (num == 4u)
                {
                    meHand.apa = 4;
                    meHand.apd = suit;
                    return 1;
                }
            }
            return meHand.apa == 3 ? 1 : 0;
        }
        internal int TestStraight(ref RANK_INFO meHand, uint finishStage)
        {
            for (int high = 14; high >= 5; high--)
            {
                bool found = true;
                for (int rankValue = high - 4; rankValue <= high; rankValue++)
                {
                    // A rank is present when either column 0 or column 5 holds it; checking both
                    // is what lets the two card groups combine into one run.
                    if (this.grid[rankValue, 0] == 0u && this.grid[rankValue, 5] == 0u)
                    {
                        found = false;
                        break;
                    }
                }
                if (found)
                {
                    // Under Omaha a straight with four or five of its ranks from column 5 is
                    // passed over, and the lower straights are tried.
                    if (AlsaNor.CurrentGame == Games.Omaha && this.grid[high - 4, 5] + this.grid[high - 3, 5] + this.grid[high - 2, 5] + this.grid[high - 1, 5] + this.grid[high, 5] >= 4u)
                    {
                        continue;
                    }
                    this.cBest(high - 4, high, 1, 4);
                    // Ace-high straight scores 54 - 14 + 5 = 45 and five-high scores 54; the
                    // straight search starts at the ace so the first match is the best.
                    meHand.aot = 54 - high + 5;
                    meHand.aou = high;
                    meHand.aov = high - 4;
                    this.findHighCards(ref meHand);
                    return meHand.aot;
                }
            }
            return 0;
        }
        internal int TestStraightDraw(ref RANK_INFO meHand, uint finishStage)
        {
            meHand.aoz = 0;
            meHand.aoy = 0;
            for (int high = 14; high >= 3; high--)
            {
                if ((this.grid[high, 0] != 0u || this.grid[high, 5] != 0u) && (this.grid[high - 1, 0] != 0u || this.grid[high - 1, 5] != 0u) && (this.grid[high - 2, 0] != 0u || this.grid[high - 2, 5] != 0u))
                {
                    // Four in a row takes priority over any gap shape; at the ace-high run apf is
                    // left as it was, since no card exists above the ace.
                    if (high >= 4 && (this.grid[high - 3, 0] != 0u || this.grid[high - 3, 5] != 0u))
                    {
                        meHand.aoz = 4;
                        meHand.ape = high - 4;
                        if (high < 14)
                        {
                            meHand.apf = high + 1;
                        }
                        break;
                    }
                    // Three in a row with a one-rank gap above it, such as 7-8-9 and J, is
                    // recorded as a gutshot needing high + 1.
                    if (high <= 12 && (this.grid[high + 2, 0] != 0u || this.grid[high + 2, 5] != 0u))
                    {
                        meHand.aoy = 4;
                        meHand.ape = high + 1;
                        meHand.apf = 0;
                        break;
                    }
                    if (high >= 5 && (this.grid[high - 4, 0] != 0u || this.grid[high - 4, 5] != 0u))
                    {
                        meHand.aoy = 4;
                        meHand.ape = high - 3;
                        meHand.apf = 0;
                        break;
                    }
                    // A bare three-card run only marks aoz = 3 when no stronger draw was found,
                    // and the scan keeps going looking for one.
                    if (meHand.aoz == 0 && meHand.aoy == 0)
                    {
                        meHand.aoz = 3;
                    }
                }
            }
            if (meHand.aoz == 4 || meHand.aoy != 0)
            {
                return 1;
            }
            // Second pass finds the split shape with the middle rank missing, for example 5-6 and
            // 8-9 needing the 7, stored in ape.
            for (int high = 14; high >= 5; high--)
            {
                if ((this.grid[high, 0] != 0u || this.grid[high, 5] != 0u) && (this.grid[high - 1, 0] != 0u || this.grid[high - 1, 5] != 0u) && (this.grid[high - 3, 0] != 0u || this.grid[high - 3, 5] != 0u) && (this.grid[high - 4, 0] != 0u || this.grid[high - 4, 5] != 0u))
                {
                    meHand.aoy = 4;
                    meHand.aoz = 0;
                    meHand.ape = high - 2;
                    meHand.apf = 0;
                    break;
                }
            }
            if (meHand.aoz != 0 || meHand.aoy != 0)
            {
                return 1;
            }
            return 0;
        }
        internal int TestThreeOfKind(ref RANK_INFO meHand, uint finishStage)
        {
            for (int i = 14; i >= 2; i--)
            {
                uint num;
                if (finishStage == 4u)
                {
                    num = this.grid[i, 5];
                }
                else
                {
                    num = this.grid[i, 0] + this.grid[i, 5];
                }
                if (num == 3u)
                {
                    this.cBest(i, i, 1, 4);
                    // Trip aces score 67 - 14 + 2 = 55 and trip twos 67; exactly three are
                    // required, so a rank holding four is skipped.
                    meHand.aot = 67 - i + 2;
                    meHand.aou = i;
                    meHand.aov = 0;
                    this.cBest(14, 1, ref meHand, finishStage);
                    this.findHighCards(ref meHand);
                    return meHand.aot;
                }
            }
            return 0;
        }
        internal int TestTwoPair(ref RANK_INFO meHand, uint finishStage)
        {
            int highPair = 0;
            for (int i = 14; i >= 2; i--)
            {
                uint num;
                if (finishStage == 4u)
                {
                    num = this.grid[i, 5];
                }
                else
                {
                    num = this.grid[i, 0] + this.grid[i, 5];
                }
                // Exactly two is required, so a rank holding three or four cards is never taken as
                // a pair.
                if (num == 2u)
                {
                    highPair = i;
                    break;
                }
            }
            if (highPair == 0)
            {
                return 0;
            }
            for (int j = highPair - 1; j >= 2; j--)
            {
                uint num;
                if (finishStage == 4u)
                {
                    num = this.grid[j, 5];
                }
                else
                {
                    num = this.grid[j, 0] + this.grid[j, 5];
                }
                if (num == 2u)
                {
                    // Under Omaha two pairs that together take four or more cards from column 5
                    // are rejected, and lower second pairs are not tried.
                    if (AlsaNor.CurrentGame == Games.Omaha && this.grid[highPair, 5] + this.grid[j, 5] >= 4u)
                    {
                        return 0;
                    }
                    this.cBest(j, j, 1, 4);
                    this.cBest(highPair, highPair, 1, 4);
                    // Only the higher pair sets the value, so aces-up scores 82 - 14 = 68 whatever
                    // the second pair is; aov keeps the second pair for tie handling elsewhere.
                    meHand.aot = 82 - highPair;
                    meHand.aou = highPair;
                    meHand.aov = j;
                    meHand.aow = 0;
                    this.cBest(14, 1, ref meHand, finishStage);
                    this.findHighCards(ref meHand);
                    return meHand.aot;
                }
            }
            return 0;
        }
    }
}
