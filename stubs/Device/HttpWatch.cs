// Part of the phone stand-in: counts the app's HTTP calls in flight (through .NET's own
// System.Net.Http events), so that the device waits for their replies before it moves its clock
// or reads the screen.
using System;
using System.Diagnostics.Tracing;
using System.Threading;

namespace DeviceStandIn
{
    class HttpWatch : EventListener
    {
        static int active;
        static HttpWatch instance;

        public static int Active => Volatile.Read(ref active);

        public static void Start()
        {
            if (instance == null) instance = new HttpWatch();
        }

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http")
                EnableEvents(source, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart") Interlocked.Increment(ref active);
            else if (e.EventName == "RequestStop") Interlocked.Decrement(ref active);
        }
    }
}
