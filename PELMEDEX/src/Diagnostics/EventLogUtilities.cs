using System.Diagnostics;

namespace PELMEDEX.Diagnostics
{
    /// <summary>
    /// This static class provides utility methods to work with event logging.
    /// </summary>
    public static class EventLogUtilities
    {
        /// <summary>
        /// Write to the event log.
        /// </summary>
        /// <param name="systemName">The name of the system throwing the error.</param>
        /// <param name="message">The message to be thrown by the EventLog write.</param>
        /// <param name="eventType">The <see cref="EventLogEntryType"/> of the log entry to be written.</param>
        public static void WriteEvent(string systemName, string message, EventLogEntryType eventType)
        {
            // A new EventLog is made on each call and is not disposed here.
            GetEventLog(systemName).WriteEntry(message, eventType);
        }

        /// <summary>
        /// Retrieves a <see cref="EventLog"/>.
        /// </summary>
        /// <param name="systemName">The name of the system accessing the EventLog.</param>
        /// <returns>An instance of a <see cref="EventLog"/> object.</returns>
        private static EventLog GetEventLog(string systemName)
        {
            // Creating an event source needs administrative rights. The source is registered under
            // the Application log on the first write for a given system name.
            if (!System.Diagnostics.EventLog.SourceExists(systemName))
            {
                System.Diagnostics.EventLog.CreateEventSource(systemName, "Application");
            }

            // Entries written through this instance appear under the source name given by the
            // caller.
            return new System.Diagnostics.EventLog("Application") { Source = systemName };
        }
    }
}
