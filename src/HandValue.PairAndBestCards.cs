namespace AlsaNor
{
	internal partial class HandValue
	{
		internal int TestPair(ref RANK_INFO info, uint mask)
		{
			int count;

			for (int rank = 2; rank <= 14; rank++)
			{
				if (mask == 4)
					count = (int) grid[rank, 5];
				else
					count = (int) (grid[rank, 0] + grid[rank, 5]);

				if (count == 2)
				{
					// The first (lowest) rank reaching a count of exactly two wins; the search
					// stops there.
					MarkCards(rank, rank, 1, 4);
					// The kicker falls as the rank rises, e.g. rank 2 gives 92 and rank 14 gives
					// 80.
					info.handValue = 94 - rank;
					info.topRank = rank;
					info.bottomRank = 0;
					FillBestRanks(14, 1, ref info, mask);
					findHighCards(ref info);
					return info.handValue;
				}
			}
			return 0;
		}

		internal void findRank(ref RANK_INFO info, uint mask)
		{
			// Reset before any rank test runs; 101 is above every value TestPair can produce
			// (80 to 92).
			info.handValue		= 101;
			info.flushSuit		= 0;
			info.topRank		= 0;
			info.bottomRank		= 0;
			FillBestRanks(14, 1, ref info, mask);
			// The run starts at the top card of the best five, or 0 when no card is held.
			info.topRank		= info.bestRanks[0];

			info.insideStraightDraw		= 0; 
			info.openStraightDraw		= 0; 
			info.flushDraw		= 0; 
			info.insideStraightFlushDraw		= 0; 
			info.openStraightFlushDraw		= 0; 
			info.drawSuit	= 0; 
			info.outRank	= 0; 
			info.secondOutRank		= 0; 
			info.holdsKing		= 0; 
			info.aph			= 0; 
			info.api		= 0; 
			info.apj			= 0; 
			info.apk		= 0;

			// Flush and straight draws are looked for only when CheckStraightFlushDraw returns 0.
			if (CheckStraightFlushDraw(ref info, mask) == 0)
			{
				TestFlushDraw(ref info, mask);
				TestStraightDraw(ref info, mask);
			}
			findHighCards(ref info);
		}

		// Highest face card held and whether an ace or king is held
		void findHighCards(ref RANK_INFO info)
		{
			if (grid[14, 0] != 0)
			{
				info.secondOutRank = 1;
				info.drawSuit = 14;
			}

			if (grid[13, 0] != 0)
			{
				info.holdsKing = 1;
				if (info.drawSuit < 13) info.drawSuit = 13;
			}

			if (grid[12, 0] != 0)
			{
				if (info.drawSuit < 12) info.drawSuit = 12;
			}

			if (grid[11, 0] != 0)
			{
				if (info.drawSuit < 11) info.drawSuit = 11;
			}

			for (int i = 2; i <= 14; i++)
			{
				int uCardCount = (int) grid[i, 0];
				// outRank is reset to 0 in findRank, so after that reset this test never
				// passes.
				if (uCardCount != 0
					&& uCardCount < info.outRank
					&& uCardCount != info.drawSuit
					)
				{
					info.outRank = i;
				}
			}
		}

		internal void FillBestRanks(int rank, int downward, ref RANK_INFO info, uint mask)
		{
			int step;
			int end;
			if (downward != 0)
			{
				step = -1;
				end = 1;
			}
			else
			{
				step = 1;
				end = 14;
			}

			// Clearing first leaves unused slots at 0 when fewer than five cards are found.
			for (int i = 0; i < 5; i++) info.bestRanks[i] = 0;
			int items = 0;
			// The cards of the made ranks topRank and bottomRank (the pair, the trips or the two
			// pairs, else 0) go first, so that only the highest other cards fill the rest as kickers.
			for (int j = 1; j <= 4; j++)
			{
				if (info.topRank > 0 && grid[info.topRank, j] != 0 && items < 5) info.bestRanks[items++] = info.topRank;
				if (info.bottomRank > 0 && grid[info.bottomRank, j] != 0 && items < 5) info.bestRanks[items++] = info.bottomRank;
			}
			// The end rank itself is never scanned, so a downward search ends on rank 2 and an
			// upward one skips rank 14.
			while (rank > 0 && rank != end && items < 5)
			{
				for (int j = 1; j <= 4; j++)
				{
					if (grid[rank, j] != 0 && items < 5 && rank != info.topRank && rank != info.bottomRank)
					{
						info.bestRanks[items] = rank;
						items++;
					}
				}
				rank += step;
			}
		}

		internal int FindKicker(int nth, ref int chosenRank, ref int chosenSuit, uint mask)
		{
			int items = 0;
			for (int rank = 14; rank >= 2; rank--)
			{
				// The rank in chosenRank is skipped so the card already chosen is not picked again.
				// Board cards (column 5) count as well as held ones, so the board can give the kicker.
				if (grid[rank, 0] + grid[rank, 5] == 0 || rank == chosenRank) continue;

				for (int j = 1; j <= 4; j++)
				{
					if (grid[rank, 0] + grid[rank, 5] != 0
						&& j != chosenSuit
						&& (grid[rank, j] & mask) != 0)
					{
						items++;
						// nth picks the n-th match in descending order (1 = highest); chosenRank
						// and chosenSuit are updated only on success.
						if (nth == items)
						{
							chosenRank = rank;
							chosenSuit = j;
							return 1;
						}
					}
				}
			}
			return 0;
		}

		// Highest rank held, counting down from the given rank
		internal int HighestHeldRank(int fromRank)
		{
			for (int rank = fromRank; rank >= 2; rank--)
			{
				if (grid[rank, 0] != 0)
					return rank;
			}

			// Not found! 
			return 0;
		}

		// Highest rank counted in column 5, counting down from the given rank
		internal int HighestCountedRank(int fromRank)
		{
			for (int rank = fromRank; rank >= 2; rank--)
			{
				if (grid[rank, 5] != 0)
					return rank;
			}
			return 0;
		}

		// Lowest rank counted in column 5, counting up from the given rank
		internal int LowestCountedRank(int fromRank)
		{
			// Rank 14 is never tested; 14 is also the value returned when nothing is found.
			for (int rank = fromRank; rank < 14; rank++)
			{
				if (grid[rank, 5] != 0)
					return rank;
			}
			return 14;
		}
	}
}
