/*
 * The producing side of a promise: it is fulfilled, failed and advanced by whoever does the work.
 * RunAsync starts the work it was given, a coroutine at once or an action on the main thread's
 * dispatcher, and settles the promise with the result or the exception.
 */
using System;
using System.Collections;

namespace Promises
{
    public class Deferred<T> : Promise<T>
    {
        public Func<T> action;
        public Func<IEnumerator> coroutine;

        public Promise<T> promise { get { return this; } }

        public void Fulfill(T result)
        {
            transitionToFulfilled(result);
        }

        public void Fail(Exception error)
        {
            transitionToFailed(error);
        }

        public void Progress(float progress)
        {
            setProgress(progress);
        }

        public Promise<T> RunAsync()
        {
            if (coroutine != null)
            {
                var wrapper = new Coroutine<T>();
                MainThreadDispatcher.RunCoroutine(runCoroutine(wrapper));
            }
            else if (action != null)
            {
                MainThreadDispatcher.Dispatch(() => {
                    try
                    {
                        Fulfill(action());
                    }
                    catch (Exception ex)
                    {
                        Fail(ex);
                    }
                });
            }
            return promise;
        }

        IEnumerator runCoroutine(Coroutine<T> wrapper)
        {
            yield return wrapper.WrapRoutine(coroutine());
            T result;
            try
            {
                result = wrapper.returnValue;
            }
            catch (Exception ex)
            {
                Fail(ex);
                yield break;
            }
            Fulfill(result);
        }
    }
}
