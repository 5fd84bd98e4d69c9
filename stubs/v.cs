// Stand-in for the program's hidden string table, whose data is not in the repo; returns the placeholder only.
#pragma warning disable CS8981 // the table's name is all lower case, as the code calls it

/// <summary>
/// v.bpr(n) returns the placeholder "s" + n (v.bpr(6284) == "s6284") and nothing else: no text,
/// no table, no decoding.
/// </summary>
internal static class v
{
    internal static string bpr(int n) => "s" + n;
}
