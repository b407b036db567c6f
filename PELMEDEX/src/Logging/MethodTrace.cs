using System;

using System.Diagnostics;
using System.Reflection;

using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace PELMEDEX.Logging
{
    /// <summary>
    /// Writes a Start entry named after the method when constructed, and the matching Stop entry
    /// when disposed. It belongs in a using block around the method body.
    /// </summary>
    public sealed class MethodTrace : Disposable
    {
        #region CTOR

        /// <summary>
        /// Each constructor calls StartTrace directly rather than chaining to another constructor.
        /// This keeps the calling method at stack frame 2 when the name is looked up.
        /// </summary>
        public MethodTrace()
        {
            StartTrace(Trace.DefaultCategory,
                null,
                MethodOptions.None);
        }

        /// <summary>
        /// A null or empty category is replaced with Trace.DefaultCategory inside StartTrace.
        /// </summary>
        public MethodTrace(string category)
        {
            StartTrace(category,
                null,
                MethodOptions.None);
        }

        public MethodTrace(string category,
            MethodOptions methodOptions)
        {
            StartTrace(category,
                null,
                methodOptions);
        }

        public MethodTrace(MethodOptions methodOptions)
        {
            StartTrace(Trace.DefaultCategory,
                null,
                methodOptions);
        }

        public MethodTrace(string category, string methodName)
        {
            // Use default category if none provided.
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            StartTrace(category,
                methodName,
                MethodOptions.None);
        }

        public MethodTrace(string category, string methodName,
            MethodOptions methodOptions)
        {
            // Use default category if none provided.
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            StartTrace(category,
                methodName,
                methodOptions);
        }

        /// <summary>
        /// Trace.DefaultCategory is read once, here. Changing it later does not move an existing
        /// instance to another category.
        /// </summary>
        private void StartTrace(string category, string methodName,
            MethodOptions methodOptions)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            if (string.IsNullOrEmpty(methodName))
            {
                // Frame 0 is StartTrace, frame 1 the MethodTrace constructor, and frame 2 the code
                // that created the instance. Adding another call level between them would name the
                // wrong method.
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
                MethodBase method = trace.GetFrame(2).GetMethod();

                // Only the declaring type's short name is used, giving e.g. "OrderService.Submit"
                // with no namespace or parameters.
                methodName = string.Format("{0}.{1}",
                    method.DeclaringType.Name, method.Name);
            }
            
            m_Category = category;
            m_MethodName = methodName;
            m_MethodOptions = methodOptions;

            // Trace that the method is starting.
            LogEntry logEntry = new LogEntry
            (
                m_MethodName,
                m_Category,
                0,
                0,
                TraceEventType.Start,
                String.Empty,
                null
            );

            // The Start entry carries the bare method name as its message and has an empty title.
            Logger.Write(logEntry);
        }

        #endregion

        #region DTOR

        /// <summary>
        /// Finalization passes false, so an instance that is never disposed never writes its Stop
        /// entry.
        /// </summary>
        ~MethodTrace()
        {
            this.Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The Stop entry is written only on explicit Dispose and only while IsDisposed is
            // still false, so it pairs with the single Start entry.
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    // Trace that the method is ending.
                    LogEntry logEntry = new LogEntry
                    (
                        m_MethodName,
                        m_Category,
                        0,
                        0,
                        TraceEventType.Stop,
                        String.Empty,
                        null
                    );

                    Logger.Write(logEntry);
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Members

        private string m_Category;

        private string m_MethodName;

        private MethodOptions m_MethodOptions;

        private string m_ContextMessage = string.Empty;

        /// <summary>
        /// Every message is prefixed with the method name, e.g. "OrderService.Submit : [Return]
        /// 42".
        /// </summary>
        private readonly string m_MethodPrefixFormat = "{0} : {1}";

        private readonly string m_MethodPrefixContextFormat = "{0} : [Context] {1}";

        private readonly string m_MethodPrefixReturnFormat = "{0} : [Return] {1}";
        
        private readonly string m_MethodPrefixExceptionFormat = "{0} : [Exception] {1}";

        #endregion

        #region Public Functions

        /// <summary>
        /// A call with a single string binds to TraceError(string), so the string is not formatted
        /// there.
        /// </summary>
        public LogEntry TraceError(string format, params object[] arguments)
        {
            return TraceError(BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces the providing error message at the default category.
        /// </summary>
        /// <param name="message">Error message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        public LogEntry TraceError(string message)
        {
            return TraceError(m_Category, message);
        }
        
        /// <summary>
        /// Traces the providing error message at the defined category.
        /// </summary>
        /// <param name="category">Category to trace at.</param>
        /// <param name="message">Error message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        private LogEntry TraceError(string category, string message)
        {
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixFormat, m_MethodName, message),
                category,
                0,
                0,
                TraceEventType.Error,
                String.Empty,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }


        public LogEntry TraceWarning(string format, params object[] arguments)
        {
            return TraceWarning(BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces the providing warning message at the default category.
        /// </summary>
        /// <param name="message">Warning message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        public LogEntry TraceWarning(string message)
        {
            return TraceWarning(m_Category, message);
        }
        
        /// <summary>
        /// Traces the providing warning message specified by the method name.
        /// </summary>
        /// <param name="message">Warning message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        private LogEntry TraceWarning(string category, string message)
        {
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixFormat, m_MethodName, message),
                category,
                0,
                0,
                TraceEventType.Warning,
                String.Empty,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }


        /// <summary>
        /// Written at Information severity, which I3TraceLibListener traces at level 0 as a note.
        /// </summary>
        public LogEntry TraceAlways(string format, params object[] arguments)
        {
            return TraceAlways(BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces the providing message at the default category.
        /// </summary>
        /// <param name="message">Error message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        public LogEntry TraceAlways(string message)
        {
            return TraceAlways(m_Category, message);
        }
        
        /// <summary>
        /// Traces the providing message at the defined category.
        /// </summary>
        /// <param name="category">Category to trace at.</param>
        /// <param name="message">Message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        private LogEntry TraceAlways(string category, string message)
        {
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixFormat, m_MethodName, message),
                category,
                0,
                0,
                TraceEventType.Information,
                String.Empty,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }


        /// <summary>
        /// Written at Verbose severity, which I3TraceLibListener traces at level 80 as a note.
        /// </summary>
        public LogEntry TraceNote(string format, params object[] arguments)
        {
            return TraceNote(BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces the providing note message at the default category.
        /// </summary>
        /// <param name="message">Note message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        public LogEntry TraceNote(string message)
        {
            return TraceNote(m_Category, message);
        }
        
        /// <summary>
        /// Traces the providing note message specified by the method name.
        /// </summary>
        /// <param name="message">Note message to be traced.</param>
        /// <returns>TraceEvent created.</returns>
        private LogEntry TraceNote(string category, string message)
        {
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixFormat, m_MethodName, message),
                category,
                0,
                0,
                TraceEventType.Verbose,
                String.Empty,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }


        /// <summary>
        /// Traces an exception from the method specified by the method name.
        /// </summary>
        /// <param name="ex">Exception to trace.</param>
        /// <returns>TraceEvent created.</returns>
        public LogEntry TraceException(Exception ex)
        {
            // ex.ToString() includes the exception type, message and stack trace. The "Exception"
            // title marks these entries.
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixExceptionFormat, m_MethodName, ex.ToString()),
                m_Category,
                0,
                0,
                TraceEventType.Error,
                "Exception",
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }

        /// <summary>
        /// Traces context for the methodology specified by the methodName.
        /// </summary>
        /// <param name="context">Context string to be traced.</param>
        /// <returns>Trace event created.</returns>
        public LogEntry TraceContext(string context)
        {
            // Context and return entries are both Verbose, so they are told apart only by their
            // title and bracketed tag.
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixContextFormat, m_MethodName, context),
                m_Category,
                0,
                0,
                TraceEventType.Verbose,
                "Context",
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }

        /// <summary>
        /// Traces the context for the methodology specified by the methodName.
        /// </summary>
        /// <param name="format">The context format string to trace.</param>
        /// <param name="arguments">The context format arguments to trace.</param>
        /// <returns>The trace event created.</returns>
        public LogEntry TraceContext(string format, params object[] arguments)
        {
            return TraceContext(BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces the return result as a return result string.
        /// </summary>
        /// <param name="result">Result to return.</param>
        /// <returns>Trace event created.</returns>
        public LogEntry TraceReturn(object result)
        {
            // A string result binds to TraceReturn(string). Any other value goes through ToString,
            // so 42 gives "OrderService.Submit : [Return] 42".
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixReturnFormat, m_MethodName, result),
                m_Category,
                0,
                0,
                TraceEventType.Verbose,
                "Return Result",
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }

        /// <summary>
        /// Traces the return result.
        /// </summary>
        /// <param name="result">Result to return.</param>
        /// <returns>Trace event created.</returns>
        public LogEntry TraceReturn(string result)
        {
            LogEntry logEntry = new LogEntry
            (
                string.Format(m_MethodPrefixReturnFormat, m_MethodName, result),
                m_Category,
                0,
                0,
                TraceEventType.Verbose,
                "Return Result",
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }


        /// <summary>
        /// The string is formatted first, so ("{0} rows", 3) gives "3 rows".
        /// </summary>
        public LogEntry TraceReturn(string format, params object[] arguments)
        {
            return TraceReturn(BuildMessage(format, arguments));
        }

        /// <summary>
        /// A null arguments array leaves format untouched, keeping any literal braces.
        /// string.Format throws FormatException when a placeholder has no matching argument, e.g.
        /// "{1}" with one argument.
        /// </summary>
        private string BuildMessage(string format, params object[] arguments)
        {
            if (arguments != null)
            {
                return string.Format(format, arguments);
            }
            else
            {
                return format;
            }
        }

        #endregion 
    }
}
