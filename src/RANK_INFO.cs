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
        internal int[] aox = new int[5];
        internal double aoo;
        internal double aop;
        internal double aoq;
        internal int aor;
        internal int aos;
        internal int aot;
        internal int aou;
        internal int aov;
        internal int aow;
        internal int aoy;
        internal int aoz;
        internal int apa;
        internal int apb;
        internal int apc;
        internal int apd;
        internal int ape;
        internal int apf;
        internal int apg;
        internal int aph;
        internal int api;
        internal int apj;
        internal int apk;
    }
}
