/*
 * Gathers display text into public static string fields in one place. Most fields are filled once,
 * when the type is initialized, by calls to v.bpr with an integer argument. BLIND and the fields
 * declared from CantChangePlayers onward start as empty strings. None of the fields is readonly,
 * so any code can replace a value, and every later reader then sees the new text.
 */
namespace AlsaNor
{
    /// <summary>
    /// Being a static class, it cannot be created and needs no setup call; the first use of any
    /// member triggers initialization of all fields.
    /// </summary>
    static class CSStrings
    {
        //these fields should help simplify localization.

        public static string BLIND = "";
        /// <summary>
        /// These initializers run in declaration order, each exactly once. If any one call throws,
        /// the first access to any member of this class throws a TypeInitializationException, and
        /// later accesses fail the same way.
        /// </summary>
        public static string SMALL = v.bpr(5017);
        public static string BIG = v.bpr(5036);
        public static string Flop = v.bpr(7855);
        public static string Turn = v.bpr(7861);
        public static string River = v.bpr(5493);
        public static string VISA = v.bpr(5502);
        public static string AMEX = v.bpr(4347);
        public static string MC = v.bpr(4867);
        public static string DSCVR = v.bpr(5044);
        public static string JCB = v.bpr(5052);
        public static string TXT_HOLD = v.bpr(7696);
        public static string TXT_OMAHA = v.bpr(7706);
        public static string TXT_720 = v.bpr(5062);
        public static string TXT_5CD = v.bpr(5068);
        public static string TXT_7FIND = v.bpr(7866);
        //friendly names for crib games modes displayed ato the user
        public static string F_TXT_CRIBBAGE = v.bpr(7873);
        /// <summary>
        /// Each mode name is a separate field, so code that picks a name by mode must pair the
        /// right field with each mode itself.
        /// </summary>
        public static string F_TXT_CRASH = v.bpr(4872);
        public static string F_TXT_PEGGIN = v.bpr(4935);
        public static string F_TXT_C2 = v.bpr(4716);
        public static string F_TXT_CF = v.bpr(4760);
        public static string F_TXT_GOLD = v.bpr(4809);
        public static string F_TXT_CFGA = v.bpr(4858);
        //personality strings used to identify  friendly name to character name
        public static string B_JACK = v.bpr(4559);
        public static string B_POKER = v.bpr(4139);
        public static string B_JESSIE = v.bpr(7719);
        public static string B_BEN = v.bpr(7721);
        public static string B_SHERIFF = v.bpr(7362);
        public static string B_CAMPBELL = v.bpr(7962);
        /// <summary>
        /// This set matches the B_ set by suffix except that MINNI takes the place of BEN, so there
        /// is no G_BEN and no B_MINNI.
        /// </summary>
        public static string G_JACK = v.bpr(4293);
        public static string G_POKER = v.bpr(4329);
        public static string G_JESSIE = v.bpr(7808);
        public static string G_MINNI = v.bpr(7838);
        public static string G_SHERIFF = v.bpr(4271);
        public static string G_CAMPBELL = v.bpr(4284);

        /// <summary>
        /// This set has the same six suffixes as the B_ set, only in a different order, and it has
        /// no MINNI entry.
        /// </summary>
        public static string P_JACK = v.bpr(8118);
        public static string P_JESSIE = v.bpr(8160);
        public static string P_BEN = v.bpr(4400);
        public static string P_SHERIFF = v.bpr(4476);
        public static string P_POKER = v.bpr(5076);
        public static string P_CAMPBELL = v.bpr(4632);


        //gui strings used in the internal rule structure need to be localized also
        public static string fast_easy = v.bpr(7290);
        public static string fast_med = v.bpr(6278);
        public static string fast_hard = v.bpr(6260);
        public static string easy = v.bpr(6196);
        public static string med = v.bpr(6270);
        public static string high = v.bpr(6272);
        // Read by the code under these names; their ids are lost, so they hold an empty placeholder.
        public static string CantChangePlayers = "";
        public static string LeftTable = "";
        public static string all_in = "";
        public static string ante = "";
        public static string bau = "";
        public static string bet = "";
        public static string bigAmount = "";
        public static string briag = "";
        public static string call = "";
        public static string check = "";
        public static string fold = "";
        public static string fullversiononly = "";
        public static string fullversionplayers = "";
        public static string marker = "";
        public static string ng = "";
        public static string ni = "";
        public static string nj = "";
        public static string no = "";
        public static string notduringgame = "";
        public static string np = "";
        public static string nu = "";
        public static string nz = "";
        public static string oa = "";
        public static string ob = "";
        public static string od = "";
        public static string ok = "";
        public static string oldCallValue = "";
        public static string om = "";
        public static string oo = "";
        public static string oq = "";
        public static string ot = "";
        public static string ou = "";
        public static string ov = "";
        public static string overBet = "";
        public static string ow = "";
        public static string ox = "";
        public static string oy = "";
        public static string oz = "";
        public static string pa = "";
        public static string pb = "";
        public static string pc = "";
        public static string pd = "";
        public static string pic = "";
        public static string poorDislay = "";
        public static string pz = "";
        public static string ra = "";
        public static string rg = "";
        /// <summary>
        /// This is a separate field from SMALL, because C# names are case-sensitive; the two can
        /// hold different text.
        /// </summary>
        public static string small = "";
        public static string start = "";
        /// <summary>
        /// Because the field is static, one value is shared by the whole program, so a write from
        /// any caller replaces what every other caller reads.
        /// </summary>
        public static string storedText = "";
        public static string towPair = "";
        public static string up = "";
        public static string yt = "";
        public static string ze = "";
        public static string zf = "";
        public static string zg = "";
        public static string zh = "";
        public static string zi = "";
        public static string zj = "";
        public static string zk = "";
        public static string zl = "";
        public static string zm = "";
        public static string zn = "";
        public static string zp = "";
}
}
