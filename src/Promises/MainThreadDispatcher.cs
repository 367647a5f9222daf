/*
 * Runs work on the main thread: actions queued from anywhere run in the next Update of one
 * hidden behaviour, which also hosts the coroutines that deferred promises start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Promises
{
    public class MainThreadDispatcher : MonoBehaviour
    {
        static MainThreadDispatcher _instance;
        static readonly Queue<Action> _queue = new Queue<Action>();

        public static void Init()
        {
            if (_instance != null) return;
            var go = new GameObject("MainThreadDispatcher");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<MainThreadDispatcher>();
        }

        public static void Dispatch(Action action)
        {
            lock (_queue)
            {
                _queue.Enqueue(action);
            }
        }

        public static Coroutine RunCoroutine(IEnumerator routine)
        {
            Init();
            return _instance.StartCoroutine(routine);
        }

        void Update()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    if (_queue.Count == 0) return;
                    action = _queue.Dequeue();
                }
                action();
            }
        }

        void OnDestroy()
        {
            if (_instance == this) _instance = null;
        }
    }
}
