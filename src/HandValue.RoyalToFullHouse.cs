/*
 * Rates a hand from grid, indexed by rank row and suit column, as a royal flush, straight flush,
 * four of a kind or full house, and also looks for straight flush draws. Rows 0 and 15 are summed
 * as suit counts, and columns 0 and 5 as rank counts. When mask is 4, only row 15 or column 5 is
 * counted. Each made-hand check marks the cards it used, fills info and returns info.handValue,
 * where smaller values are stronger; 0 means no match.
 */
namespace AlsaNor
{
    partial class HandValue
    {
        /// <summary>
        /// Tries suits 1 to 4 in order and returns 1 for the first suit whose ranks 10 to 14 all
        /// share a bit with mask; info is written only on success.
        /// </summary>
        internal int CheckRoyalFlush(ref RANK_INFO info, uint mask)
        {
            for (int suitI = 1; suitI <= 4; suitI++)
            {
                // Row 0 plus row 15 of grid gives the card count for each suit. Fewer than five
                // cards in a suit cannot make a flush, so the rank checks are skipped.
                if (grid[0, suitI] + grid[15, suitI] >= 5)
                {
                    // In Omaha, a royal with four or more board cards in it rejects the
                    // hand outright, and no other suit is tried.
                    if (AlsaNor.CurrentGame == Games.Omaha && IsBoardCard(10, suitI) + IsBoardCard(11, suitI) + IsBoardCard(12, suitI) + IsBoardCard(13, suitI) + IsBoardCard(14, suitI) >= 4)
                    {
                        return 0;
                    }

                    // Each rank must be present and overlap mask, so a card excluded by mask
                    // breaks the royal even when the suit count passed.
                    if (grid[10, suitI] != 0 && (grid[10, suitI] & mask) > 0 &&
                        grid[11, suitI] != 0 && (grid[11, suitI] & mask) > 0 &&
                        grid[12, suitI] != 0 && (grid[12, suitI] & mask) > 0 &&
                        grid[13, suitI] != 0 && (grid[13, suitI] & mask) > 0 &&
                        grid[14, suitI] != 0 && (grid[14, suitI] & mask) != 0)
                    {
                        MarkCards(10, 14, suitI, suitI);
                        info.handValue = 1;
                        info.flushSuit = suitI;
                        return info.handValue;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Within a suit the top rank runs downward, so the first run found is the strongest in
        /// that suit; ace-high is not tried here.
        /// </summary>
        internal int CheckStraightFlush(ref RANK_INFO info, uint mask)
        {
            for (int suitI = 1; suitI <= 4; suitI++)
            {
                if (grid[0, suitI] + grid[15, suitI] >= 5)
                {
                    // The lowest run checked, with i at 5, spans rows 1 to 5.
                    for (int i = 13; i >= 5; --i)
                    {
                        if (grid[i - 4, suitI] != 0 && (grid[i - 4, suitI] & mask) > 0 &&
                            grid[i - 3, suitI] != 0 && (grid[i - 3, suitI] & mask) > 0 &&
                            grid[i - 2, suitI] != 0 && (grid[i - 2, suitI] & mask) > 0 &&
                            grid[i - 1, suitI] != 0 && (grid[i - 1, suitI] & mask) > 0 &&
                            grid[i, suitI] != 0 && (grid[i, suitI] & mask) != 0)
                        {
                            // In Omaha a run with four or more board cards in it is passed over
                            // and the lower runs are tried.
                            if (AlsaNor.CurrentGame == Games.Omaha && IsBoardCard(i - 4, suitI) + IsBoardCard(i - 3, suitI) + IsBoardCard(i - 2, suitI) + IsBoardCard(i - 1, suitI) + IsBoardCard(i, suitI) > 3)
                            {
                                continue;
                            }

                            MarkCards(i - 4, i, suitI, suitI);
                            // King-high (i = 13) gives 10 - 13 + 5 = 2 and i = 5 gives 10, so
                            // straight flushes fill 2 to 10, just behind the royal's 1.
                            info.handValue = 10 - i + 5;
                            info.topRank = i;
                            info.bottomRank = i - 4;
                            info.flushSuit = suitI;
                            findHighCards(ref info);
                            return info.handValue;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets openStraightFlushDraw to 4 for an open four-card run and insideStraightFlushDraw
        /// to 4 for a run with a gap. outRank and secondOutRank mark the ranks involved. Returns 1
        /// when either is set.
        /// </summary>
        internal int CheckStraightFlushDraw(ref RANK_INFO info, uint mask)
        {
            int count;

            // Only the two draw fields are cleared; outRank, secondOutRank and drawSuit keep
            // earlier values until a draw overwrites them.
            info.openStraightFlushDraw = 0;
            info.insideStraightFlushDraw = 0;

            for (int suitI = 1; suitI <= 4; suitI++)
            {
                if (mask == 4)
                {
                    count = (int)grid[15, suitI];
                }
                else
                {
                    count = (int)(grid[0, suitI] + grid[15, suitI]);
                }

                if (count >= 3)
                {
                    for (int i = 14; i >= 5; --i)
                    {
                        // Anchors on ranks i-2, i-1 and i. These presence checks ignore mask.
                        if (grid[i - 2, suitI] != 0 && grid[i - 1, suitI] != 0 && grid[i, suitI] != 0)
                        {
                            if (grid[i - 3, suitI] != 0)
                            {
                                // Example: ranks 9, 10, 11 and 12 with i = 12 give outRank 8 and
                                // secondOutRank 13.
                                info.openStraightFlushDraw = 4;
                                info.outRank = i - 4;
                                if (i != 14)
                                {
                                    // Above an ace there is no rank, so secondOutRank stays unchanged
                                    // when i is 14.
                                    info.secondOutRank = i + 1;
                                }
                                info.drawSuit = suitI;
                                // break leaves only the rank loop, so a later suit can still
                                // overwrite these fields.
                                break;
                            }

                            // Ranks i-2, i-1, i and i+2 leave a gap at i+1; i <= 12 keeps i+2
                            // within row 14.
                            if (i <= 12 && grid[i + 2, suitI] != 0)
                            {
                                info.insideStraightFlushDraw = 4;
                                info.outRank = i + 1;
                                info.secondOutRank = 0;
                                info.drawSuit = suitI;
                                break;
                            }

                            // Ranks i-4, i-2, i-1 and i leave the gap at i-3.
                            if (i >= 5 && grid[i - 4, suitI] != 0)
                            {
                                info.insideStraightFlushDraw = 4;
                                info.outRank = i - 3;
                                info.secondOutRank = 0;
                                info.drawSuit = suitI;
                                break;
                            }

                            if (info.openStraightFlushDraw == 0 && info.insideStraightFlushDraw == 0)
                            {
                                // A bare three-card run is noted as 3 only while no four-card draw
                                // has been recorded.
                                info.openStraightFlushDraw = 3;
                            }
                        }
                    }
                }
            }

            // A 3 alone does not return here, so the second pass still runs.
            if (info.openStraightFlushDraw == 4 || info.insideStraightFlushDraw != 0)
            {
                return 1;
            }

            for (int suitI = 1; suitI <= 4; suitI++)
            {
                if (mask == 4)
                {
                    count = (int)grid[15, suitI];
                }
                else
                {
                    count = (int)(grid[0, suitI] + grid[15, suitI]);
                }

                // This pass needs four cards in the suit and matches two adjacent pairs split by
                // one missing rank.
                if (count >= 4)
                {
                    for (int i = 14; i >= 5; --i)
                    {
                        if (grid[i, suitI] != 0 && grid[i - 1, suitI] != 0)
                        {
                            // Matches ranks i, i-1, i-3 and i-4, with the gap at i-2. outRank
                            // records that missing rank.
                            if (i >= 5 && grid[i - 3, suitI] != 0 && grid[i - 4, suitI] != 0)
                            {
                                // With no break, scanning continues, so the lowest match in the
                                // last matching suit is what stays in info.
                                info.insideStraightFlushDraw = 4;
                                info.outRank = i - 2;
                                info.secondOutRank = 0;
                                info.drawSuit = suitI;
                            }
                        }
                    }
                }
            }

            // Here a three-card run marked 3 also returns 1.
            if (info.openStraightFlushDraw != 0 || info.insideStraightFlushDraw != 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Ranks are scanned upward from 2, and the first rank with exactly four cards is used.
        /// </summary>
        internal int CheckFourOfAKind(ref RANK_INFO info, uint mask)
        {
            int count;

            for (int rank = 2; rank <= 14; rank++)
            {
                if (mask == 4)
                {
                    count = (int)grid[rank, 5];
                }
                else
                {
                    count = (int)(grid[rank, 0] + grid[rank, 5]);
                }

                if (count == 4)
                {
                    // In Omaha, four column 5 cards of that rank reject the hand at once; higher
                    // ranks are not tried.
                    if (AlsaNor.CurrentGame == Games.Omaha && grid[rank, 5] >= 4)
                    {
                        return 0;
                    }

                    MarkCards(rank, rank, 1, 4);
                    // Rank 14 gives 23 - 14 + 2 = 11 and rank 2 gives 23, so quads fill 11 to 23.
                    info.handValue = 23 - rank + 2;
                    int quadRank = rank;
                    int kicker = 0;
                    // quadRank is passed by ref, so topRank takes whatever FindKicker leaves in
                    // it; kicker is not stored.
                    FindKicker(1, ref quadRank, ref kicker, mask);
                    info.topRank = quadRank;
                    findHighCards(ref info);
                    return info.handValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Takes the highest rank with exactly three cards, then the highest other rank with
        /// two or more: a second set of three serves as the pair.
        /// </summary>
        internal int CheckFullHouse(ref RANK_INFO info, uint mask)
        {
            int tripsRank = 0;
            int count = 0;

            // Only an exact count of three counts as trips, so a rank with four cards never starts
            // a full house here.
            for (int rank = 14; rank >= 2; rank--)
            {
                if (mask == 4)
                {
                    count = (int)grid[rank, 5];
                }
                else
                {
                    count = (int)(grid[rank, 0] + grid[rank, 5]);
                }

                if (count == 3)
                {
                    tripsRank = rank;
                    break;
                }
            }

            // Without trips, info is left untouched.
            if (tripsRank == 0)
            {
                return 0;
            }

            count = 0;
            // This scan also runs from the ace down and skips the trips rank, so the highest other
            // rank with two or more cards is used.
            for (int rank = 14; rank >= 2; rank--)
            {
                if (rank == tripsRank)
                {
                    continue;
                }

                if (mask == 4)
                {
                    count = (int)grid[rank, 5];
                }
                else
                {
                    count = (int)(grid[rank, 0] + grid[rank, 5]);
                }

                if (count >= 2)
                {
                    // In Omaha, if column 5 supplies four or more of the five cards,
                    // the hand is rejected.
                    if (AlsaNor.CurrentGame == Games.Omaha && grid[tripsRank, 5] + grid[rank, 5] >= 4)
                    {
                        return 0;
                    }

                    MarkCards(rank, rank, 1, 4);
                    MarkCards(tripsRank, tripsRank, 1, 4);
                    // Aces full give 36 - 14 + 2 = 24 and twos full give 36; trips of kings give
                    // 25.
                    info.handValue = 36 - tripsRank + 2;
                    // topRank holds the pair rank; the trips rank is carried only by handValue.
                    info.topRank = rank;
                    findHighCards(ref info);
                    return info.handValue;
                }
            }
            return 0;
        }
    }
}
