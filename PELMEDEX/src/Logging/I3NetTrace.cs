using System;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using PELMEDEX.Properties;

namespace PELMEDEX.Logging {
  public class I3NetTrace {

    #region ENUMERATIONS

    public enum eTraceMsgType_t {
      eMSG_START_TRACING = 0,
      eMSG_STOP_TRACING,
      eMSG_ADD_TOPIC_ID,
      eMSG_ADD_CONTEXT_ID,
      eMSG_ENTER_SCOPE,
      eMSG_EXIT_SCOPE,
      eMSG_NOTE,
      eMSG_WARNING,
      eMSG_ERROR,
      eMSG_BLOB,
      eMSG_THREAD_STATS,
      eMSG_CORRUPT_MSG,
      eMSG_ADD_THREAD_NAME,
      eMSG_OBJ_CREATE,
      eMSG_OBJ_DESTROY,
      eMSG_ADD_STRING_CONTEXT_ID,
      /// <summary>
      /// Values jump to 20 here; the numbering must match the native library, so existing values
      /// must not be reordered or renumbered.
      /// </summary>
      eMSG_USER1 = 20,
      eMSG_USER2,
      eMSG_USER3,
      eMSG_USER4,
      eMSG_USER5,
      eMSG_USER6,
      eMSG_USER7,
      eMSG_USER8,
      eMSG_USER9,
      eMSG_LAST_TYPE
    };

    /// <summary>
    /// Marked Flags, yet the values run 0 to 3, so PathCreated | KeyCreated equals
    /// PathAndKeyCreated and PathAndKeyAlreadyExist is zero.
    /// </summary>
    [Flags]
    public enum SetupLogPathResult {
      PathAndKeyAlreadyExist,
      PathCreated,
      KeyCreated,
      PathAndKeyCreated
    }

    // Trace Levels in descending order (most detailed output)
    public enum eTraceLevels_t {
      /// <summary>
      /// Lower numbers mean higher priority; a message is traced when its level is within the
      /// topic's set level.
      /// </summary>
      eMIN_LEVEL = 0,	// do not trace, highest priority
      eCRIT_ERROR = 1,	// Errors that crash the program or are indications of impending severe trouble
      eERROR = 11,		// Errors associated with unexpected behavior or response to a request, but program can continue
      eWARNING = 21,	// Unexpected situations, but may not be an error
      eSTATUS = 41,		// Informational, not the result of an unexpected situation
      eNOTE = 61,		// Informational, provides progress indication or indications of flow of control within a method
      eVERBOSE_NOTE = 81,	// Highly detailed informational messages
      eALL = 100		// all traced information, lowest priority
    };
   
    public enum eVwrLogFlags_t {
      /// <summary>
      /// Passed as logFlags to BindApplicationTraceSinks2.
      /// </summary>
      eAddProcessID = 0x02,  // include the current process ID in the name of the trace file
    };

    #endregion

    #region *** References to the unsafe DLL Functions ***

    /// <summary>
    /// All entry points use ANSI marshalling, so strings are converted to the system code page
    /// before reaching the native library.
    /// </summary>
    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern int SetSubsystemName( string subsystem );

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void BindApplicationTraceSinks();

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void BindApplicationTraceSinks2(int logFlags, int instanceID);

    /////////////////////////////////////////////////////////////////////////////
    // Topics

    // Allocate a new trace topic identifier
    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern int InitializeTopic(string name);

    /////////////////////////////////////////////////////////////////////////////
    // Tracing functions 

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace(
      int topicID,
      int level,
      eTraceMsgType_t messageType,
      string message);

    /////////////////////////////////////////////////////////////////////////////
    // Quick tracing functions

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Always(int topicID, string message);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Error(int topicID, string message);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Warning(int topicID, string message);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Note(int topicID, string message);

    // Quick trace functions that include message SrcInfo
    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_SrcInfo(
      int topicID,
      int level,
      eTraceMsgType_t messageType,
      string message,
      string file,
      int lineNumber);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Always_SrcInfo(int topicID, string message, string file, int lineNumber);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Error_SrcInfo(int topicID, string message, string file, int lineNumber);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Warning_SrcInfo(int topicID, string message, string file, int lineNumber);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void Trace_Note_SrcInfo(int topicID, string message, string file, int lineNumber);

    /////////////////////////////////////////////////////////////////////////////
    // Control trace level for topics

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    static extern public bool ShouldTrace(int topicID, int level);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern void SetTraceLevel(int topicID, int level);

    [DllImport("I3TraceLib_CAPIA.dll", CharSet = CharSet.Ansi)]
    public static extern int GetTraceLevel(int topicID);
    #endregion

    public I3NetTrace() { }

    /// <summary>
    /// Uses the default registry key and log folder held in the static fields.
    /// </summary>
    public static SetupLogPathResult SetupLogPath() {
      return SetupLogPath(m_LogKey, m_LogPath);
    }

    public static SetupLogPathResult SetupLogPath(string logPath) {
      return SetupLogPath(m_LogKey, logPath);
    } 

    /// <summary>
    /// Sets the key in the registry for the trace log files as well as
    /// the location of the log files.
    /// </summary>
    public static SetupLogPathResult SetupLogPath(string logKey, string logPath) {
      SetupLogPathResult result = SetupLogPathResult.PathAndKeyAlreadyExist;

      // Null or empty arguments fall back to the defaults rather than failing.
      if (string.IsNullOrEmpty(logPath)){
        logPath = m_LogPath;
      }
      if (string.IsNullOrEmpty(logKey)) {
        logKey = m_LogKey;
      }

      // attempt to set registry key for logs if it doesn't exist
      RegistryKey subKey = Registry.LocalMachine.OpenSubKey(logKey);
      // check to make sure the directory is there and create it if it's not
      if (!Directory.Exists(logPath)) {
        // Needs write access to the target folder; failures propagate as IO or access exceptions.
        Directory.CreateDirectory(logPath);
        result = SetupLogPathResult.PathCreated;
      }
      // set the registry key
      if (subKey == null) {
        // Needs write access to HKEY_LOCAL_MACHINE; an existing key is left as is, even if its
        // Path value differs from logPath.
        subKey = Registry.LocalMachine.CreateSubKey(logKey);
        subKey.SetValue(m_LogKeyValue, logPath);
        if (result == SetupLogPathResult.PathCreated) {
          result = SetupLogPathResult.PathAndKeyCreated;
        }
        else {
          result = SetupLogPathResult.KeyCreated;
        }
      }
      // Closing the key saves it, so the native library reads it when its sinks are bound.
      subKey.Close();

      return result;
    }

    #region ScopeTrace

    /// <summary>
    /// Writes an enter-scope trace on construction and a matching exit-scope trace on dispose;
    /// intended for a using block.
    /// </summary>
    public sealed class ScopeTrace : IDisposable {

      #region PRIVATE MEMBER VARIABLES

      private bool m_DoTrace;

      private int m_TopicHdl;

      private string m_Message;

      private int m_TraceLevel;

      #endregion

      #region CONSTRUCTORS

      public ScopeTrace(int TopicHdl, string strMsg)
        : this(TopicHdl, strMsg, (int) eTraceLevels_t.eVERBOSE_NOTE) {
      }

      public ScopeTrace(int TopicHdl, string strMsg, int TraceLevel) {
        m_TopicHdl = TopicHdl;
        m_Message = strMsg;
        m_TraceLevel = TraceLevel;

        // Decided once at construction so the exit trace is written only when the enter trace was,
        // keeping the two paired.
        m_DoTrace = ShouldTrace(m_TopicHdl, m_TraceLevel);

        if (m_DoTrace) {
          Trace(m_TopicHdl, m_TraceLevel, eTraceMsgType_t.eMSG_ENTER_SCOPE, m_Message);
        }
      }

      /// <summary>
      /// A finalizer runs on the finalizer thread, so an undisposed scope writes its exit trace
      /// late and out of order.
      /// </summary>
      ~ScopeTrace() {
        Dispose(false);
      }

      #endregion

      public void Dispose() {
        Dispose(true);
        // Prevents a second exit trace from the finalizer after Dispose has run.
        GC.SuppressFinalize(this);
      }

      private void Dispose(bool disposing) {
        if (m_DoTrace) {
          Trace(m_TopicHdl, m_TraceLevel, eTraceMsgType_t.eMSG_EXIT_SCOPE, m_Message);
        }
      }

    }

    #endregion

    private static string m_LogKey = @"SOFTWARE\Example Vendor\TraceLib\LogFiles";

    private static string m_LogKeyValue = @"Path";

    private static string m_LogPath = @"C:\Program Files\Example Vendor\Interaction Logs";

  }
}
