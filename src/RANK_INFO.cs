/*
 * A plain record of internal integer and double fields with no behaviour of its own; code in the
 * same assembly reads and writes them directly, and each numeric field starts at zero.
 */
namespace AlsaNor
{
    class RANK_INFO
    {
        /// <summary>
        /// Each new instance gets its own five-element array of zeros; the field is not readonly,
        /// so assigning a different array replaces it, length included.
        /// </summary>
        internal int[] bestRanks = new int[5];
        internal double aoo;
        internal double aop;
        internal double expectedValue;
        internal int aor;
        internal int aos;
        internal int handValue;
        internal int topRank;
        internal int bottomRank;
        internal int flushSuit;
        internal int insideStraightDraw;
        internal int openStraightDraw;
        internal int flushDraw;
        internal int insideStraightFlushDraw;
        internal int openStraightFlushDraw;
        internal int drawSuit;
        internal int outRank;
        internal int secondOutRank;
        internal int holdsKing;
        internal int aph;
        internal int api;
        internal int apj;
        internal int apk;
    }
}
