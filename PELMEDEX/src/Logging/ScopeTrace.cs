/*
 * Writes a Start log entry when a scope object is built, and a Stop entry with the same message,
 * category and title when it is disposed, so a using block brackets its work in the log. Each
 * constructor ends in the (string, string, string) one.
 */
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace PELMEDEX.Logging
{
    public class ScopeTrace : Disposable
    {
        #region CTOR

        /// <summary>
        /// Constructs a new traceable ScopeTrace object.
        /// </summary>
        /// <param name="category">Category to trace within.</param>
        /// <param name="title">Title of the scope.</param>
        /// <param name="message">Message as part of the scope.</param>
        public ScopeTrace(string category, string title, string message)
        {
            // The category is resolved once here, so the Start and Stop entries both carry the
            // same one.
            if(string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            m_Title = title;
            m_Category = category;
            m_Message = message;

            // Trace that the scope is starting.
            LogEntry logEntry = new LogEntry
            (
                m_Message,
                m_Category,
                0,
                0,
                TraceEventType.Start,
                m_Title,
                null
            );

            Logger.Write(logEntry);
        }
        /// <summary>
        /// With no title, both entries carry an empty Title.
        /// </summary>
        public ScopeTrace(string category, string message)
            : this(category, string.Empty, message) { }

        /// <summary>
        /// A number category is used as its decimal text; for example, 12 becomes "12".
        /// </summary>
        public ScopeTrace(int category, string title, string message)
            : this(category.ToString(), title, message) { }
        public ScopeTrace(int category, string message)
            : this(category, string.Empty, message) { }

        public ScopeTrace(string message)
            : this(Trace.DefaultCategory, string.Empty, message) { }

        #endregion

        #region DTOR

        ~ScopeTrace()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// The Stop entry is written only when disposing is true and IsDisposed is false. The
        /// finalizer passes false, so a scope that is never disposed does not log its end.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    // Trace that the scope is ending.
                    LogEntry logEntry = new LogEntry
                    (
                        m_Message,
                        m_Category,
                        0,
                        0,
                        TraceEventType.Stop,
                        m_Title,
                        null
                    );

                    Logger.Write(logEntry);
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Members

        private string m_Title = string.Empty;

        private string m_Category = string.Empty;

        private string m_Message = string.Empty;
        #endregion
    }
}
