using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AlsaNor
{
    class AlsaNorStrategy
    {
        /// <summary>
        /// Entries are looked up by position below, up to index 73 of these 74 entries, so
        /// inserting or reordering one shifts which tip each stage shows.
        /// </summary>
        internal static string[] Hints = new string[]
        {
            StringPool.Get(126), StringPool.Get(188), StringPool.Get(226), StringPool.Get(796), StringPool.Get(833), StringPool.Get(885), StringPool.Get(913), StringPool.Get(972), StringPool.Get(1010), StringPool.Get(539),
            StringPool.Get(596), StringPool.Get(655), StringPool.Get(697), StringPool.Get(762), StringPool.Get(1321), StringPool.Get(1375), StringPool.Get(1412), StringPool.Get(1465), StringPool.Get(1528), StringPool.Get(1077),
            StringPool.Get(1134), StringPool.Get(1177), StringPool.Get(1235), StringPool.Get(1272), StringPool.Get(1838), StringPool.Get(1878), StringPool.Get(1917), StringPool.Get(1980), StringPool.Get(2016), StringPool.Get(1557),
            StringPool.Get(1633), StringPool.Get(1694), StringPool.Get(1739), StringPool.Get(14599), StringPool.Get(14655), StringPool.Get(14710), StringPool.Get(14749), StringPool.Get(14794), StringPool.Get(14841), StringPool.Get(14391),
            StringPool.Get(14431), StringPool.Get(14469), StringPool.Get(14506), StringPool.Get(14558), StringPool.Get(15104), StringPool.Get(15157), StringPool.Get(15188), StringPool.Get(15224), StringPool.Get(15279), StringPool.Get(15305),
            StringPool.Get(15344), StringPool.Get(14885), StringPool.Get(14946), StringPool.Get(15000), StringPool.Get(15057), StringPool.Get(15625), StringPool.Get(15674), StringPool.Get(15726), StringPool.Get(15527), StringPool.Get(16272),
            StringPool.Get(16073), StringPool.Get(12710), StringPool.Get(12458), StringPool.Get(13161), StringPool.Get(12844), StringPool.Get(12997), StringPool.Get(13700), StringPool.Get(13322), StringPool.Get(13537), StringPool.Get(14182),
            StringPool.Get(14299), StringPool.Get(13896), StringPool.Get(14062), StringPool.Get(10577)
        };

        /// <summary>
        /// Rebuilds AlsaNor.Possibilities in a fixed order: the general tips first, then the
        /// situation, then at most one tip per matching check for the stage given by ID. IDs other
        /// than 2, 5, 6 and 7 add nothing past the situation.
        /// </summary>
        internal static void GenerateSuggestions(int ID)
        {
            // Clearing first keeps tips from an earlier call from piling up, since every call
            // appends to the same shared list.
            AlsaNor.Possibilities.Clear();
            for (int i = 0; i < AlsaNor.GeneralTips.Count; i++)
                AlsaNor.Possibilities.Insert(i, AlsaNor.GeneralTips[i]);
            // With no situation the list holds only the general tips, and no stage tip is added,
            // whatever the ID.
            if (AlsaNor.Situation == null)
                return;
            AlsaNor.Possibilities.Add(AlsaNor.Situation);

            // Any exception thrown while picking a stage tip is swallowed, so the general tips and
            // the situation stay in the list and only the stage tip is lost.
            try
            {
                // Each if/else-if chain takes the first match only, so the order of the Contains
                // checks sets which tip wins when the situation matches several.
                switch (ID)
                {
                    case 2:
                        if (AlsaNor.Situation.Contains(StringPool.Get(0x47)))
                        {
                            // The draw gives 0, 1 or 2. Each case adds exactly one tip, so one
                            // draw yields one entry.
                            switch (AlsaNor.Game.Randomizer.Next(AlsaNor.Game.Randomizer.Seed(), 3))
                            {
                                case 0:
                                    AlsaNor.Possibilities.Add(Hints[58]);
                                    break;
                                case 1:
                                    AlsaNor.Possibilities.Add(Hints[61]);
                                    break;
                                case 2:
                                    AlsaNor.Possibilities.Add(Hints[61]);
                                    break;
                            }
                        }
                        else if (AlsaNor.Situation.Contains(StringPool.Get(0x40)))
                            AlsaNor.Possibilities.Add(Hints[62]);
                        else if (AlsaNor.Situation.Contains(StringPool.Get(0x53)))
                            AlsaNor.Possibilities.Add(Hints[63]);
                        else if (AlsaNor.Situation.Contains(StringPool.Get(0x58)))
                            AlsaNor.Possibilities.Add(Hints[64]);
                        else if (AlsaNor.Situation.Contains(StringPool.Get(0x6e)))
                            AlsaNor.Possibilities.Add(Hints[57]);
                        else
                        {
                            // Fallback when none of the named checks match: one of three phrasings
                            // is picked at random.
                            switch (AlsaNor.Game.Randomizer.Next(AlsaNor.Game.Randomizer.Seed(), 3))
                            {
                                case 0:
                                    AlsaNor.Possibilities.Add(Hints[58]);
                                    break;
                                case 1:
                                    AlsaNor.Possibilities.Add(Hints[59]);
                                    break;
                                case 2:
                                    AlsaNor.Possibilities.Add(Hints[60]);
                                    break;
                            }
                        }
                        break;
                    case 5:
                        if (AlsaNor.Situation.Contains(StringPool.Get(0x47)))
                        {
                            // Two of the three draws lead to Hints[65], so it comes up about twice
                            // as often as Hints[66].
                            switch (AlsaNor.Game.Randomizer.Next(AlsaNor.Game.Randomizer.Seed(), 3))
                            {
                                case 0:
                                case 1:
                                    AlsaNor.Possibilities.Add(Hints[65]);
                                    break;
                                case 2:
                                    AlsaNor.Possibilities.Add(Hints[66]);
                                    break;
                            }
                        }
                        break;
                    case 6:
                        if (AlsaNor.Situation.Contains(StringPool.Get(0x47)))
                        {
                            // As in stage 5, draws 0 and 1 share one tip, which gives a two-to-one
                            // weighting toward Hints[67].
                            switch (AlsaNor.Game.Randomizer.Next(AlsaNor.Game.Randomizer.Seed(), 3))
                            {
                                case 0:
                                case 1:
                                    AlsaNor.Possibilities.Add(Hints[67]);
                                    break;
                                case 2:
                                    AlsaNor.Possibilities.Add(Hints[68]);
                                    break;
                            }
                        }
                        // This check is separate from the one above, so stage 6 can add two tips
                        // when the situation matches both.
                        if (AlsaNor.Situation.Contains(StringPool.Get(0x58)))
                            AlsaNor.Possibilities.Add(Hints[70]);
                        break;
                    // In stage 7 only the first matching check adds a tip, and there is no random
                    // choice.
                    case 7:
                        if (AlsaNor.Situation.Contains(StringPool.Get(0x47)))
                        {
                            AlsaNor.Possibilities.Add(Hints[72]);
                        } else if (AlsaNor.Situation.Contains(StringPool.Get(0x6a)))
                        {
                            AlsaNor.Possibilities.Add(Hints[71]);
                        } else if (AlsaNor.Situation.Contains(StringPool.Get(0x74)))
                        {
                            AlsaNor.Possibilities.Add(Hints[73]);
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
