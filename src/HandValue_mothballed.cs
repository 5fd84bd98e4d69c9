namespace AlsaNor
{
    internal partial class HandValue
    {
        /// <summary>
        /// Gives the chance of filling a flush draw: outs of the first suit holding four cards,
        /// divided by AlsaNor.dw. If no suit has four, outs keeps the caller's value.
        /// </summary>
        internal double awo(ref int outs)
        {
            for (int suit = 1; suit <= 4; ++suit)
            {
                if (this.awg[0, suit] == 4U)
                {
                    // Nine cards remain in a suit once four are held; the count in row 15 is
                    // subtracted too. With 4 held and 1 in row 15, outs is 4.
                    outs = 9 - (int) (this.awg[0, suit] + this.awg[15, suit]);
                    break;
                }
            }
            return (double) outs / (double) AlsaNor.dw;
        }

        internal int awo(ref RANK_INFO rankInfo, int stage, uint hand)
        {
            // Each check is tried in turn and stops at the first nonzero result; bwg runs only
            // when all return zero.
            if (this.awo(ref rankInfo, hand) == 0 && this.awp(ref rankInfo, hand) == 0 && this.awr(ref rankInfo, hand) == 0 && this.aws(ref rankInfo, hand) == 0 && this.awt(ref rankInfo, hand) == 0 && this.awv(ref rankInfo, hand) == 0 && this.awx(ref rankInfo, hand) == 0 && this.awy(ref rankInfo, hand) == 0 && this.awz(ref rankInfo, hand) == 0)
                this.bwg(ref rankInfo, hand);

            // The expected value is looked up only when cx is 3, in games other than the listed
            // draw, Chinese poker and Badugi games, and never for STUDHORSE.
            if (!(AlsaNor.cx == 3 && AlsaNor.cu != Games.FIVEDRAW && AlsaNor.cu != Games.LOWDRAW && AlsaNor.cu != Games.CHINESEPOKER && AlsaNor.cu != Games.TRIPLEDRAW && AlsaNor.cu != Games.BADUGI) || AlsaNor.cu == Games.STUDHORSE)
                return rankInfo.aot;

            EVRanks rank = this.bvy();
            if (stage < 5)
            {
                // The table is chosen by dd minus 1 (2 to 5). Any other value leaves aoq
                // unchanged.
                switch (AlsaNor.dd - 1)
                {
                    case 2:
                        rankInfo.aoq = EVTables.any[(int) rank, stage];
                        break;
                    case 3:
                        rankInfo.aoq = EVTables.anz[(int) rank, stage];
                        break;
                    case 4:
                        rankInfo.aoq = EVTables.aoa[(int) rank, stage];
                        break;
                    case 5:
                        rankInfo.aoq = EVTables.aob[(int) rank, stage];
                        break;
                }
            }
            return rankInfo.aot;
        }
    }
}
