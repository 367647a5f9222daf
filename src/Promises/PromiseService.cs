/*
 * Forwards a promise's outcome to handlers on the main thread, whatever thread settles it.
 */
namespace Promises
{
    /// <summary>
    /// Subscribes one wrapper for each non-null handler, and each wrapper passes the real call to
    /// MainThreadDispatcher. If the promise has already settled, its fulfilled or failed handler is
    /// queued at once.
    /// </summary>
    public static class PromiseService
    {
        public static void AddPromise<T>(Promise<T> promise, Promise<T>.Fulfilled onFulfilled,
            Promise<T>.Failed onFailed, Promise<T>.Progressed onProgressed)
        {
            if (onFulfilled != null)
                promise.OnFulfilled += result => MainThreadDispatcher.Dispatch(() => onFulfilled(result));
            if (onFailed != null)
                promise.OnFailed += error => MainThreadDispatcher.Dispatch(() => onFailed(error));
            // A settled promise ignores new progress subscriptions, so onProgressed then never
            // runs.
            if (onProgressed != null)
                promise.OnProgressed += progress => MainThreadDispatcher.Dispatch(() => onProgressed(progress));
        }
    }
}
