using System;
using System.Threading;

namespace CourseletEditor.Utils
{
    public static class SyncContextExtensions
    {
        /// <summary>
        /// Runs action once on context after delay; the timer reference keeps it from being
        /// collected before it fires. The timer starts only once it is assigned, so a short delay
        /// cannot fire the callback first.
        /// </summary>
        public static void Post(this SynchronizationContext context, TimeSpan delay, Action action)
        {
            Timer timer = null;
            timer = new Timer(ignore =>
            {
                // An infinite period means the timer fires only once, so it is disposed in its
                // own callback.
                timer.Dispose();
                context.Post(ignore2 => action(), null);
            }, null, Timeout.Infinite, Timeout.Infinite);
            timer.Change(delay, Timeout.InfiniteTimeSpan);
        }
    }
}
