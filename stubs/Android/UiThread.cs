// Stand-in for the phone's main (UI) thread and its message loop: the thread that starts the app
// runs all of the app's main-thread work, and RunUntilIdle runs it until the app waits on nothing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class UiThread : SynchronizationContext, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int requests;
        static IDisposable listening;
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int operations;

        public static new UiThread Current { get; private set; }

        public Thread Thread { get; } = Thread.CurrentThread;

        // Makes the calling thread the UI thread.
        public static void Start()
        {
            Current = new UiThread();
            SetSynchronizationContext(Current);
            // Requests in flight are counted through System.Net.Http's diagnostic events.
            listening = listening ?? DiagnosticListener.AllListeners.Subscribe(Current);
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        // Called for each async void method that starts and ends on this thread (the app's handlers).
        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        // Runs the queued work until nothing is queued, no handler is still running and no request
        // is in flight.
        public void RunUntilIdle()
        {
            while (true)
            {
                while (queue.TryTake(out var work, 50))
                    work.callback(work.state);
                if (Volatile.Read(ref operations) == 0 && Volatile.Read(ref requests) == 0)
                    return;
            }
        }

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.Request")
                Interlocked.Increment(ref requests);
            else
                Interlocked.Decrement(ref requests);
        }

        void IObserver<DiagnosticListener>.OnCompleted() { }
        void IObserver<DiagnosticListener>.OnError(Exception error) { }
        void IObserver<KeyValuePair<string, object>>.OnCompleted() { }
        void IObserver<KeyValuePair<string, object>>.OnError(Exception error) { }
    }
}
