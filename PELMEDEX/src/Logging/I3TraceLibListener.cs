/*
 * Forwards Enterprise Library log entries to I3NetTrace, writing one trace line for each category
 * of each entry. The first write runs Initialize. Initialize reads the listener's configuration
 * attributes to set up the log path, the subsystem name and the process or session binding, then
 * sets a static flag so later writes and later instances skip setup. Each category name becomes a
 * topic id through a static, locked cache, so I3NetTrace.InitializeTopic runs once per distinct
 * name. Severity is mapped separately to a numeric trace level and to a message type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace PELMEDEX.Logging
{
    /// <summary>
    /// Lets Enterprise Library configuration build this as a custom trace listener; the extra
    /// attributes of its configuration element are read through Attributes.
    /// </summary>
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public class I3TraceLibListener : CustomTraceListener
    {
        public I3TraceLibListener()
        {

        }

        /// <summary>
        /// Maps a category name to a topic id. It is static, so all listener instances share it,
        /// and GetTopicID also locks on it.
        /// </summary>
        static Dictionary<string, int> m_Topics = new Dictionary<string, int>();

        /// <summary>
        /// Static, so setup happens once per process. The first instance that writes binds with its
        /// own attributes, and the attributes of later instances are never read.
        /// </summary>
        private static bool m_Initialized = false;

        /// <summary>
        /// A known name returns its cached id; a new name gets one from I3NetTrace.InitializeTopic,
        /// and the id is stored. The lock stops two threads from both adding the same new name,
        /// which Dictionary.Add would reject with an exception.
        /// </summary>
        public static int GetTopicID(string topic)
        {
            int topicId = 0;

            lock (m_Topics)
            {
                if (m_Topics.ContainsKey(topic))
                {
                    topicId = m_Topics[topic];
                }
                else
                {
                    topicId = I3NetTrace.InitializeTopic(topic);

                    m_Topics.Add(topic, topicId);
                }
            }

            return topicId;
        }
        
        public override void Write(string message)
        {
            // A plain string becomes an Information entry with an empty category, which
            // Write(LogEntry) maps to Trace.DefaultCategory. For example, WriteLine("x") traces
            // "x" under "General" at level 0 as a note, if the default has not been changed.
            this.Write(new LogEntry(message, "", 0, 0, TraceEventType.Information, "", null));
        }

        public void Write(LogEntry logEntry)
        {
            if (!m_Initialized)
            {
                this.Initialize();
            }

            // An entry with two categories makes two Trace calls with the same message, one per
            // topic; an entry with no categories traces nothing.
            foreach (string category in logEntry.Categories)
            {
                I3NetTrace.Trace(
                    String.IsNullOrEmpty(category) ? GetTopicID(Trace.DefaultCategory) : GetTopicID(category),
                    GetTraceLevel(logEntry.Severity),
                    GetTraceMsgType(logEntry.Severity),
                    logEntry.Message);
            }
        }

        public override void WriteLine(string message)
        {
            this.Write(message);
        }

        public override void TraceData(TraceEventCache eventCache, string source,
            TraceEventType eventType, int id, object data)
        {
            // A LogEntry keeps its own categories and severity. Any other data is turned into text
            // with ToString and traced as Information in the default category.
            if (data is LogEntry)
            {
                this.Write(data as LogEntry);
            }
            else
            {
                this.WriteLine(data.ToString());
            }
        }

        private void Initialize()
        {
            // Prevent from initializing more than once.
            if (!m_Initialized)
            {
                // Uses the logKey and logPath attributes, and runs before the subsystem name is
                // set and the sinks are bound.
                I3NetTrace.SetupLogPath(this.Attributes["logKey"],
                    this.Attributes["logPath"]);

                int logType = 0;

                int sessionId = 0;

                string uniqueLog = string.Empty;

                string subsystemName = string.Empty;

                if (this.Attributes.ContainsKey("subsystemName") &&
                    !string.IsNullOrEmpty(this.Attributes["subsystemName"]))
                {
                    subsystemName = this.Attributes["subsystemName"];
                }
                else
                {
                    try
                    {
                        Process thisProcess = Process.GetCurrentProcess();
                        // Falls back to the executable's name without its extension; for example,
                        // a main module "Host.exe" gives "Host". If reading the module throws, the
                        // name stays empty and SetSubsystemName is skipped below.
                        subsystemName = System.IO.Path.GetFileNameWithoutExtension(thisProcess.MainModule.ModuleName);
                    }
                    catch
                    {
                        subsystemName = string.Empty;
                    }
                }

                if (this.Attributes.ContainsKey("uniqueLog"))
                {
                    // Lower-cased so that "True" and "TRUE" also count. Only "true" or "1" select
                    // eAddProcessID, and the session id then stays 0.
                    uniqueLog = this.Attributes["uniqueLog"].ToLower();
                }

                if ((uniqueLog == "true") ||
                    (uniqueLog == "1"))
                {
                    logType = (int)I3NetTrace.eVwrLogFlags_t.eAddProcessID;
                }
                else
                {
                    int currentSessionId = WTSHelper.GetSessionID();

                    // Sessionless and Global results in zero.
                    if (currentSessionId > 0)
                    {
                        sessionId = currentSessionId;
                    }
                }
                
                if (!string.IsNullOrEmpty(subsystemName))
                {
                    I3NetTrace.SetSubsystemName(subsystemName);
                }

                // Binds with either eAddProcessID and session 0, or log type 0 and the current
                // session id when that id is positive.
                I3NetTrace.BindApplicationTraceSinks2(logType, sessionId);

                // Set last, so if any call above throws, the flag stays false and the next Write
                // tries setup again.
                m_Initialized = true;
            }
        }

        /// <summary>
        /// Critical gives 10, Error 30, Warning 40 and Information 0; Verbose and the activity
        /// types Start, Stop, Suspend, Resume and Transfer give 80. A value outside these cases
        /// also returns 0.
        /// </summary>
        private int GetTraceLevel(TraceEventType traceEventType)
        {
            int traceLevel = 0;
            
            switch (traceEventType)
            {
                case TraceEventType.Critical:
                    traceLevel = 10;
                    break;
                case TraceEventType.Error:
                    traceLevel = 30;
                    break;
                case TraceEventType.Information:
                    traceLevel = 0;
                    break;
                case TraceEventType.Resume:
                    traceLevel = 80;
                    break;
                case TraceEventType.Start:
                    traceLevel = 80;
                    break;
                case TraceEventType.Stop:
                    traceLevel = 80;
                    break;
                case TraceEventType.Suspend:
                    traceLevel = 80;
                    break;
                case TraceEventType.Transfer:
                    traceLevel = 80;
                    break;
                case TraceEventType.Verbose:
                    traceLevel = 80;
                    break;
                case TraceEventType.Warning:
                    traceLevel = 40;
                    break;
            }

            return traceLevel;
        }

        /// <summary>
        /// Critical and Error become errors, Start enters a scope, Stop exits it, and Warning
        /// becomes a warning. Every other value, including Information and Verbose, becomes a note.
        /// </summary>
        private I3NetTrace.eTraceMsgType_t GetTraceMsgType(TraceEventType traceEventType)
        {
            I3NetTrace.eTraceMsgType_t traceMsgType;

            switch (traceEventType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    traceMsgType = I3NetTrace.eTraceMsgType_t.eMSG_ERROR;
                    break;
                case TraceEventType.Start:
                    traceMsgType = I3NetTrace.eTraceMsgType_t.eMSG_ENTER_SCOPE;
                    break;
                case TraceEventType.Stop:
                    traceMsgType = I3NetTrace.eTraceMsgType_t.eMSG_EXIT_SCOPE;
                    break;
                case TraceEventType.Warning:
                    traceMsgType = I3NetTrace.eTraceMsgType_t.eMSG_WARNING;
                    break;
                default:
                    traceMsgType = I3NetTrace.eTraceMsgType_t.eMSG_NOTE;
                    break;
            }

            return traceMsgType;
        }
    }
}
