// Part of the Android stand-in: the main thread, a queue of work run by whoever waits for idle, with a SynchronizationContext so `await` comes back to it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace AndroidStub
{
    public static partial class Phone
    {
        static readonly Queue<Action> queue = new Queue<Action>();
        static readonly MainContext main = new MainContext();
        static int running;

        /// <summary>Queues work for the main thread (from any thread).</summary>
        public static void Post(Action action)
        {
            lock (queue)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>Runs the main thread on the caller's thread until nothing is queued and no `async void` is still running.</summary>
        public static void WaitIdle()
        {
            var old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(main);
            try
            {
                while (true)
                {
                    Action next;
                    lock (queue)
                    {
                        while (queue.Count == 0)
                        {
                            // Unlike Android's looper, which never returns, this exits once the
                            // queue is empty and no async void is still counted.
                            if (running <= 0) return;
                            Monitor.Wait(queue);
                        }
                        next = queue.Dequeue();
                    }
                    next();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        // `async void` methods count themselves in and out through OperationStarted/OperationCompleted.
        sealed class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
            public override void OperationStarted()
            {
                lock (queue) running++;
            }

            public override void OperationCompleted()
            {
                lock (queue)
                {
                    running--;
                    Monitor.PulseAll(queue);
                }
            }
        }
    }
}
