/*
 * Wraps an action so that rapid calls collapse into one: only the last call within the delay runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DormeRia.PowerBI.Addins.AddInBase.Extensions
{
    public static class ExtensionsWinforms
    {
        public static Action<T> Debounce<T>(this Action<T> func, int milliseconds = 300)
        {
            var last = 0;
            return arg =>
            {
                var current = Interlocked.Increment(ref last);
                Task.Delay(milliseconds).ContinueWith(task =>
                {
                    // Each call numbers itself, e.g. with 300 ms and calls at 0 and 100 ms, the
                    // first sees last = 2, not 1, and skips.
                    if (current == last) func(arg);
                    task.Dispose();
                });
            };
        }
    }
}
