/*
 * Writes a trace line to debug output when its level passes the filter.
 */
using Android.Util;
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    partial class Trace
    {
        internal static void WriteLine(EventLevel level, string message)
        {
            // EventLevel values grow with verbosity, so this keeps only messages at least as
            // severe as AlsaNor.Level.
            if (level <= AlsaNor.Level)
            {
                System.Diagnostics.Debug.WriteLine(_Name + "-" + level.ToString() + "-" + message);
            }
        }
    }
}
