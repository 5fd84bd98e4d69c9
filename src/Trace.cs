/*
 * Holds the name used as the trace prefix and a WriteLine that goes to debug output without any
 * level filter.
 */
using System.Diagnostics;
using System.Diagnostics.Tracing;


namespace AlsaNor
{
    internal static partial class Trace
    {
        private const string _Name = "AlsaNor";

        internal static void WriteLine(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
