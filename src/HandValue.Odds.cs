using System.Linq;

namespace AlsaNor
{
 partial class HandValue
 {
  ///////////////
  // Methods
  ///////////////

  /// <summary>
  /// Hands up to the given number of open, unmarked cards to DiscardCard,
  /// going from the lowest rank upwards.
  /// </summary>
  /// <param name="count">Number of cards still to hand over.</param>
  internal void DiscardLowest(int count)
  {
   // The remaining count is checked once per rank and once per card.
   for (int rank = 2; rank <= 14 && count > 0; rank++)
   {
    for (int slot = 1; slot <= 4 && count > 0; slot++)
    { //Check each suit slot of this rank
     // Bit 1 marks a card as open and bit 8 as already handed over. Only open, unmarked cards are
     // passed on.
     if (((grid[rank, slot] & 1u) > 0u) &&
      ((grid[rank, slot] & 8u) == 0u))
     { //Card is open and not yet marked
      count--;
      DiscardCard(rank, slot);
     }
    }
   }
  }

  /// <summary>
  /// Returns 1 when some rank holds exactly two cards, otherwise 0.
  /// </summary>
  /// <returns></returns>
  internal int HasPair()
  {
   for (int rank = 1; rank <= 14; rank++)
   {
    if (grid[rank, 0] == 2u)
     return 1;
   }
   return 0;
  }

  /// <summary>
  /// Returns 1 when the open bit of the given table entry is set, otherwise 0.
  /// </summary>
  /// <param name="rank"></param>
  /// <param name="slot"></param>
  /// <returns></returns>
  internal int IsOpenCard(int rank, int slot)
  {
   if ((grid[rank, slot] & 1u) <= 0u)
    return 0;
   return 1;
  }

  /// <summary>
  /// Sets or clears the mark bit (8) on a block of table entries,
  /// depending on active.
  /// </summary>
  /// <param name="firstRank"></param>
  /// <param name="lastRank"></param>
  /// <param name="firstSlot"></param>
  /// <param name="lastSlot"></param>
  internal void MarkCards(int firstRank, int lastRank, int firstSlot, int lastSlot)
  {
   int rank, slot;
   // A nonzero active sets bit 8 and zero clears it. All other bits of each entry are kept.
   if (active != 0)
   {
    for (slot = firstSlot; slot <= lastSlot; slot++)
    {
     for (rank = firstRank; rank <= lastRank; rank++)
     {
      grid[rank, slot] |= 8u; //Mark the card
     }
    }
   }
   else
   {
    for (slot = firstSlot; slot <= lastSlot; slot++)
    {
     for (rank = firstRank; rank <= lastRank; rank++)
     {
      grid[rank, slot] &= ~8u; //Clear the mark
     }
    }
   }
  }

  /// <summary>
  /// Returns the count column of the given rank.
  /// </summary>
  /// <param name="rank"></param>
  /// <returns></returns>
  internal uint HasRank(int rank)
  {
   return grid[rank, 0];
  }

  /// <summary>
  /// Finds the first rank, starting at the given one, whose count is not zero.
  /// </summary>
  /// <param name="rank"></param>
  /// <returns>The rank found, or 0 if there is none.</returns>
  internal int RankAt(int rank)
  {
   int j;
   for (j = rank; j <= 14; j++)
   {
    // Ranks start above 0, so a return of 0 can only mean that no rank was found.
    if (grid[j, 0] != 0u)
     return j;
   }
   return 0;
  }

  /// <summary>
  /// Returns the hand name stored at the given index.
  /// </summary>
  /// <param name="index"></param>
  /// <returns></returns>
  internal string HandName(int index)
  {
   return handNames[index];
  }

  /// <summary>
  /// Collects the outs of every kind for the hand and sums the odds
  /// that fit the hand value found.
  /// </summary>
  /// <param name="stage"></param>
  /// <returns></returns>
  internal double WinProbability(int stage)
  {
   //Variables
   RANK_INFO info;
   double odds;
   int outs;
   int handvalue;
   double pairOdds, tripsOdds, quadsOdds, straightOdds, drawOdds, rankOdds;

   info = new RANK_INFO();
   odds = 0d;
   outs = 0;
   // Rank info is filled here before the out counters below read its outRank and secondOutRank
   // ranks.
   handvalue = RankHand(ref info, stage, 1u);
   // totalOuts ends up as the total outs of every kind found in this call.
   totalOuts = 0;
   // Each counter adds to outs and divides the running value, so outs is reset to 0 before every
   // call. Otherwise each odds value would also include the outs of the kinds before it.
   pairOdds = MatchOdds(1u, ref outs);
   totalOuts += outs;
   outs = 0;
   tripsOdds = MatchOdds(2u, ref outs);
   totalOuts += outs;
   outs = 0;
   quadsOdds = MatchOdds(3u, ref outs);
   totalOuts += outs;
   outs = 0;
   straightOdds = StraightOdds(info, ref outs);
   totalOuts += outs;
   outs = 0;
   drawOdds = FlushOdds(ref outs);
   totalOuts += outs;
   outs = 0;
   rankOdds = StraightFlushOdds(info, ref outs);
   totalOuts += outs;

   // Hand values up to 54 get no drawing odds at all.
   if (handvalue <= 54)
    return 0d;

   // This first range is tested on info.handValue, which RankHand returned as handvalue: the same value.
   if (handvalue >= 55 && !(info.handValue > 67))
   {
    odds = pairOdds;
    odds += quadsOdds;
    return odds;
   }
   if (handvalue >= 68 && !(handvalue > 79))
   {
    odds = tripsOdds;
    return odds;
   }
   if (handvalue >= 80 && !(handvalue > 92))
   {
    odds = pairOdds;
    odds += tripsOdds;
    return odds;
   }
   // Straight and flush draws are checked from openStraightFlushDraw down to insideStraightDraw.
   // The first field that equals 4 picks which odds are summed.
   if (info.openStraightFlushDraw == 4)
   {
    odds = pairOdds;
    odds += rankOdds;
    odds += straightOdds;
    odds += drawOdds;
    return odds;
   }
   if (info.insideStraightFlushDraw == 4)
   {
    odds = pairOdds;
    odds += rankOdds;
    odds += straightOdds;
    odds += drawOdds;
    return odds;
   }
   if (info.flushDraw == 4)
   {
    odds = pairOdds;
    odds += drawOdds;
    return odds;
   }
   if (info.openStraightDraw == 4)
   {
    odds = pairOdds;
    odds += straightOdds;
    odds += drawOdds;
    return odds;
   }
   if (info.insideStraightDraw == 4)
   {
    odds = pairOdds;
    odds += straightOdds;
    return odds;
   }
   // When no field equals 4, only the pair odds count.
   odds = pairOdds;
   return odds;
  }

  /// <summary>
  /// Counts the cards left for every rank that holds the given number of cards
  /// and returns them as a share of the cards still unseen.
  /// </summary>
  /// <param name="count">1 to 3 cards of a rank; any other value gives 0.</param>
  /// <param name="outs">Raised by the number of outs found.</param>
  /// <returns></returns>
  internal double MatchOdds(uint count, ref int outs)
  {
   uint left = 0;
   int rank;

   if (count < 1 || count > 3)
    return 0d;

   for (rank = 2; rank <= 14; rank++)
   {
    if (grid[rank, 0] == count)
    {
     // Column 5 holds the cards of this rank already out of play. For example, a pair (count 2)
     // with one more card gone leaves 4 - 2 - 1 = 1 out.
     left = 4u - count - grid[rank, 5]; //Cards of this rank still to come
     outs = outs + (int)left;
    }
   }
   // Odds are outs over the unseen card count unseenCards. For example, 8 outs over 46 unseen cards is
   // about 0.174.
   return (double)outs / AlsaNor.unseenCards;
  }

  /// <summary>
  /// For the first suit that holds four cards, counts the unseen cards of that
  /// suit at the two ranks named in the rank info.
  /// </summary>
  /// <param name="info"></param>
  /// <param name="outs">Raised by the number of outs found.</param>
  /// <returns></returns>
  internal double StraightFlushOdds(RANK_INFO info, ref int outs)
  {
   int suit;
   for (suit = 1; suit <= 4; suit++)
   {
    // Row 0 holds the per-suit card counts. Only the first suit with four cards is scored, because
    // the loop breaks after it.
    if (grid[0, suit] == 4u)
    {
     if (info.outRank != 0)
     {
      // A zero entry means no card of this rank and suit has been seen, so it is still an out.
      if (grid[info.outRank, suit] == 0u)
       outs = outs + 1;
     }
     if (info.secondOutRank != 0)
     {
      if (grid[info.secondOutRank, suit] == 0u)
       outs = outs + 1;
     }
     break;
    }
   }
   return (double)outs / AlsaNor.unseenCards;
  }

  /// <summary>
  /// Counts the cards still to come at the two ranks named in the rank info.
  /// </summary>
  /// <param name="info"></param>
  /// <param name="outs">Raised by the number of outs found.</param>
  /// <returns></returns>
  internal double StraightOdds(RANK_INFO info, ref int outs)
  {
   if (info.outRank != 0)
    outs = outs + (4 - (int)grid[info.outRank, 5]);
   if (info.secondOutRank != 0)
    outs = outs + (4 - (int)grid[info.secondOutRank, 5]);
   return (double)outs / AlsaNor.unseenCards;
  }
 }
}
