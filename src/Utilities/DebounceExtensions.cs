/*
 * Wraps a callback so that a burst of calls runs it only once, after the given quiet time has
 * passed since the last call. Each wrapper captures its own CancellationTokenSource; a new call
 * cancels the pending delay and starts a fresh one, so only a delay that runs out without being
 * cancelled invokes the callback, on a thread-pool thread via TaskScheduler.Default.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Utilities;

public static class DebounceExtensions
{
    public static Action Debounce(this Action func, int milliseconds = 300)
    {
        CancellationTokenSource cancelTokenSource = null;

        return () =>
        {
            // Example with 300 ms: calls at 0 ms and 100 ms cancel the first delay, so the
            // callback runs once, near 400 ms.
            cancelTokenSource?.Cancel();
            cancelTokenSource = new CancellationTokenSource();

            Task.Delay(milliseconds, cancelTokenSource.Token)
                .ContinueWith(t =>
                {
                    if (t.IsCompletedSuccessfully)
                    {
                        func();
                    }
                }, TaskScheduler.Default);
        };
    }

    public static Action Debounce(this Func<Task> func, int milliseconds = 300)
    {
        CancellationTokenSource cancelTokenSource = null;

        return () =>
        {
            cancelTokenSource?.Cancel();
            cancelTokenSource = new CancellationTokenSource();

            Task.Delay(milliseconds, cancelTokenSource.Token)
                .ContinueWith(t =>
                {
                    if (t.IsCompletedSuccessfully)
                    {
                        func();
                    }
                }, TaskScheduler.Default);
        };
    }

    public static Action<T> Debounce<T>(this Action<T> func, int milliseconds = 300)
    {
        CancellationTokenSource cancelTokenSource = null;

        return arg =>
        {
            cancelTokenSource?.Cancel();
            cancelTokenSource = new CancellationTokenSource();

            Task.Delay(milliseconds, cancelTokenSource.Token)
                .ContinueWith(t =>
                {
                    if (t.IsCompletedSuccessfully)
                    {
                        // Only the argument of the last call in a burst is used, because each
                        // earlier delay was cancelled before it could run.
                        func(arg);
                    }
                }, TaskScheduler.Default);
        };
    }
}
