namespace AlsaNor
{
    internal partial class HandValue
    {
        /// <summary>
        /// Gives the chance of filling a flush draw: outs of the first suit holding four cards,
        /// divided by AlsaNor.unseenCards. If no suit has four, outs keeps the caller's value.
        /// </summary>
        internal double FlushOdds(ref int outs)
        {
            for (int suit = 1; suit <= 4; ++suit)
            {
                if (this.grid[0, suit] == 4U)
                {
                    // Nine cards remain in a suit once four are held; the count in row 15 is
                    // subtracted too. With 4 held and 1 in row 15, outs is 8.
                    outs = 9 - (int) this.grid[15, suit];
                    break;
                }
            }
            return (double)outs / AlsaNor.unseenCards;
        }

        internal int RankHand(ref RANK_INFO rankInfo, int stage, uint mask)
        {
            // Each check is tried in turn and stops at the first nonzero result; findRank runs only
            // when all return zero.
            if (this.CheckRoyalFlush(ref rankInfo, mask) == 0 && this.CheckStraightFlush(ref rankInfo, mask) == 0 && this.CheckFourOfAKind(ref rankInfo, mask) == 0 && this.CheckFullHouse(ref rankInfo, mask) == 0 && this.TestFlush(ref rankInfo, mask) == 0 && this.TestStraight(ref rankInfo, mask) == 0 && this.TestThreeOfKind(ref rankInfo, mask) == 0 && this.TestTwoPair(ref rankInfo, mask) == 0 && this.TestPair(ref rankInfo, mask) == 0)
                this.findRank(ref rankInfo, mask);

            // The expected value is looked up only when hintSeat is 3, in games other than the listed
            // draw, Chinese poker and Badugi games, and never for STUDHORSE.
            if (!(AlsaNor.hintSeat == 3 && AlsaNor.CurrentGame != Games.FiveCardDraw && AlsaNor.CurrentGame != Games.LOWDRAW && AlsaNor.CurrentGame != Games.CHINESEPOKER && AlsaNor.CurrentGame != Games.TRIPLEDRAW && AlsaNor.CurrentGame != Games.Badugi) || AlsaNor.CurrentGame == Games.STUDHORSE)
                return rankInfo.handValue;

            EVRanks rank = this.EvRank();
            if (stage < 5)
            {
                // The table is chosen by PlayerCount minus 1 (2 to 5). Any other value leaves
                // expectedValue unchanged.
                switch (AlsaNor.PlayerCount - 1)
                {
                    case 2:
                        rankInfo.expectedValue = EVTables.twoOpponents[(int) rank, stage];
                        break;
                    case 3:
                        rankInfo.expectedValue = EVTables.threeOpponents[(int) rank, stage];
                        break;
                    case 4:
                        rankInfo.expectedValue = EVTables.fourOpponents[(int) rank, stage];
                        break;
                    case 5:
                        rankInfo.expectedValue = EVTables.fiveOpponents[(int) rank, stage];
                        break;
                }
            }
            return rankInfo.handValue;
        }
    }
}
