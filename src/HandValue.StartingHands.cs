/*
 * Maps a two-card starting hand to one member of EVRanks by table lookup. EvRank reads shared
 * class state: the cardsPlaced count and the firstCard and secondCard objects. It gives a
 * hand-specific answer only when exactly two cards have been placed, and returns EV0 otherwise.
 * Pairs are mapped by arithmetic on the rank. Every other hand goes through a two-level switch,
 * first on the first card's rank and then on the second card's rank. Each leaf picks one of two
 * adjacent members depending on whether the suits match, and the table is laid out so that the
 * order in which the two cards were placed never changes the result.
 */
using Microsoft.Xna.Framework;
using Android.Widget;

namespace AlsaNor
{
    partial class HandValue
    {
        /// <summary>
        /// Returns the EVRanks member for the two hole cards. Pairs map to EV0 through EV12, and
        /// every other rank combination maps to EV13 through EV168, two members per combination.
        /// The caller must have placed both cards first; with any other card count the method
        /// returns EV0 without reading the cards. The method has no side effects: it only reads the
        /// card fields and returns a value.
        /// </summary>
        private EVRanks EvRank()
        {
            // The suit values are only compared with each other.
            int firstRank = 0, secondRank = 0, firstSuit = 0, secondSuit = 0;
            // Set from the two ranks below; it decides whether the arithmetic path or the lookup
            // table is used.
            bool pocketPair = false;
            // EV0 is the fallback result. It is returned when the hand is incomplete, and it is
            // still the value at the end when a rank matches no case in the switches below,
            // because no default branch assigns anything else.
            EVRanks evrank = EVRanks.EV0;

            // The count must be exactly 2: with zero, one or three or more cards the lookup is
            // skipped, and neither card is touched.
            if (cardsPlaced != 2)
                return evrank;

            // Each card is read once into plain ints so that the switches compare integers. The
            // rank values handled run from 1 to 14, and 1 and 14 are given the same treatment
            // everywhere below.
            firstRank = firstCard.GetRank();
            firstSuit = firstCard.GetSuit();
            secondRank = secondCard.GetRank();
            secondSuit = secondCard.GetSuit();

            // Pairs are handled first because the table below has no case where the two ranks are
            // equal. Suits are ignored for a pair.
            pocketPair = firstRank == secondRank;
            // The pair rank is the integer 14 - firstRank, cast straight to EVRanks. For example,
            // firstRank = 14 gives 0 and firstRank = 2 gives 12; an ace stored as 1 also gives 0.
            // This depends on the numeric values of the EVRanks members, not on their names.
            if (pocketPair)
                return (EVRanks)(firstRank == 1 ? 0 : 13 - (firstRank - 1));

            // The outer switch on firstRank chooses a row and the inner switch on secondRank
            // chooses a column. Each row leaves out its own rank, because equal ranks have already
            // returned as a pair. The table is symmetric: for two different ranks, the entry at
            // (a, b) names the same members as the entry at (b, a). For example, 9 with 2 and 2
            // with 9 both give EV126 suited or EV125 offsuit.
            switch (firstRank)
            {
                // Row for a deuce. Going from ace down to 3, the members are 36, 58, 78, 96, 112,
                // 126, 138, 148, 156, 162, 166 and 168 for suited hands. The gaps between them
                // shrink by two each step: 22, 20, 18 and so on down to 2.
                case 2:
                    switch (secondRank)
                    {
                        // Cases 14 and 1 share one branch, so an ace gives the same member
                        // whichever of its two values the card reports. The same grouping appears
                        // in every row.
                        case 14: case 1:
                            // Every leaf follows one rule: the suited member is numbered one above
                            // the offsuit member. Here a deuce with a suited ace gives EV36 and an
                            // offsuit one gives EV35.
                            evrank = firstSuit == secondSuit ? EVRanks.EV36 : EVRanks.EV35;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV58 : EVRanks.EV57;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV78 : EVRanks.EV77;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV96 : EVRanks.EV95;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV112 : EVRanks.EV111;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV126 : EVRanks.EV125;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV138 : EVRanks.EV137;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV148 : EVRanks.EV147;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV156 : EVRanks.EV155;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV162 : EVRanks.EV161;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV166 : EVRanks.EV165;
                            break;
                        // A deuce with a 3 gives EV168 suited or EV167 offsuit, the highest
                        // members in the whole table.
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV168 : EVRanks.EV167;
                            break;
                    }
                    break;
                // Row for a 3. Each entry is two below the matching entry in the deuce row: the
                // ace gives EV34 here against EV36 there, and the 4 gives EV164 against EV166.
                case 3:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV34 : EVRanks.EV33;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV56 : EVRanks.EV55;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV76 : EVRanks.EV75;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV94 : EVRanks.EV93;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV110 : EVRanks.EV109;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV124 : EVRanks.EV123;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV136 : EVRanks.EV135;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV146 : EVRanks.EV145;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV154 : EVRanks.EV153;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV160 : EVRanks.EV159;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV164 : EVRanks.EV163;
                            break;
                        // The deuce column repeats the deuce row's entry for a 3. This is what
                        // makes a 3 placed first and a deuce placed second come out the same as
                        // the reverse order.
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV168 : EVRanks.EV167;
                            break;
                    }
                    break;
                // Row for a 4. Again each entry from ace down to 5 is two below the row for a 3.
                // For example, a suited 4 with a king gives EV54, where a 3 with a king gives
                // EV56.
                case 4:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV32 : EVRanks.EV31;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV54 : EVRanks.EV53;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV74 : EVRanks.EV73;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV92 : EVRanks.EV91;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV108 : EVRanks.EV107;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV122 : EVRanks.EV121;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV134 : EVRanks.EV133;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV144 : EVRanks.EV143;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV152 : EVRanks.EV151;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV158 : EVRanks.EV157;
                            break;
                        // The 3 and 2 columns copy the entries from the rows for 3 and 2, giving
                        // EV164/EV163 and EV166/EV165.
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV164 : EVRanks.EV163;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV166 : EVRanks.EV165;
                            break;
                    }
                    break;
                // Row for a 5. Trace for a suited 5 with a 9: the outer case 5 is taken, then
                // inner case 9, the suits are equal, and the result is EV120. With different suits
                // the same path gives EV119.
                case 5:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV30 : EVRanks.EV29;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV52 : EVRanks.EV51;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV72 : EVRanks.EV71;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV90 : EVRanks.EV89;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV106 : EVRanks.EV105;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV120 : EVRanks.EV119;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV132 : EVRanks.EV131;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV142 : EVRanks.EV141;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV150 : EVRanks.EV149;
                            break;
                        // From here down the row mirrors earlier rows. A 5 with a 4 matches the 4
                        // row's entry for a 5, EV158/EV157, and the 3 and 2 columns match
                        // EV160/EV159 and EV162/EV161.
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV158 : EVRanks.EV157;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV160 : EVRanks.EV159;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV162 : EVRanks.EV161;
                            break;
                    }
                    break;
                // Row for a 6. The ace column gives EV28/EV27, two below the 5 row's EV30/EV29.
                // This continues the pattern in which each higher first rank lowers the ace entry
                // by two.
                case 6:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV28 : EVRanks.EV27;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV50 : EVRanks.EV49;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV70 : EVRanks.EV69;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV88 : EVRanks.EV87;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV104 : EVRanks.EV103;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV118 : EVRanks.EV117;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV130 : EVRanks.EV129;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV140 : EVRanks.EV139;
                            break;
                        // The 5, 4, 3 and 2 columns reuse members EV150 to EV156 from those rows.
                        // The numbers climb by two as the second rank falls.
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV150 : EVRanks.EV149;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV152 : EVRanks.EV151;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV154 : EVRanks.EV153;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV156 : EVRanks.EV155;
                            break;
                    }
                    break;
                // Row for a 7. Trace for an offsuit 7 with a queen: case 7, then case 12, the
                // suits differ, and the result is EV67. If the two cards arrive as queen then 7,
                // the queen row's case 7 gives the same EV67.
                case 7:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV26 : EVRanks.EV25;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV48 : EVRanks.EV47;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV68 : EVRanks.EV67;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV86 : EVRanks.EV85;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV102 : EVRanks.EV101;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV116 : EVRanks.EV115;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV128 : EVRanks.EV127;
                            break;
                        // The columns below 7 run EV140, EV142, EV144, EV146 and EV148 for suited
                        // hands, each taken from the row of the lower rank.
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV140 : EVRanks.EV139;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV142 : EVRanks.EV141;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV144 : EVRanks.EV143;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV146 : EVRanks.EV145;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV148 : EVRanks.EV147;
                            break;
                    }
                    break;
                // Row for an 8. Its highest-rank columns start at EV24/EV23 for the ace and
                // EV46/EV45 for the king. These are two below the 7 row's EV26/EV25 and EV48/EV47.
                case 8:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV24 : EVRanks.EV23;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV46 : EVRanks.EV45;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV66 : EVRanks.EV65;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV84 : EVRanks.EV83;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV100 : EVRanks.EV99;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV114 : EVRanks.EV113;
                            break;
                        // The 7 column equals the 7 row's 8 entry, EV128/EV127. This keeps an 8
                        // with a 7 independent of card order.
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV128 : EVRanks.EV127;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV130 : EVRanks.EV129;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV132 : EVRanks.EV131;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV134 : EVRanks.EV133;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV136 : EVRanks.EV135;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV138 : EVRanks.EV137;
                            break;
                    }
                    break;
                // Row for a 9. The 10 column gives EV98/EV97, the smallest non-ace, non-face entry
                // in this row. From there the members rise by two per lower rank, down to
                // EV126/EV125 for a deuce.
                case 9:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV22 : EVRanks.EV21;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV44 : EVRanks.EV43;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV64 : EVRanks.EV63;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV82 : EVRanks.EV81;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV98 : EVRanks.EV97;
                            break;
                        // The 8 column reuses EV114/EV113 from the 8 row's entry for a 9.
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV114 : EVRanks.EV113;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV116 : EVRanks.EV115;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV118 : EVRanks.EV117;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV120 : EVRanks.EV119;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV122 : EVRanks.EV121;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV124 : EVRanks.EV123;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV126 : EVRanks.EV125;
                            break;
                    }
                    break;
                // Row for a 10. Trace for a suited 10 with a jack: case 10, then case 11, the
                // suits are equal, and the result is EV80. The jack row's case 10 names the same
                // pair EV80/EV79.
                case 10:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV20 : EVRanks.EV19;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV42 : EVRanks.EV41;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV62 : EVRanks.EV61;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV80 : EVRanks.EV79;
                            break;
                        // The columns from 9 down to 2 are the 10 entries of the lower rows: EV98,
                        // EV100 and so on up to EV112 for suited hands.
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV98 : EVRanks.EV97;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV100 : EVRanks.EV99;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV102 : EVRanks.EV101;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV104 : EVRanks.EV103;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV106 : EVRanks.EV105;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV108 : EVRanks.EV107;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV110 : EVRanks.EV109;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV112 : EVRanks.EV111;
                            break;
                    }
                    break;
                // Row for a jack. The ace, king and queen columns give EV18/EV17, EV40/EV39 and
                // EV60/EV59. The king and queen values agree with the king and queen rows' entries
                // for a jack.
                case 11:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV18 : EVRanks.EV17;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV40 : EVRanks.EV39;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV60 : EVRanks.EV59;
                            break;
                        // The 10 column down to the 2 column climb from EV80 to EV96 in steps of
                        // two for suited hands, matching each lower row's jack entry.
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV80 : EVRanks.EV79;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV82 : EVRanks.EV81;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV84 : EVRanks.EV83;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV86 : EVRanks.EV85;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV88 : EVRanks.EV87;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV90 : EVRanks.EV89;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV92 : EVRanks.EV91;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV94 : EVRanks.EV93;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV96 : EVRanks.EV95;
                            break;
                    }
                    break;
                // Row for a queen. The ace column gives EV16/EV15 and the king column EV38/EV37.
                // These are the same members the ace and king rows return for a queen.
                case 12:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV16 : EVRanks.EV15;
                            break;
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV38 : EVRanks.EV37;
                            break;
                        // The remaining columns run from EV60 for a jack to EV78 for a deuce in
                        // steps of two, again copied from the lower rows' queen entries.
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV60 : EVRanks.EV59;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV62 : EVRanks.EV61;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV64 : EVRanks.EV63;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV66 : EVRanks.EV65;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV68 : EVRanks.EV67;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV70 : EVRanks.EV69;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV72 : EVRanks.EV71;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV74 : EVRanks.EV73;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV76 : EVRanks.EV75;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV78 : EVRanks.EV77;
                            break;
                    }
                    break;
                // Row for a king. Its ace column, EV14/EV13, holds the lowest members any non-pair
                // hand can get. They come right after the pair members EV0 to EV12.
                case 13:
                    switch (secondRank)
                    {
                        case 14: case 1:
                            evrank = firstSuit == secondSuit ? EVRanks.EV14 : EVRanks.EV13;
                            break;
                        // The queen column is EV38/EV37, shared with the queen row. The rest climb
                        // to EV58/EV57 for a deuce.
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV38 : EVRanks.EV37;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV40 : EVRanks.EV39;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV42 : EVRanks.EV41;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV44 : EVRanks.EV43;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV46 : EVRanks.EV45;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV48 : EVRanks.EV47;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV50 : EVRanks.EV49;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV52 : EVRanks.EV51;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV54 : EVRanks.EV53;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV56 : EVRanks.EV55;
                            break;
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV58 : EVRanks.EV57;
                            break;
                    }
                    break;
                // Cases 1 and 14 fall into one block, so an ace placed first works with either
                // stored value. The inner switch lists only 13 down to 2. A second rank outside
                // that range reaches no case and leaves evrank at EV0.
                case 1:
                case 14:
                    switch (secondRank)
                    {
                        // An ace with a king is the first non-pair entry, EV14 suited or EV13
                        // offsuit. From here the members rise by two per lower second rank.
                        case 13:
                            evrank = firstSuit == secondSuit ? EVRanks.EV14 : EVRanks.EV13;
                            break;
                        case 12:
                            evrank = firstSuit == secondSuit ? EVRanks.EV16 : EVRanks.EV15;
                            break;
                        case 11:
                            evrank = firstSuit == secondSuit ? EVRanks.EV18 : EVRanks.EV17;
                            break;
                        case 10:
                            evrank = firstSuit == secondSuit ? EVRanks.EV20 : EVRanks.EV19;
                            break;
                        case 9:
                            evrank = firstSuit == secondSuit ? EVRanks.EV22 : EVRanks.EV21;
                            break;
                        case 8:
                            evrank = firstSuit == secondSuit ? EVRanks.EV24 : EVRanks.EV23;
                            break;
                        case 7:
                            evrank = firstSuit == secondSuit ? EVRanks.EV26 : EVRanks.EV25;
                            break;
                        case 6:
                            evrank = firstSuit == secondSuit ? EVRanks.EV28 : EVRanks.EV27;
                            break;
                        case 5:
                            evrank = firstSuit == secondSuit ? EVRanks.EV30 : EVRanks.EV29;
                            break;
                        case 4:
                            evrank = firstSuit == secondSuit ? EVRanks.EV32 : EVRanks.EV31;
                            break;
                        case 3:
                            evrank = firstSuit == secondSuit ? EVRanks.EV34 : EVRanks.EV33;
                            break;
                        // An ace with a deuce gives EV36/EV35, the same members the deuce row
                        // gives for an ace. This completes the symmetry of the ace row.
                        case 2:
                            evrank = firstSuit == secondSuit ? EVRanks.EV36 : EVRanks.EV35;
                            break;
                    }
                    break;
            }

            // Reached by every non-pair hand. The value is whatever leaf matched, or EV0 if
            // firstRank or secondRank had no case.
            return evrank;
        }

    }
}
