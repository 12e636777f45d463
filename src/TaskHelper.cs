/*
 * Thin wrappers over Task.Run and Task.Factory.StartNew, plus a helper that builds a token source
 * which cancels itself after the given number of seconds.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Lanravia
{
    public class TaskHelper
    {
        public static CancellationTokenSource GetTimeoutCancellationTokenSource(long timeoutSecs)
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            cts.CancelAfter(TimeSpan.FromSeconds(timeoutSecs));
            return cts;
        }
        public static Task Run(Action function)
        {
            return Task.Run(function);
        }
        public static Task Run(Action function, Action<Task> callback)
        {
            // The returned task is the continuation, which runs whether the action finishes,
            // faults or is canceled.
            return Task.Run(function).ContinueWith(callback);
        }
        public static Task<T> Run<T>(Func<T> function)
        {
            return Task.Run(function);
        }
        public static Task RunLong(Action function)
        {
            // LongRunning hints to the scheduler that the work should get its own thread instead
            // of a pool thread.
            return Task.Factory.StartNew(function, TaskCreationOptions.LongRunning);
        }

    }
}
