/*
 * Counts references under a lock on the object and calls OnDispose when the count falls to zero or
 * below; IsDisposed makes repeated Dispose calls do nothing.
 */
using System;

namespace Formula
{
    /// <summary>
    /// Reference-counted object: the last Release disposes it.
    /// </summary>
    public abstract class DisposeObjectBase : IDisposeObjectBase
    {
        int RefCount = 0;

        public bool IsDisposed { get; private set; }

        public void AddRef()
        {
            lock (this)
            {
                RefCount++;
            }
        }

        public void Release()
        {
            lock (this)
            {
                RefCount--;
                // Because the count starts at 0, an object never given AddRef is disposed by its
                // first Release.
                if (RefCount <= 0)
                    Dispose();
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }
    }
}
