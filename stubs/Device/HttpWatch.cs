// Part of the phone stand-in: counts the app's HTTP calls in flight, so that the device waits for
// their replies before it moves its clock or reads the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace DeviceStandIn
{
    class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int active;
        static int started;

        public static int Active => Volatile.Read(ref active);

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 0)
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, (name, request, context) => true);
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref active);
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref active);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
