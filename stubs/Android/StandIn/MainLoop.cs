// Stand-in for Android's main (UI) thread message queue (Looper/Handler): RunOnUiThread, View.Post,
// Xamarin.Forms' Device.BeginInvokeOnMainThread, the activity manager and `await` on the UI thread post
// here. The host program runs it: the thread that calls Run* is the main thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.StandIn
{
    public static class MainLoop
    {
        private sealed class Item
        {
            public long Due;
            public Action Action;
        }

        private static readonly object gate = new object();
        private static readonly List<Item> queue = new List<Item>();
        private static Thread mainThread;
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>Posts to the main thread's SynchronizationContext, so `await` resumes on the main loop.</summary>
        private sealed class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLoop.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    MainLoop.Post(() =>
                    {
                        try { d(state); }
                        catch (Exception e) { error = e; }
                        finally { done.Set(); }
                    });
                    done.Wait();
                    if (error != null)
                        throw error;
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        private static readonly LoopContext context = new LoopContext();

        /// <summary>True on the thread that runs the loop (before any run: no thread is).</summary>
        public static bool IsMainThread => mainThread == Thread.CurrentThread;

        /// <summary>Milliseconds since start; the clock of delayed posts.</summary>
        public static long Now => clock.ElapsedMilliseconds;

        public static void Post(Action action) => PostDelayed(action, 0);

        public static void PostDelayed(Action action, long delayMillis)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            lock (gate)
            {
                var item = new Item { Due = Now + Math.Max(0, delayMillis), Action = action };
                int i = queue.Count;
                while (i > 0 && (queue[i - 1].Due > item.Due))
                    i--;
                queue.Insert(i, item);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Makes the calling thread the main thread (with the loop's SynchronizationContext).</summary>
        public static void Attach()
        {
            mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>Waits up to <paramref name="timeoutMillis"/> for the next due item and runs it. Exceptions
        /// of the item (an app crash on Android) propagate to the caller.</summary>
        public static bool RunOne(int timeoutMillis)
        {
            Attach();
            Action action = null;
            lock (gate)
            {
                long end = Now + Math.Max(0, timeoutMillis);
                while (true)
                {
                    long now = Now;
                    if (queue.Count > 0 && queue[0].Due <= now)
                    {
                        action = queue[0].Action;
                        queue.RemoveAt(0);
                        break;
                    }
                    long wait = end - now;
                    if (queue.Count > 0)
                        wait = Math.Min(wait, queue[0].Due - now);
                    if (now >= end)
                        return false;
                    Monitor.Wait(gate, (int)Math.Max(1, wait));
                }
            }
            action();
            return true;
        }

        /// <summary>Runs every item that is due now, including those they post; returns how many ran.</summary>
        public static int RunPending()
        {
            int n = 0;
            while (RunOne(0))
                n++;
            return n;
        }

        /// <summary>Runs the loop for <paramref name="millis"/> milliseconds (due items, timers, awaits).</summary>
        public static void RunFor(int millis)
        {
            long end = Now + millis;
            while (true)
            {
                long left = end - Now;
                if (left <= 0)
                {
                    RunPending();
                    return;
                }
                RunOne((int)left);
            }
        }

        /// <summary>Runs <paramref name="action"/> now on the main thread, else posts it (Activity.RunOnUiThread).</summary>
        internal static void RunOrPost(Action action)
        {
            if (IsMainThread)
                action();
            else
                Post(action);
        }
    }
}
