/*
 * Defines an event source with one method per severity. Each method writes its message as an event
 * whose ID matches its attribute. Callers reach it through the single shared Instance.
 */
using System.Diagnostics.Tracing;

namespace AlsaNor
{
    sealed internal class UWPEventSource : EventSource
    {
        public UWPEventSource() { }
        /// <summary>
        /// The ID in each Event attribute must equal the one passed to WriteEvent, or the event
        /// source reports a mismatch.
        /// </summary>
        [Event(1, Level = EventLevel.Critical)]
        internal void TraceMessageCritical(string message) { WriteEvent(1, message); }

        [Event(2, Level = EventLevel.Error)]
        internal void TraceMessageError(string message) { WriteEvent(2, message); }

        [Event(3, Level = EventLevel.Warning)]
        internal void TraceMessageWarning(string message) { WriteEvent(3, message); }

        [Event(4, Level = EventLevel.Informational)]
        internal void TraceMessageInfo(string message) { WriteEvent(4, message); }

        [Event(5, Level = EventLevel.Verbose)]
        internal void TraceMessageVerbose(string message) { WriteEvent(5, message); }


        internal static UWPEventSource Instance = new UWPEventSource();
    }
}
