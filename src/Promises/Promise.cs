/*
 * Promise helpers. WithAction and WithCoroutine start work through a Deferred. Collect and Any
 * combine several promises by subscribing to their fulfilled, failed and progressed events and
 * driving one new Deferred. Coroutine<T> wraps a Unity iterator so its final value or exception
 * can be read after it ends. QueueOnMainThread registers handlers with PromiseService and returns
 * the same promise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Promises
{
    public class Coroutine<T>
    {
        public UnityEngine.Coroutine coroutine;

        private T _returnValue;
        private Exception _exception;
        public T returnValue
        {
            get
            {
                if (_exception != null)
                {
                    throw _exception;
                }
                return _returnValue;
            }
        }

        /// <summary>
        /// Steps the inner routine and yields each of its values outward. When the routine ends,
        /// the value in its Current is cast to T as the result. An exception from a step or from
        /// that cast stops the loop and is rethrown later by returnValue.
        /// </summary>
        public IEnumerator WrapRoutine(IEnumerator routine)
        {
            while (true)
            {
                try
                {
                    if (!routine.MoveNext())
                    {
                        _returnValue = (T)routine.Current;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    _exception = ex;
                    break;
                }
                yield return routine.Current;
            }
        }
    }

    /// <summary>
    /// Failure value given by Any when every input promise has failed.
    /// </summary>
    public class PromiseAnyException : Exception
    {
        public PromiseAnyException() : base("All promises did fail!") {}
    }

    public static class Promise
    {
        /// <summary>
        /// Sets the function on a new Deferred and returns what RunAsync gives; WithCoroutine does
        /// the same with a coroutine factory.
        /// </summary>
        public static Promise<T> WithAction<T>(Func<T> action)
        {
            var deferred = new Deferred<T>();
            deferred.action = action;
            return deferred.RunAsync();
        }

        public static Promise<T> WithCoroutine<T>(Func<IEnumerator> coroutine)
        {
            var deferred = new Deferred<T>();
            deferred.coroutine = coroutine;
            return deferred.RunAsync();
        }

        /// <summary>
        /// Never fails. A failed input counts as settled, leaves its result slot null and adds full
        /// progress, so the result fulfills once every input has settled.
        /// </summary>
        public static Promise<object[]> Collect(params Promise<object>[] promises)
        {
            var deferred = new Deferred<object[]>();
            var results = new object[promises.Length];
            int done = 0;

            float totalProgress = 0f;
            foreach (var promise in promises)
            {
                totalProgress += promise.progress;
            }
            deferred.Progress(totalProgress / promises.Length);

            for (var i = 0; i < promises.Length; i++)
            {
                // Copies i so each callback writes its own slot; the for-loop variable itself is
                // shared by all closures.
                var localIndex = i;
                var promise = promises[i];
                promise.OnFulfilled += (result) => {
                    results[localIndex] = result;
                    // Interlocked gives each settling input a distinct count, so only the last one
                    // fulfills.
                    if (Interlocked.Increment(ref done) == promises.Length)
                    {
                        deferred.Fulfill(results);
                    }
                };
                promise.OnFailed += (error) => {
                    float p = 0f;
                    foreach (var _p in promises)
                    {
                        // Three inputs, one failed and two at 0.5, give (1 + 0.5 + 0.5) / 3, about
                        // 0.67.
                        p += _p.state != PromiseState.Failed ? _p.progress : 1f;
                    }
                    deferred.Progress(p / promises.Length);

                    if (Interlocked.Increment(ref done) == promises.Length)
                    {
                        deferred.Fulfill(results);
                    }
                };
                promise.OnProgressed += (progress) => {
                    float p = 0f;
                    foreach (var _p in promises)
                    {
                        p += _p.state != PromiseState.Failed ? _p.progress : 1f;
                    }
                    deferred.Progress(p / promises.Length);
                };
            }
            return deferred.promise;
        }

        /// <summary>
        /// Results keep input order by index. The first failure fails the whole result, and the
        /// Pending checks make later callbacks do nothing.
        /// </summary>
        public static Promise<T[]> Collect<T>(params Promise<T>[] promises)
        {
            var deferred = new Deferred<T[]>();
            var results = new T[promises.Length];
            int done = 0;

            for (var i = 0; i < promises.Length; i++)
            {
                var localIndex = i;
                var promise = promises[i];
                promise.OnFulfilled += (result) => {
                    if (deferred.state == PromiseState.Pending)
                    {
                        results[localIndex] = result;
                        if (Interlocked.Increment(ref done) == promises.Length)
                        {
                            deferred.Fulfill(results);
                        }
                    }
                };
                promise.OnFailed += (error) => {
                    if (deferred.state == PromiseState.Pending)
                    {
                        deferred.Fail(error);
                    }
                };
                promise.OnProgressed += (progress) => {
                    if (deferred.state == PromiseState.Pending)
                    {
                        float p = 0f;
                        foreach (var _p in promises)
                        {
                            // Plain average: inputs at 0.2 and 0.6 report 0.4.
                            p += _p.progress;
                        }
                        deferred.Progress(p / promises.Length);
                    }
                };
            }
            return deferred.promise;
        }

        /// <summary>
        /// The first fulfilled input wins; the result fails with PromiseAnyException only when
        /// every input has failed.
        /// </summary>
        public static Promise<T> Any<T>(params Promise<T>[] promises) 
        {
            var deferred = new Deferred<T>();
            int failed = 0;
            for (var i = 0; i < promises.Length; i++)
            {
                var promise = promises[i];
                promise.OnFulfilled += (result) => {
                    if (deferred.state == PromiseState.Pending)
                    {
                        deferred.Fulfill(result);
                    }
                };
                promise.OnFailed += (error) => {
                    if (deferred.state == PromiseState.Pending)
                    {
                        if (Interlocked.Increment(ref failed) == promises.Length)
                        {
                            deferred.Fail(new PromiseAnyException());
                        }
                    }
                };
                promise.OnProgressed += (progress) => {
                    if (deferred.state == PromiseState.Pending)
                    {
                        float p = 0f;
                        foreach (var _p in promises)
                        {
                            // Uses the maximum because one finished input is enough: 0.2 and 0.7
                            // report 0.7.
                            if (_p.progress > p) p = _p.progress;
                        }
                        deferred.Progress(p);
                    }
                };
            }
            return deferred.promise;
        }
    }

    public static class PromiseExtensions
    {
        // Forward OnFulfilled, OnFailed, and OnProgressed to this promise, but
        // only on the main thread.
        public static Promise<T> QueueOnMainThread<T>(
          this Promise<T> promise,
          Promise<T>.Fulfilled onFulfilled,
          Promise<T>.Failed onFailed = null,
          Promise<T>.Progressed onProgressed = null)
        {
            // Returns the same promise rather than a new one, so further calls chain on the
            // original.
            PromiseService.AddPromise(promise, onFulfilled, onFailed, onProgressed);
            return promise;
        }
    }

}
