/*
 * Static helpers that build Enterprise Library LogEntry objects, write them through Logger.Write
 * and return them, at four severities: TraceError as Error, TraceWarning as Warning, TraceAlways
 * as Information and TraceNote as Verbose. Each severity has overloads that take one category or
 * an array, an optional title, and either a finished message or a format with arguments. All of
 * them end in the (string[] categories, string title, string message) overload of that severity.
 * Missing categories fall back to DefaultCategory, and BuildMessage formats text only when an
 * argument array is present.
 */
using System.Diagnostics;

using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace PELMEDEX.Logging
{
    public static class Trace
    {
        /// <summary>
        /// Starts as "General" and is read on every call rather than kept, so setting it changes
        /// the fallback for all later calls here and in MethodTrace, ScopeTrace and
        /// I3TraceLibListener.
        /// </summary>
        private static string m_DefaultCategory = "General";
        public static string DefaultCategory
        {
            get { return m_DefaultCategory; }
            set { m_DefaultCategory = value; }
        }
        
        #region TraceError

        /// <summary>
        /// Traces an error to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="format">The format string to be used for error message.</param>
        /// <param name="arguments">The formatting arguments.</param>
        /// <returns>GetTraceEvent object collection or error messages.</returns>
        public static LogEntry TraceError(string[] categories,
            string format,
            params object[] arguments)
        {
            // Only an empty array is replaced, by a one-element array holding the default
            // category. Elements are passed on as given, even null or empty ones.
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            // The title is empty, and the format is applied here, so the final overload gets
            // finished text.
            return TraceError(categories, string.Empty, BuildMessage(format, arguments));
        }

        public static LogEntry TraceError(string category,
            string format,
            params object[] arguments)
        {
            // Null and empty both fall back; for example, TraceError("", "code {0}", 7) logs "code
            // 7" under the default category.
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceError(new string[1]{category}, string.Empty,
                BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces an error to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="message">The error message to trace.</param>
        /// <returns>GetTraceEvent object collection or error messages.</returns>
        public static LogEntry TraceError(string[] categories,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            // Passing null as the argument array makes BuildMessage return the message as is, so
            // braces such as "{id}" are logged literally, not read as placeholders.
            return TraceError(categories, string.Empty, BuildMessage(message, null));
        }

        /// <summary>
        /// Calls with two strings bind here rather than to the params overload, so TraceError("Db",
        /// "x {0}") logs "x {0}" unformatted.
        /// </summary>
        public static LogEntry TraceError(string category,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceError(new string[1] { category }, string.Empty,
                BuildMessage(message, null));
        }

        /// <summary>
        /// The default category is read at the moment of this call.
        /// </summary>
        public static LogEntry TraceError(string message)
        {
            return TraceError(new string[1] { Trace.DefaultCategory }, string.Empty, BuildMessage(message, null));
        }

        /// <summary>
        /// Reached when arguments follow the format. A call with exactly three arrays-and-strings
        /// picks the title and message overload below instead.
        /// </summary>
        public static LogEntry TraceError(string[] categories, string title,
            string format,
            params object[] arguments)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            return TraceError(categories, title, BuildMessage(format, arguments));
        }

        public static LogEntry TraceError(string category, string title,
            string format,
            params object[] arguments)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceError(new string[1]{category}, title,
                BuildMessage(format, arguments));
        }

        /// <summary>
        /// Three strings bind here, not to the (category, format, arguments) overload. So
        /// TraceError("Db", "Failed {0}", "x") logs "x" with the title "Failed {0}", not "Failed
        /// x".
        /// </summary>
        public static LogEntry TraceError(string category, string title,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            return TraceError(new string[1] { category }, title,
                BuildMessage(message, null));
        }

        /// <summary>
        /// Traces an error to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="title">Title for the error message</param>
        /// <param name="message">The error message to trace.</param>
        /// <returns>GetTraceEvent object collection or error messages.</returns>
        public static LogEntry TraceError(string[] categories, string title,
            string message)
        {
            // Checks the array again, so callers who reach this overload directly also get the
            // default.
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            // Priority and event id are both 0 and there are no extended properties; only the
            // message, categories, severity and title change between calls.
            LogEntry logEntry = new LogEntry
            (
                PrepMessageForLogging(message),
                categories,
                0,
                0,
                TraceEventType.Error,
                title,
                null
            );

            Logger.Write(logEntry);

            // Returns the same entry object that was passed to Logger.Write.
            return logEntry;
        }

        #endregion

        #region TraceWarning

        /// <summary>
        /// Traces an warning to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="format">The format string to be used for warning message.</param>
        /// <param name="arguments">The formatting arguments.</param>
        /// <returns>Trace event created.</returns>
        public static LogEntry TraceWarning(string[] categories,
            string format,
            params object[] arguments)
        {
            // As with errors, only an empty array is swapped for one holding DefaultCategory.
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            return TraceWarning(categories, string.Empty, BuildMessage(format, arguments));
        }

        public static LogEntry TraceWarning(string category,
            string format,
            params object[] arguments)
        {
            // For example, TraceWarning(null, "{0} retries", 3) logs "3 retries" under the default
            // category.
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceWarning(new string[1]{category}, string.Empty,
                BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces an warning to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="message">The warning message to trace.</param>
        /// <returns>Trace event created.</returns>
        public static LogEntry TraceWarning(string[] categories,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            // A null argument array means the text never goes through string.Format.
            return TraceWarning(categories, string.Empty, BuildMessage(message, null));
        }

        public static LogEntry TraceWarning(string category,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceWarning(new string[1] { category }, string.Empty,
                BuildMessage(message, null));
        }

        public static LogEntry TraceWarning(string message)
        {
            return TraceWarning(new string[1] { Trace.DefaultCategory }, string.Empty, BuildMessage(message, null));
        }

        public static LogEntry TraceWarning(string[] categories, string title,
            string format,
            params object[] arguments)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            return TraceWarning(categories, title, BuildMessage(format, arguments));
        }

        public static LogEntry TraceWarning(string category, string title,
            string format,
            params object[] arguments)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceWarning(new string[1]{category}, title,
                BuildMessage(format, arguments));
        }

        /// <summary>
        /// Three strings bind here, so the second string is the title and the third is logged
        /// unformatted.
        /// </summary>
        public static LogEntry TraceWarning(string category, string title,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            return TraceWarning(new string[1] { category }, title,
                BuildMessage(message, null));
        }

        /// <summary>
        /// Traces an warning to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="title">Title for the warning message</param>
        /// <param name="message">The warning message to trace.</param>
        /// <returns>Trace event created.</returns>
        public static LogEntry TraceWarning(string[] categories, string title,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            // When routed to I3TraceLibListener, Warning becomes trace level 40 with the warning
            // message type.
            LogEntry logEntry = new LogEntry
            (
                PrepMessageForLogging(message),
                categories,
                0,
                0,
                TraceEventType.Warning,
                title,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }

        #endregion

        #region TraceAlways

        public static LogEntry TraceAlways(string[] categories, string format, params object[] arguments)
        {
            // An empty array falls back to the default category; a non-empty array is used as
            // given.
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            return TraceAlways(categories, string.Empty, BuildMessage(format, arguments));
        }

        public static LogEntry TraceAlways(string category,
            string format,
            params object[] arguments)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            // One category becomes a one-element array, so the entry has a single category.
            return TraceAlways(new string[1] { category }, string.Empty,
                BuildMessage(format, arguments));
        }

        public static LogEntry TraceAlways(string[] categories,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            return TraceAlways(categories, string.Empty, BuildMessage(message, null));
        }

        public static LogEntry TraceAlways(string category,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            return TraceAlways(new string[1] { category }, string.Empty,
                BuildMessage(message, null));
        }

        /// <summary>
        /// Uses only the default category and an empty title.
        /// </summary>
        public static LogEntry TraceAlways(string message)
        {
            return TraceAlways(new string[1] { Trace.DefaultCategory }, string.Empty, BuildMessage(message, null));
        }

        public static LogEntry TraceAlways(string[] categories, string title,
            string format,
            params object[] arguments)
        {
            if(categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            return TraceAlways(categories, title, BuildMessage(format, arguments));
        }

        public static LogEntry TraceAlways(string category, string title,
            string format,
            params object[] arguments)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            return TraceAlways(new string[1] { category }, title,
                BuildMessage(format, arguments));
        }

        /// <summary>
        /// As with the other severities, three strings mean category, title and message, not a
        /// format with one argument.
        /// </summary>
        public static LogEntry TraceAlways(string category, string title,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            return TraceAlways(new string[1] { category }, title,
                BuildMessage(message, null));
        }

        public static LogEntry TraceAlways(string[] categories, string title,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            // I3TraceLibListener maps Information to trace level 0 and the note message type.
            LogEntry logEntry = new LogEntry
            (
                PrepMessageForLogging(message),
                categories,
                0,
                0,
                TraceEventType.Information,
                title,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }

        #endregion

        #region TraceNote

        /// <summary>
        /// Traces a note to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="format">The format string to be used for information.</param>
        /// <param name="arguments">The formatting arguments.</param>
        /// <returns>Trace event created.</returns>
        public static LogEntry TraceNote(string[] categories,
            string format,
            params object[] arguments)
        {
            // An empty array is replaced before formatting, just as in the other severities.
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            return TraceNote(categories, string.Empty, BuildMessage(format, arguments));
        }

        public static LogEntry TraceNote(string category,
            string format,
            params object[] arguments)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceNote(new string[1] { category }, string.Empty,
                BuildMessage(format, arguments));
        }

        /// <summary>
        /// Traces a note to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="message">The note message to trace.</param>
        /// <returns>Trace event created.</returns>
        public static LogEntry TraceNote(string[] categories,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }

            // The message is kept as written, with no placeholder substitution.
            return TraceNote(categories, string.Empty, BuildMessage(message, null));
        }

        public static LogEntry TraceNote(string category,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceNote(new string[1] { category }, string.Empty,
                BuildMessage(message, null));
        }

        public static LogEntry TraceNote(string message)
        {
            return TraceNote(new string[1] { Trace.DefaultCategory }, string.Empty, BuildMessage(message, null));
        }

        /// <summary>
        /// This overload does not check for an empty array itself, but the overload it calls does,
        /// so the result is the same.
        /// </summary>
        public static LogEntry TraceNote(string[] categories, string title,
            string format,
            params object[] arguments)
        {
            return TraceNote(categories, title, BuildMessage(format, arguments));
        }

        public static LogEntry TraceNote(string category, string title,
            string format,
            params object[] arguments)
        {
            // Null or empty falls back to the default category, as read at call time.
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }
            
            return TraceNote(new string[1]{category}, title,
                BuildMessage(format, arguments));
        }

        public static LogEntry TraceNote(string category, string title,
            string message)
        {
            if (string.IsNullOrEmpty(category))
            {
                category = Trace.DefaultCategory;
            }

            return TraceNote(new string[1] { category }, title,
                BuildMessage(message, null));
        }

        /// <summary>
        /// Traces a note to the providing categories.
        /// </summary>
        /// <param name="categories">Categories to trace into.</param>
        /// <param name="title">Title for the note message</param>
        /// <param name="message">The note message to trace.</param>
        /// <returns>Trace event created.</returns>
        public static LogEntry TraceNote(string[] categories, string title,
            string message)
        {
            if (categories.Length <= 0)
            {
                categories = new string[1] { Trace.DefaultCategory };
            }
            
            // Verbose goes through I3TraceLibListener as trace level 80 with the note message
            // type, the same level as start and stop entries.
            LogEntry logEntry = new LogEntry
            (
                PrepMessageForLogging(message),
                categories,
                0,
                0,
                TraceEventType.Verbose,
                title,
                null
            );

            Logger.Write(logEntry);

            return logEntry;
        }
        #endregion

        #region TraceUtility

        /// <summary>
        /// Returns format unchanged only when arguments is null. An empty, non-null array still
        /// goes through string.Format, where a placeholder such as {0} then throws FormatException.
        /// </summary>
        private static string BuildMessage(string format, params object[] arguments)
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

        /// <summary>
        /// Returns the message unchanged. Each of the four final overloads passes its message
        /// through this method, and nothing else calls it.
        /// </summary>
        private static string PrepMessageForLogging(string message)
        {
            return message;
        }

        #endregion
    }
}
