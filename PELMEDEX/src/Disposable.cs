using System;

namespace PELMEDEX
{
    /// <summary>
    /// Base class of disposable objects: <see cref="Dispose()"/> calls <see cref="Dispose(bool)"/>
    /// once, marks the object disposed and raises <see cref="Disposed"/>.
    /// </summary>
    [Serializable]
    public abstract class Disposable : IDisposable
    {
        [NonSerialized]
        private bool m_IsDisposed;

        [field: NonSerialized]
        public event EventHandler Disposed;

        /// <summary>
        /// Gets whether the object has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return m_IsDisposed; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
                if (disposing && Disposed != null)
                {
                    Disposed(this, EventArgs.Empty);
                }
            }
        }
    }
}
