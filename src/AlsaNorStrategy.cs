/*
 * Builds the lines shown in a strategy dialog. GenerateSuggestions clears the shared
 * AlsaNor.DialogText, copies AlsaNor.GeneralTips into it and appends AlsaNor.adviceText. For some
 * stage IDs it then appends a hint from the Hints table, picked by substring checks on that text
 * and sometimes by a random draw. Callers set GeneralTips and adviceText before the call and read
 * DialogText afterwards; the same text can yield different hints on different calls.
 */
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
        /// One generator shared by all calls; random.Next(0, 3) returns 0, 1 or 2 because the upper
        /// bound is exclusive.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Holds 74 entries, so index 73 is the last; the branches below pick hints by position, so
        /// reordering entries changes which hint each case adds.
        /// </summary>
        internal static string[] Hints = new string[]
        {
            v.bpr(126), v.bpr(188), v.bpr(226), v.bpr(796), v.bpr(833), v.bpr(885), v.bpr(913), v.bpr(972), v.bpr(1010), v.bpr(539),
            v.bpr(596), v.bpr(655), v.bpr(697), v.bpr(762), v.bpr(1321), v.bpr(1375), v.bpr(1412), v.bpr(1465), v.bpr(1528), v.bpr(1077),
            v.bpr(1134), v.bpr(1177), v.bpr(1235), v.bpr(1272), v.bpr(1838), v.bpr(1878), v.bpr(1917), v.bpr(1980), v.bpr(2016), v.bpr(1557),
            v.bpr(1633), v.bpr(1694), v.bpr(1739), v.bpr(14599), v.bpr(14655), v.bpr(14710), v.bpr(14749), v.bpr(14794), v.bpr(14841), v.bpr(14391),
            v.bpr(14431), v.bpr(14469), v.bpr(14506), v.bpr(14558), v.bpr(15104), v.bpr(15157), v.bpr(15188), v.bpr(15224), v.bpr(15279), v.bpr(15305),
            v.bpr(15344), v.bpr(14885), v.bpr(14946), v.bpr(15000), v.bpr(15057), v.bpr(15625), v.bpr(15674), v.bpr(15726), v.bpr(15527), v.bpr(16272),
            v.bpr(16073), v.bpr(12710), v.bpr(12458), v.bpr(13161), v.bpr(12844), v.bpr(12997), v.bpr(13700), v.bpr(13322), v.bpr(13537), v.bpr(14182),
            v.bpr(14299), v.bpr(13896), v.bpr(14062), v.bpr(10577)
        };

        /// <summary>
        /// Rebuilds AlsaNor.DialogText in a fixed order: the general tips first, then the
        /// situation, then at most one tip per matching check for the stage given by ID. IDs other
        /// than 2, 5, 6 and 7 add nothing past the situation.
        /// </summary>
        internal static void GenerateSuggestions(int ID)
        {
            // Clearing first makes every call a full rebuild, so no lines from an earlier stage
            // remain.
            AlsaNor.DialogText.Clear();
            // On the freshly cleared list, inserting at i keeps GeneralTips in their original
            // order.
            for (int i = 0; i < AlsaNor.GeneralTips.Count; i++)
                AlsaNor.DialogText.Insert(i, AlsaNor.GeneralTips[i]);
            // With no situation text the dialog holds only the general tips and no stage hint is
            // looked up.
            if (AlsaNor.adviceText == null)
                return;
            AlsaNor.DialogText.Add(AlsaNor.adviceText);

            // An exception raised while picking a hint is caught and dropped, so DialogText keeps
            // the tips and situation added above.
            try
            {
                switch (ID)
                {
                    case 2:
                        // Checks run in order and the first matching substring wins, so text
                        // holding several keys gets only the earliest check's hint.
                        if (AlsaNor.adviceText.Contains(v.bpr(0x47)))
                        {
                            // Draw 0 adds Hints[58], while draws 1 and 2 both add Hints[61], so
                            // Hints[61] appears about two times in three.
                            switch (random.Next(0, 3))
                            {
                                case 0:
                                    AlsaNor.DialogText.Add(Hints[58]);
                                    break;
                                case 1:
                                    AlsaNor.DialogText.Add(Hints[61]);
                                    break;
                                case 2:
                                    AlsaNor.DialogText.Add(Hints[61]);
                                    break;
                            }
                        }
                        else if (AlsaNor.adviceText.Contains(v.bpr(0x40)))
                            AlsaNor.DialogText.Add(Hints[62]);
                        else if (AlsaNor.adviceText.Contains(v.bpr(0x53)))
                            AlsaNor.DialogText.Add(Hints[63]);
                        else if (AlsaNor.adviceText.Contains(v.bpr(0x58)))
                            AlsaNor.DialogText.Add(Hints[64]);
                        else if (AlsaNor.adviceText.Contains(v.bpr(0x6e)))
                            AlsaNor.DialogText.Add(Hints[57]);
                        else
                        {
                            // No key matched, so Hints[58], Hints[59] and Hints[60] are each
                            // picked with chance one in three.
                            switch (random.Next(0, 3))
                            {
                                case 0:
                                    AlsaNor.DialogText.Add(Hints[58]);
                                    break;
                                case 1:
                                    AlsaNor.DialogText.Add(Hints[59]);
                                    break;
                                case 2:
                                    AlsaNor.DialogText.Add(Hints[60]);
                                    break;
                            }
                        }
                        break;
                    case 5:
                        if (AlsaNor.adviceText.Contains(v.bpr(0x47)))
                        {
                            // Draws 0 and 1 share one branch: Hints[65] comes two times in three,
                            // Hints[66] one time in three.
                            switch (random.Next(0, 3))
                            {
                                case 0:
                                case 1:
                                    AlsaNor.DialogText.Add(Hints[65]);
                                    break;
                                case 2:
                                    AlsaNor.DialogText.Add(Hints[66]);
                                    break;
                            }
                        }
                        // Stage 5 adds a hint only when its single key occurs; otherwise the
                        // dialog ends with the situation.
                        break;
                    case 6:
                        if (AlsaNor.adviceText.Contains(v.bpr(0x47)))
                        {
                            // Same two-in-three split as stage 5, between Hints[67] and Hints[68].
                            switch (random.Next(0, 3))
                            {
                                case 0:
                                case 1:
                                    AlsaNor.DialogText.Add(Hints[67]);
                                    break;
                                case 2:
                                    AlsaNor.DialogText.Add(Hints[68]);
                                    break;
                            }
                        }
                        // This check is separate from the one above, so stage 6 can add two hints
                        // when both keys occur.
                        if (AlsaNor.adviceText.Contains(v.bpr(0x58)))
                            AlsaNor.DialogText.Add(Hints[70]);
                        break;
                    case 7:
                        // The three keys are checked in order, and if none occurs stage 7 adds
                        // nothing past the situation.
                        if (AlsaNor.adviceText.Contains(v.bpr(0x47)))
                        {
                            AlsaNor.DialogText.Add(Hints[72]);
                        } else if (AlsaNor.adviceText.Contains(v.bpr(0x6a)))
                        {
                            AlsaNor.DialogText.Add(Hints[71]);
                        } else if (AlsaNor.adviceText.Contains(v.bpr(0x74)))
                        {
                            AlsaNor.DialogText.Add(Hints[73]);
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
