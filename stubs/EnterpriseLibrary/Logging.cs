// Stand-in for the Enterprise Library logging block (outside code that can't be had here):
// Logger.Write hands each log entry to the trace listeners that the "loggingConfiguration"
// section of the program's .config names, e.g.
//   <section name="loggingConfiguration" type="Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.LoggingSettings, Stubs" />
//   <loggingConfiguration>
//     <listeners>
//       <add name="File" type="System.Diagnostics.TextWriterTraceListener, System" initializeData="trace.log" />
//     </listeners>
//   </loggingConfiguration>
// Every listener receives every entry. Without the section nothing is written.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One message to log, with its categories and severity.
    /// </summary>
    public class LogEntry
    {
        private string m_Message;
        private ICollection<string> m_Categories;
        private int m_Priority;
        private int m_EventId;
        private TraceEventType m_Severity;
        private string m_Title;
        private DateTime m_TimeStamp = DateTime.Now;

        public LogEntry(string message, string category, int priority, int eventId,
            TraceEventType severity, string title, IDictionary<string, object> properties)
            : this(message, new string[] { category }, priority, eventId, severity, title, properties)
        {
        }

        public LogEntry(string message, ICollection<string> categories, int priority, int eventId,
            TraceEventType severity, string title, IDictionary<string, object> properties)
        {
            m_Message = message;
            m_Categories = categories;
            m_Priority = priority;
            m_EventId = eventId;
            m_Severity = severity;
            m_Title = title;
        }

        public string Message
        {
            get { return m_Message; }
        }

        public ICollection<string> Categories
        {
            get { return m_Categories; }
        }

        public TraceEventType Severity
        {
            get { return m_Severity; }
        }

        internal int EventId
        {
            get { return m_EventId; }
        }

        /// <summary>
        /// The text a plain trace listener writes: time, severity, categories, title and message.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}{4}",
                m_TimeStamp, m_Severity, string.Join(", ", m_Categories),
                string.IsNullOrEmpty(m_Title) ? string.Empty : m_Title + ": ", m_Message);
        }
    }

    /// <summary>
    /// Writes log entries to the configured trace listeners.
    /// </summary>
    public static class Logger
    {
        private static readonly object s_Lock = new object();
        private static List<TraceListener> s_Listeners;

        public static void Write(LogEntry log)
        {
            lock (s_Lock)
            {
                if (s_Listeners == null)
                {
                    s_Listeners = CreateListeners();
                }
                foreach (TraceListener listener in s_Listeners)
                {
                    listener.TraceData(new TraceEventCache(), string.Empty, log.Severity, log.EventId, log);
                    listener.Flush();
                }
            }
        }

        /// <summary>
        /// Creates each listener of the section, with "initializeData" as its constructor argument
        /// when given, and its other attributes in <see cref="TraceListener.Attributes"/>.
        /// </summary>
        private static List<TraceListener> CreateListeners()
        {
            List<TraceListener> listeners = new List<TraceListener>();
            LoggingSettings settings = (LoggingSettings) ConfigurationSourceFactory.Create().GetSection(LoggingSettings.SectionName);
            if (settings == null)
            {
                return listeners;
            }
            foreach (CustomTraceListenerData data in settings.TraceListeners)
            {
                Type type = Type.GetType(data.Type, true);
                TraceListener listener = (TraceListener) (string.IsNullOrEmpty(data.InitializeData)
                    ? Activator.CreateInstance(type)
                    : Activator.CreateInstance(type, data.InitializeData));
                listener.Name = data.Name;
                foreach (string key in data.Attributes)
                {
                    listener.Attributes[key] = data.Attributes[key];
                }
                listeners.Add(listener);
            }
            return listeners;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    /// Base of trace listeners written for the logging block; they receive each
    /// <see cref="LogEntry"/> through TraceData and their configured attributes in Attributes.
    /// </summary>
    public abstract class CustomTraceListener : TraceListener
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// The "loggingConfiguration" section: the trace listeners under "listeners".
    /// </summary>
    public class LoggingSettings : SerializableConfigurationSection
    {
        public const string SectionName = "loggingConfiguration";
        private const string listenersProperty = "listeners";

        [ConfigurationProperty(listenersProperty)]
        public NamedElementCollection<CustomTraceListenerData> TraceListeners
        {
            get { return (NamedElementCollection<CustomTraceListenerData>) this[listenersProperty]; }
        }
    }

    /// <summary>
    /// One trace listener: its name, type, optional "initializeData", and any other attributes.
    /// </summary>
    public class CustomTraceListenerData : NamedConfigurationElement
    {
        private const string typeProperty = "type";
        private const string initializeDataProperty = "initializeData";
        private NameValueCollection m_Attributes = new NameValueCollection();

        [ConfigurationProperty(typeProperty, IsRequired = true)]
        public string Type
        {
            get { return (string) this[typeProperty]; }
            set { this[typeProperty] = value; }
        }

        [ConfigurationProperty(initializeDataProperty)]
        public string InitializeData
        {
            get { return (string) this[initializeDataProperty]; }
            set { this[initializeDataProperty] = value; }
        }

        public NameValueCollection Attributes
        {
            get { return m_Attributes; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            m_Attributes[name] = value;
            return true;
        }
    }
}
