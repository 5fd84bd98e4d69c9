namespace AlsaNor
{
	internal partial class HandValue
	{
		internal int flushStraight(ref RANK_INFO ds, uint suitGame)
		{
			int fsHighCard = 0;
			int fsCount;

			for (int bFlushStraight = 2; bFlushStraight <= 14; bFlushStraight++)
			{
				if (suitGame == 4)
					fsCount = (int) grid[bFlushStraight, 5];
				else
					fsCount = (int) (grid[bFlushStraight, 0] + grid[bFlushStraight, 5]);

				if (fsCount == 2)
				{
					// The first (lowest) rank reaching a count of exactly two wins; the search
					// stops there.
					cBest(bFlushStraight, bFlushStraight, 1, 4);
					// The kicker falls as the rank rises, e.g. rank 2 gives 92 and rank 14 gives
					// 80.
					ds.handValue = 94 - bFlushStraight;
					ds.topRank = bFlushStraight;
					ds.bottomRank = 0;
					cBest(14, 1, ref ds, suitGame);
					findHighCards(ref ds);
					fsHighCard = ds.handValue;
					return fsHighCard;
				}
			}
			return fsHighCard;
		}

		internal void findRank(ref RANK_INFO ds, uint suitGame)
		{
			// Reset before any rank test runs; 101 is above every value flushStraight can produce
			// (80 to 92).
			ds.handValue		= 101;
			ds.flushSuit		= 0;
			ds.topRank		= 0;
			ds.bottomRank		= 0;
			cBest(14, 1, ref ds, suitGame);
			// The run starts at the top card of the best five, or 0 when no card is held.
			ds.topRank		= ds.bestRanks[0];

			ds.insideStraightDraw		= 0; 
			ds.openStraightDraw		= 0; 
			ds.flushDraw		= 0; 
			ds.insideStraightFlushDraw		= 0; 
			ds.openStraightFlushDraw		= 0; 
			ds.drawSuit	= 0; 
			ds.outRank	= 0; 
			ds.secondOutRank		= 0; 
			ds.holdsKing		= 0; 
			ds.aph			= 0; 
			ds.api		= 0; 
			ds.apj			= 0; 
			ds.apk		= 0;

			// Groups and sequences are ranked only when HandFlush returns 0.
			bool rank_This = CheckStraightFlushDraw(ref ds, suitGame) == 0;
			if (rank_This)
			{
				TestFlushDraw(ref ds, suitGame);
				TestStraightDraw(ref ds, suitGame);
			}
			findHighCards(ref ds);
		}

		// Highest face card held and whether an ace or king is held
		void findHighCards(ref RANK_INFO ds)
		{
			if (grid[14, 0] != 0)
			{
				ds.secondOutRank = 1;
				ds.drawSuit = 14;
			}

			if (grid[13, 0] != 0)
			{
				ds.holdsKing = 1;
				if (ds.drawSuit < 13) ds.drawSuit = 13;
			}

			if (grid[12, 0] != 0)
			{
				if (ds.drawSuit < 12) ds.drawSuit = 12;
			}

			if (grid[11, 0] != 0)
			{
				if (ds.drawSuit < 11) ds.drawSuit = 11;
			}

			for (int i = 2; i <= 14; i++)
			{
				int uCardCount = (int) grid[i, 0];
				// outRank is reset to 0 in findRank, so after that reset this test never
				// passes.
				if (uCardCount != 0
					&& uCardCount < ds.outRank
					&& uCardCount != ds.drawSuit
					)
				{
					ds.outRank = i;
				}
			}
		}

		internal void cBest(int cByte, int hSuit, ref RANK_INFO ds, uint cSuit)
		{
			int cBestStep;
			int cBestEnd;
			if (hSuit != 0)
			{
				cBestStep = -1;
				cBestEnd = 1;
			}
			else
			{
				cBestStep = 1;
				cBestEnd = 14;
			}

			// Clearing first leaves unused slots at 0 when fewer than five cards are found.
			for (int i = 0; i < 5; i++) ds.bestRanks[i] = 0;
			int items = 0;
			// The cards of the made ranks topRank and bottomRank (the pair, the trips or the two
			// pairs, else 0) go first, so that only the highest other cards fill the rest as kickers.
			for (int j = 1; j <= 4; j++)
			{
				if (ds.topRank > 0 && grid[ds.topRank, j] != 0 && items < 5) ds.bestRanks[items++] = ds.topRank;
				if (ds.bottomRank > 0 && grid[ds.bottomRank, j] != 0 && items < 5) ds.bestRanks[items++] = ds.bottomRank;
			}
			// The end rank itself is never scanned, so a downward search ends on rank 2 and an
			// upward one skips rank 14.
			while (cByte > 0 && cByte != cBestEnd && items < 5)
			{
				for (int j = 1; j <= 4; j++)
				{
					if (grid[cByte, j] != 0 && items < 5 && cByte != ds.topRank && cByte != ds.bottomRank)
					{
						ds.bestRanks[items] = cByte;
						items++;
					}
				}
				cByte += cBestStep;
			}
		}

		internal int cBest(int iSuitNot, ref int cByte, ref int bOffset, uint cSuit)
		{
			int items = 0;
			for (int rank = 14; rank >= 2; rank--)
			{
				// The rank in cByte is skipped so the card already chosen is not picked again. Board
				// cards (column 5) count as well as held ones, so the board can give the kicker.
				if (grid[rank, 0] + grid[rank, 5] == 0 || rank == cByte) continue;

				for (int j = 1; j <= 4; j++)
				{
					if (grid[rank, 0] + grid[rank, 5] != 0
						&& j != bOffset
						&& (grid[rank, j] & cSuit) != 0)
					{
						items++;
						// iSuitNot picks the n-th match in descending order (1 = highest); cByte
						// and bOffset are updated only on success.
						if (iSuitNot == items)
						{
							cByte = rank;
							bOffset = j;
							return 1;
						}
					}
				}
			}
			return 0;
		}

		// Highest rank held, counting down from the given rank
		internal int findSameHand(int byte1)
		{
			for (int fsRun = byte1; fsRun >= 2; fsRun--)
			{
				if (grid[fsRun, 0] != 0)
					return fsRun;
			}

			// Not found! 
			return 0;
		}

		// Highest rank with a wild card, counting down from the given rank
		internal int findFlushPlayerSuit(int pSuit)
		{
			for (int fsRun = pSuit; fsRun >= 2; fsRun--)
			{
				if (grid[fsRun, 5] != 0)
					return fsRun;
			}
			return 0;
		}

		// Lowest rank with a wild card, counting up from the given rank
		internal int findFlushJoker(int jValue)
		{
			// Rank 14 is never tested; 14 is also the value returned when nothing is found.
			for (int fsRun = jValue; fsRun < 14; fsRun++)
			{
				if (grid[fsRun, 5] != 0)
					return fsRun;
			}
			return 14;
		}
	}
}
