namespace AlsaNor
{
    internal partial class HandValue
    {
        internal int TestFlush(ref RANK_INFO meHand, uint mask)
        {
            for (int suit = 1; suit <= 4; suit++)
            {
                uint num;
                if (mask == 4u)
                {
                    // With mask 4 only row 15 is counted, so row 0 cards cannot add to the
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
                    this.MarkCards(1, 14, suit, suit);
                    meHand.flushSuit = suit;
                    for (int rankValue = 2; rankValue <= 14; rankValue++)
                    {
                        if (this.grid[rankValue, suit] != 0u)
                        {
                            meHand.bottomRank = rankValue;
                            break;
                        }
                    }
                    for (int rankValue2 = 14; rankValue2 >= 2; rankValue2--)
                    {
                        if (this.grid[rankValue2, suit] != 0u)
                        {
                            meHand.topRank = rankValue2;
                            break;
                        }
                    }
                    // Rank value falls as the top card rises, so a stronger flush scores lower:
                    // ace-high gives 44 - 14 + 7 = 37, six-high gives 45.
                    meHand.handValue = 44 - meHand.topRank + 7;
                    // The best five are the highest cards of the flush suit only, since cards of
                    // other suits take no part in a flush's tie-break.
                    int items = 0;
                    for (int rankValue3 = 14; rankValue3 >= 2 && items < 5; rankValue3--)
                    {
                        if (this.grid[rankValue3, suit] != 0u)
                        {
                            meHand.bestRanks[items++] = rankValue3;
                        }
                    }
                    this.findHighCards(ref meHand);
                    return meHand.handValue;
                }
            }
            return 0;
        }
        internal int TestFlushDraw(ref RANK_INFO meHand, uint mask)
        {
            meHand.flushDraw = 0;
            for (int suit = 1; suit <= 4; suit++)
            {
                uint num;
                if (mask == 4u)
                {
                    num = this.grid[15, suit];
                }
                else
                {
                    num = this.grid[0, suit] + this.grid[15, suit];
                }
                // Three of one suit is noted without its suit and the later suits are still
                // tried; a four-card draw returns at once and stores the suit in drawSuit.
                if (num == 3u)
                {
                    meHand.flushDraw = 3;
                }
                if (num == 4u)
                {
                    meHand.flushDraw = 4;
                    meHand.drawSuit = suit;
                    return 1;
                }
            }
            return meHand.flushDraw == 3 ? 1 : 0;
        }
        internal int TestStraight(ref RANK_INFO meHand, uint mask)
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
                    this.MarkCards(high - 4, high, 1, 4);
                    // Ace-high straight scores 54 - 14 + 5 = 45 and five-high scores 54; the
                    // straight search starts at the ace so the first match is the best.
                    meHand.handValue = 54 - high + 5;
                    meHand.topRank = high;
                    meHand.bottomRank = high - 4;
                    this.findHighCards(ref meHand);
                    return meHand.handValue;
                }
            }
            return 0;
        }
        internal int TestStraightDraw(ref RANK_INFO meHand, uint mask)
        {
            meHand.openStraightDraw = 0;
            meHand.insideStraightDraw = 0;
            for (int high = 14; high >= 3; high--)
            {
                if ((this.grid[high, 0] != 0u || this.grid[high, 5] != 0u) && (this.grid[high - 1, 0] != 0u || this.grid[high - 1, 5] != 0u) && (this.grid[high - 2, 0] != 0u || this.grid[high - 2, 5] != 0u))
                {
                    // Four in a row takes priority over any gap shape; at the ace-high run
                    // secondOutRank is left as it was, since no card exists above the ace.
                    if (high >= 4 && (this.grid[high - 3, 0] != 0u || this.grid[high - 3, 5] != 0u))
                    {
                        meHand.openStraightDraw = 4;
                        meHand.outRank = high - 4;
                        if (high < 14)
                        {
                            meHand.secondOutRank = high + 1;
                        }
                        break;
                    }
                    // Three in a row with a one-rank gap above it, such as 7-8-9 and J, is
                    // recorded as a gutshot needing high + 1.
                    if (high <= 12 && (this.grid[high + 2, 0] != 0u || this.grid[high + 2, 5] != 0u))
                    {
                        meHand.insideStraightDraw = 4;
                        meHand.outRank = high + 1;
                        meHand.secondOutRank = 0;
                        break;
                    }
                    if (high >= 5 && (this.grid[high - 4, 0] != 0u || this.grid[high - 4, 5] != 0u))
                    {
                        meHand.insideStraightDraw = 4;
                        meHand.outRank = high - 3;
                        meHand.secondOutRank = 0;
                        break;
                    }
                    // A bare three-card run only marks openStraightDraw = 3 when no stronger draw
                    // was found, and the scan keeps going looking for one.
                    if (meHand.openStraightDraw == 0 && meHand.insideStraightDraw == 0)
                    {
                        meHand.openStraightDraw = 3;
                    }
                }
            }
            if (meHand.openStraightDraw == 4 || meHand.insideStraightDraw != 0)
            {
                return 1;
            }
            // Second pass finds the split shape with the middle rank missing, for example 5-6 and
            // 8-9 needing the 7, stored in outRank.
            for (int high = 14; high >= 5; high--)
            {
                if ((this.grid[high, 0] != 0u || this.grid[high, 5] != 0u) && (this.grid[high - 1, 0] != 0u || this.grid[high - 1, 5] != 0u) && (this.grid[high - 3, 0] != 0u || this.grid[high - 3, 5] != 0u) && (this.grid[high - 4, 0] != 0u || this.grid[high - 4, 5] != 0u))
                {
                    meHand.insideStraightDraw = 4;
                    meHand.openStraightDraw = 0;
                    meHand.outRank = high - 2;
                    meHand.secondOutRank = 0;
                    break;
                }
            }
            if (meHand.openStraightDraw != 0 || meHand.insideStraightDraw != 0)
            {
                return 1;
            }
            return 0;
        }
        internal int TestThreeOfKind(ref RANK_INFO meHand, uint mask)
        {
            for (int i = 14; i >= 2; i--)
            {
                uint num;
                if (mask == 4u)
                {
                    num = this.grid[i, 5];
                }
                else
                {
                    num = this.grid[i, 0] + this.grid[i, 5];
                }
                if (num == 3u)
                {
                    this.MarkCards(i, i, 1, 4);
                    // Trip aces score 67 - 14 + 2 = 55 and trip twos 67; exactly three are
                    // required, so a rank holding four is skipped.
                    meHand.handValue = 67 - i + 2;
                    meHand.topRank = i;
                    meHand.bottomRank = 0;
                    this.FillBestRanks(14, 1, ref meHand, mask);
                    this.findHighCards(ref meHand);
                    return meHand.handValue;
                }
            }
            return 0;
        }
        internal int TestTwoPair(ref RANK_INFO meHand, uint mask)
        {
            int highPair = 0;
            for (int i = 14; i >= 2; i--)
            {
                uint num;
                if (mask == 4u)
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
                if (mask == 4u)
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
                    this.MarkCards(j, j, 1, 4);
                    this.MarkCards(highPair, highPair, 1, 4);
                    // Only the higher pair sets the value, so aces-up scores 82 - 14 = 68 whatever
                    // the second pair is; bottomRank keeps the second pair for tie handling
                    // elsewhere.
                    meHand.handValue = 82 - highPair;
                    meHand.topRank = highPair;
                    meHand.bottomRank = j;
                    meHand.flushSuit = 0;
                    this.FillBestRanks(14, 1, ref meHand, mask);
                    this.findHighCards(ref meHand);
                    return meHand.handValue;
                }
            }
            return 0;
        }
    }
}
