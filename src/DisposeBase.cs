/*
 * Base for disposable objects whose Dispose(bool) body runs at most once, whether reached through
 * Dispose() or through the finalizer, and then raises OnDisposed.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

namespace Lanravia { 
    /// <summary>
    /// 释放基类
    /// </summary>
    public abstract class DisposeBase : ICustomDisposable
    {
        [NonSerialized]
        private int _disposed;

        /// <summary>
        /// 回收资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 是否已经回收
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool Disposed
        {
            get { return _disposed > 0; }
        }

        [field: NonSerialized]
        public event EventHandler OnDisposed;
        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Atomically changes _disposed from 0 to 1; a repeated or concurrent call sees 1 and
            // returns here.
            if (Interlocked.CompareExchange(ref _disposed, 1, 0) != 0) return;

            if (disposing)
            {
                // Only on the explicit path: once disposed, the object no longer needs its
                // finalizer to run.
                GC.SuppressFinalize(this);
            }

            // Also raised on the finalizer thread when disposing is false.
            if (OnDisposed != null)
                OnDisposed(this, EventArgs.Empty);
        }

        [Obsolete("=>Dispose")]
        protected virtual void OnDispose(bool disposing) { }

        ~DisposeBase()
        {
            Dispose(false);
        }

    }
}
