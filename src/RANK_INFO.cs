namespace AlsaNor
{
    /// <summary>
    /// Plain mutable holder with no behaviour; every field starts at zero and nothing here resets,
    /// clamps or validates it, so any limits are up to the code that writes it.
    /// </summary>
    class RANK_INFO
    {
        /// <summary>
        /// Always allocated with exactly five slots, so it is never null on a new instance and
        /// indexes must stay within 0 to 4.
        /// </summary>
        internal int[] grand_jo = new int[5];
        internal double grand_abspow;
        internal double grand_minusPow;
        internal double grand_outPow;
        internal int ante;
        internal int final_ante;
        internal int total_call;
        internal int total_raise;
        internal int total_gain;
        internal int call_閧;
        internal int raise_閧;
        internal int gain_閧;
        internal int check_閧;
        internal int win_閧;
        internal int lose_閧;
        internal int showdown_閧;
        internal int finish_閧;
        internal int best_閧;
        internal int saddest_閧;
        internal int continuous_Win_Count;
        internal int continuous_Lose_Count;
        internal int total_Win_Count;
        internal int total_Lose_Count;
    }
}
