/*
 * A value that arrives later: a promise is pending until it is fulfilled with a result or fails
 * with an error, and it reports progress on the way. Handlers added after it has settled are
 * called at once, so a caller can subscribe right after starting the work.
 */
using System;
using System.Collections;

namespace Promises
{
    public enum PromiseState
    {
        Pending,
        Fulfilled,
        Failed
    }

    public class Promise<T>
    {
        public delegate void Fulfilled(T result);
        public delegate void Failed(Exception error);
        public delegate void Progressed(float progress);

        public PromiseState state { get { return _state; } }
        public float progress { get { return _progress; } }

        protected PromiseState _state;
        protected T _result;
        protected Exception _error;
        protected float _progress;

        private Fulfilled _onFulfilled;
        private Failed _onFailed;
        private Progressed _onProgressed;

        public event Fulfilled OnFulfilled
        {
            add
            {
                if (_state == PromiseState.Fulfilled) value(_result);
                else if (_state == PromiseState.Pending) _onFulfilled += value;
            }
            remove { _onFulfilled -= value; }
        }

        public event Failed OnFailed
        {
            add
            {
                if (_state == PromiseState.Failed) value(_error);
                else if (_state == PromiseState.Pending) _onFailed += value;
            }
            remove { _onFailed -= value; }
        }

        public event Progressed OnProgressed
        {
            add
            {
                if (_state == PromiseState.Pending) _onProgressed += value;
            }
            remove { _onProgressed -= value; }
        }

        protected void transitionToFulfilled(T result)
        {
            if (_state != PromiseState.Pending) return;
            _result = result;
            _state = PromiseState.Fulfilled;
            var handlers = _onFulfilled;
            clearHandlers();
            if (handlers != null) handlers(result);
        }

        protected void transitionToFailed(Exception error)
        {
            if (_state != PromiseState.Pending) return;
            _error = error;
            _state = PromiseState.Failed;
            var handlers = _onFailed;
            clearHandlers();
            if (handlers != null) handlers(error);
        }

        protected void setProgress(float progress)
        {
            if (_state != PromiseState.Pending || progress == _progress) return;
            _progress = progress;
            if (_onProgressed != null) _onProgressed(progress);
        }

        void clearHandlers()
        {
            _onFulfilled = null;
            _onFailed = null;
            _onProgressed = null;
        }

        /// <summary>
        /// When this promise is fulfilled, runs the coroutine made from its result; the returned
        /// promise takes the coroutine's last yielded value, or this promise's or the coroutine's
        /// error.
        /// </summary>
        public Promise<TOut> ThenCoroutine<TOut>(Func<T, IEnumerator> coroutine)
        {
            var deferred = new Deferred<TOut>();
            OnFulfilled += result => {
                deferred.coroutine = () => coroutine(result);
                deferred.RunAsync();
            };
            OnFailed += deferred.Fail;
            return deferred.promise;
        }
    }
}
