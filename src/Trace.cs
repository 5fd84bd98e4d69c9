using System.Diagnostics;
using System.Diagnostics.Tracing;


namespace AlsaNor
{
    internal static partial class Trace
    {

        internal static void WriteLine(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
