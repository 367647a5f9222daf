/*
 * Keeps one ObjectPool per type so objects can be reused instead of allocated. Get creates a pool
 * on first use, with new T() as its factory, while Push needs that pool to exist already.
 * RegisterCustomObjectPool lets a pool with its own factory or reset step stand in for a type.
 */
using System;
using System.Collections.Generic;

namespace Entitas
{
    public class ObjectCache
    {
        private Dictionary<Type, object> _objectPools;

        public ObjectCache()
        {
            _objectPools = new Dictionary<Type, object>();
        }

        public ObjectPool<T> GetObjectPool<T>() where T : new()
        {
            Type t = typeof(T);
            object pool;

            if (!_objectPools.TryGetValue(t, out pool))
            {
                pool = new ObjectPool<T>(() => new T());
                _objectPools.Add(t, pool);
            }

            return (ObjectPool<T>)pool;
        }

        public T Get<T>() where T : new()
        {
            ObjectPool<T> pool = GetObjectPool<T>();
            return pool.Get();
        }

        public void Push<T>(T obj)
        {
            // Throws KeyNotFoundException if no pool for T was made by Get or registered.
            ObjectPool<T> pool = (ObjectPool<T>)_objectPools[typeof(T)];
            pool.Push(obj);
        }

        public void RegisterCustomObjectPool<T>(ObjectPool<T> objectPool)
        {
            // Add throws for a type that already has a pool, so register before the first Get.
            _objectPools.Add(typeof(T), objectPool);
        }

        public void Reset()
        {
            _objectPools.Clear();
        }
    }

    public class ObjectPool<T>
    {
        private Func<T> _factoryMethod;
        private Action<T> _resetMethod;
        private Stack<T> _pool;

        public ObjectPool(Func<T> factoryMethod, Action<T> resetMethod = null)
        {
            _factoryMethod = factoryMethod;
            _resetMethod = resetMethod;
            _pool = new Stack<T>();
        }

        public T Get()
        {
            // Pooled objects come back last-in first-out, and the factory runs only when the stack
            // is empty.
            return _pool.Count == 0 ? _factoryMethod() : _pool.Pop();
        }

        public void Push(T obj)
        {
            if (_resetMethod != null)
            {
                _resetMethod(obj);
            }
            _pool.Push(obj);
        }
    }
}
