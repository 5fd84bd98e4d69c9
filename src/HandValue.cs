/*
 * Tracks one hand's cards in a rank-by-suit grid of bit marks and counters, and precomputes the
 * odds of hitting a given number of outs. PlaceCard (reached directly or through AddCard) marks
 * the player's own cards, updates the per-rank, per-suit and distinct-rank counters, and keeps the
 * first four as Card objects that GetHoleCard and SetCardState use. AddBoardCard marks shared
 * cards without touching the player's counters, and DiscardCard and ReleaseCard undo parts of a
 * placement. An ace placed as rank 1 is mirrored into row 14. Placement only adds to the counters,
 * so Clear has to run before the grid is reused.
 */
using System;
namespace AlsaNor
{
    internal partial class HandValue
    {
        internal double[,] valueTable = new double[22, 3];
        private String[] names;
        private String[] descriptions;
        /// <summary>
        /// Rows 1 to 14 are ranks, and row 14 also receives every ace. Row 0 holds totals: column 0
        /// counts distinct placed ranks and columns 1 to 4 count placed cards per suit. Row 15
        /// counts board cards per suit. Within a rank row, columns 1 to 4 hold that card's mark,
        /// column 0 counts placed cards and column 5 counts placed plus board cards.
        /// </summary>
        private uint[,] grid = new uint[16, 6];
        private int active;
        private int totalOuts;
        private Card firstCard;
        private Card secondCard;
        private Card thirdCard;
        private Card fourthCard;
        /// <summary>
        /// Counts up to four and then stops, because later placements fall through the switch.
        /// </summary>
        private int cardsPlaced;
        /// <summary>
        /// Fills valueTable: row outs - 1 holds the chance of hitting one of that many outs with
        /// two cards to come after the flop (column 0, 47 unseen cards) or one after the turn
        /// (column 1, 46 unseen); none come after the river, so column 2 stays 0.
        /// </summary>
        internal HandValue()
        {
            int unseen = 52 - 2 - 3;
            for (int outs = 1; outs <= 22; outs++)
            {
                // The chance of missing with both cards is (47 - outs)/47 times (46 - outs)/46.
                // For 9 outs that gives 1 - 38·37/(47·46) = 1 - 1406/2162 ≈ 0.350. The cast on the
                // first factor keeps the product and the division in double.
                valueTable[outs - 1, 0] = 1D - (double)(unseen - outs) * (unseen - outs - 1) / (unseen * (unseen - 1));
                // For 9 outs this gives 9/46 ≈ 0.196.
                valueTable[outs - 1, 1] = (double)outs / (unseen - 1);
            }
        }
        internal void Begin()
        { }
        internal void Activate()
        {
            active = 1;
        }
        internal void Deactivate()
        {
            active = 0;
        }
        /// <summary>
        /// Zeroes every cell of the 16 by 6 grid, so the grid must be at least that size, forgets
        /// the placed cards, and resets AlsaNor.unseenCards to 52.
        /// </summary>
        internal void Clear()
        {
            for (int rank = 0; rank <= 15; rank++)
            {
                for (int suit = 0; suit <= 5; suit++)
                {
                    grid[rank, suit] = 0;
                }
            }
            cardsPlaced = 0;
            firstCard = secondCard = thirdCard = fourthCard = null;
            AlsaNor.unseenCards = 52;
        }
        internal virtual void PlaceCard(int rank, int suit)
        {
            bool firstOfRank = default, isAce = default;
            // 5 sets bits 1 and 4, which ReleaseCard clears separately: mode 0 clears 4 and any
            // other mode clears 1.
            uint mark = 5;
            // Rank 0 and rank 15 are rejected because those rows hold totals rather than cards.
            if (rank <= 0 || rank > 14)
            {
                return;
            }
            if (suit > 0 && suit <= 4)
            {
                grid[rank, suit] = mark;
                // The test runs before the rank count is incremented. With two kings, the first
                // raises the distinct-rank total to 1, and the second sees a count of 1 and leaves
                // it unchanged.
                firstOfRank = grid[rank, 0] == 0;
                if (firstOfRank)
                {
                    grid[0, 0]++;
                }
                grid[0, suit]++;
                grid[rank, 0]++;
                grid[rank, 5]++;
                isAce = rank == 1;
                if (isAce)
                {
                    // The ace is counted again in row 14 but not in row 0, so the distinct-rank
                    // and per-suit totals still count it once.
                    grid[14, 0]++;
                    grid[14, suit] = mark;
                    grid[14, 5]++;
                }
                // Only the first four placed cards are kept. Later placements still update the
                // grid.
                switch (cardsPlaced)
                {
                    case 0:
                        firstCard = new Card(suit, rank, 1);
                        cardsPlaced++;
                        break;
                    case 1:
                        secondCard = new Card(suit, rank, 1);
                        cardsPlaced++;
                        break;
                    case 2:
                        thirdCard = new Card(suit, rank, 1);
                        cardsPlaced++;
                        break;
                    case 3:
                        fourthCard = new Card(suit, rank, 1);
                        cardsPlaced++;
                        break;
                }
            }
        }
        internal void AddCard(int rank, int suit)
        {
            // Only non-positive values are rejected here, and PlaceCard applies the upper bounds.
            if (rank <= 0 || suit <= 0)
            {
                return;
            }
            PlaceCard(rank, suit);
        }
        internal void AddBoardCard(int rank, int suit)
        {
            bool isAce = default;
            if (rank <= 0 || rank > 14)
            {
                return;
            }
            if (suit > 0 && suit <= 4)
            {
                // This replaces any existing mark with 0x20 alone. Column 0 and row 0 are left
                // untouched, so board cards add only to the rank's column 5 total and to row 15.
                grid[rank, suit] = 0x20;
                grid[15, suit]++;
                grid[rank, 5]++;
                isAce = rank == 1;
                if (isAce)
                {
                    grid[14, 5]++;
                    grid[14, suit] = 0x20;
                }
            }
        }
        internal int IsBoardCard(int rank, int suit)
        {
            // There is no range check, so a rank outside 0–15 or a suit outside 0–5 throws
            // IndexOutOfRangeException.
            if ((grid[rank, suit] & 0x20) != 0)
            {
                return 1;
            }
            return 0;
        }
        internal void End()
        { }
        internal void DiscardCard(int rank, int suit)
        {
            bool hasRank = default, isAce = default;
            if (rank <= 0 || rank > 14)
            {
                return;
            }
            if (suit > 0 && suit <= 4)
            {
                // Mark 2 replaces the placed mark, and column 5 keeps counting the card.
                grid[rank, suit] = 2;
                // The check reads the count before it is decremented, which mirrors PlaceCard. The
                // distinct-rank count drops only with the last card of the rank.
                hasRank = grid[rank, 0] == 1;
                if (hasRank)
                {
                    grid[0, 0]--;
                }
                grid[0, suit]--;
                grid[rank, 0]--;
                isAce = rank == 1;
                if (isAce)
                {
                    grid[14, 0]--;
                    grid[14, suit] = 2;
                }
            }
        }
        internal void ReleaseCard(int rank, int suit, int mode)
        {
            bool isAce = default, isHighAce = default;
            if (rank <= 0 || rank > 14)
            {
                return;
            }
            if (suit <= 0 || suit > 4)
            {
                return;
            }
            // Neither branch changes the row 0 totals, and when the mode is non-zero the change
            // happens only in the two Pineapple games.
            if (mode == 0)
            {
                grid[rank, suit] &= ~4u;
                grid[rank, 5]--;
                isAce = rank == 1;
                if (isAce)
                {
                    grid[14, suit] &= ~4u;
                    grid[14, 5]--;
                }
                return;
            }
            if (AlsaNor.CurrentGame == Games.Pineapple || AlsaNor.CurrentGame == Games.CrazyPineapple)
            {
                grid[rank, suit] &= ~1u;
                grid[rank, 0]--;
                isHighAce = rank == 1;
                if (isHighAce)
                {
                    grid[14, suit] &= ~1u;
                    grid[14, 0]--;
                }
            }
        }
        /// <summary>
        /// Indexes 0, 2 and 3 return that card; any other index returns the second card.
        /// </summary>
        internal Card GetHoleCard(int index)
        {
            // A slot that has not been filled since Clear returns null.
            if (index == 0)
            {
                return firstCard;
            }
            if (index == 2)
            {
                return thirdCard;
            }
            if (index == 3)
            {
                return fourthCard;
            }
            return secondCard;
        }
        internal void SetCardState(int index, int value)
        {
            // Calling this for a slot that has not been placed throws NullReferenceException, and
            // an index outside 0–3 does nothing.
            switch (index)
            {
                case 0:
                    firstCard.SetColor(value);
                    break;
                case 1:
                    secondCard.SetColor(value);
                    break;
                case 2:
                    thirdCard.SetColor(value);
                    break;
                case 3:
                    fourthCard.SetColor(value);
                    break;
            }
        }
    }
}
