/*
 * Reuses objects through a stack: Get pops the most recently pushed object, or calls the factory
 * only when the stack is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectPool<T> where T : class {
    private readonly Func<T> _factoryMethod;
    private readonly Action<T> _resetMethod;
    private readonly Stack<T> _stack;

    public ObjectPool(Func<T> factoryMethod, Action<T> resetMethod = null) {
        this._factoryMethod = factoryMethod;
        this._resetMethod = resetMethod;
        this._stack = new Stack<T>();
    }

    public T Get() {
        return (this._stack.Count != 0) ? this._stack.Pop() : this._factoryMethod();
    }

    public void Push(T obj) {
        if (this._resetMethod != null) {
            // Reset runs when an object is returned, not on Get, so pooled objects are already
            // reset when handed out.
            this._resetMethod(obj);
        }
        this._stack.Push(obj);
    }
}
