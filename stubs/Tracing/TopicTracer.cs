// Stand-in for the I3 topic tracing library (outside code that can't be had here): each topic
// writes its messages at or above its level to System.Diagnostics.Trace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

/// <summary>
/// Registers trace topics and holds the trace levels. A lower level is more important; a topic
/// writes a message whose level is at or below the topic's own level.
/// </summary>
public static class I3Trace
{
    public const int TraceLevel_Always = 0;
    public const int TraceLevel_Critical = 1;
    public const int TraceLevel_Error = 11;
    public const int TraceLevel_Warning = 21;
    public const int TraceLevel_Status = 41;
    public const int TraceLevel_Note = 61;
    public const int TraceLevel_VerboseNote = 81;

    private static readonly List<string> s_Names = new List<string>();
    private static readonly List<int> s_Levels = new List<int>();

    /// <summary>
    /// Registers a topic, or finds it again, and returns its handle. New topics trace at
    /// TraceLevel_Status.
    /// </summary>
    public static int initialize_topic(string name)
    {
        lock (s_Names)
        {
            int handle = s_Names.IndexOf(name);
            if (handle < 0)
            {
                s_Names.Add(name);
                s_Levels.Add(TraceLevel_Status);
                handle = s_Names.Count - 1;
            }
            return handle;
        }
    }

    /// <summary>
    /// The messages go to the listeners of System.Diagnostics.Trace, which the program's
    /// configuration sets up; there is nothing more to bind.
    /// </summary>
    public static void initialize_default_sinks()
    {
        Trace.AutoFlush = true;
    }

    internal static string topic_name(int handle)
    {
        lock (s_Names) { return s_Names[handle]; }
    }

    internal static int get_trace_level(int handle)
    {
        lock (s_Names) { return s_Levels[handle]; }
    }

    /// <summary>
    /// Joins the items of a collection with ", ".
    /// </summary>
    public static string format_collection(IEnumerable items)
    {
        StringBuilder text = new StringBuilder();
        foreach (object item in items)
        {
            if (text.Length > 0)
            {
                text.Append(", ");
            }
            text.Append(item);
        }
        return text.ToString();
    }

    /// <summary>
    /// Puts the arguments in place of the "{}" markers, in order.
    /// </summary>
    internal static string format(string format, object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return format;
        }
        StringBuilder text = new StringBuilder();
        int next = 0, start = 0, marker;
        while ((marker = format.IndexOf("{}", start, StringComparison.Ordinal)) >= 0)
        {
            text.Append(format, start, marker - start);
            text.Append(next < args.Length ? Convert.ToString(args[next++]) : "{}");
            start = marker + 2;
        }
        text.Append(format, start, format.Length - start);
        return text.ToString();
    }
}

/// <summary>
/// A trace topic. Subclasses give the handle from <see cref="I3Trace.initialize_topic"/>.
/// </summary>
public abstract class TopicTracer
{
    public abstract int get_handle();

    public bool should_trace(int level)
    {
        return level <= I3Trace.get_trace_level(get_handle());
    }

    public void always(string format, params object[] args) { write(I3Trace.TraceLevel_Always, "Always", format, args); }
    public void error(string format, params object[] args) { write(I3Trace.TraceLevel_Error, "Error", format, args); }
    public void warning(string format, params object[] args) { write(I3Trace.TraceLevel_Warning, "Warning", format, args); }
    public void status(string format, params object[] args) { write(I3Trace.TraceLevel_Status, "Status", format, args); }
    public void note(string format, params object[] args) { write(I3Trace.TraceLevel_Note, "Note", format, args); }
    public void verbose(string format, params object[] args) { write(I3Trace.TraceLevel_VerboseNote, "Verbose", format, args); }

    public void exception(Exception ex)
    {
        write(I3Trace.TraceLevel_Error, "Exception", "{}", new object[] { ex });
    }

    public void exception(Exception ex, string format, params object[] args)
    {
        write(I3Trace.TraceLevel_Error, "Exception", "{}: {}", new object[] { I3Trace.format(format, args), ex });
    }

    /// <summary>
    /// Traces the calling method's entry now and its exit when the result is disposed.
    /// </summary>
    public ScopeTrace scope()
    {
        MethodBase method = new StackFrame(1).GetMethod();
        return new ScopeTrace(this, method == null ? "scope" : method.DeclaringType.Name + "." + method.Name);
    }

    public ScopeTrace scope(string format, params object[] args)
    {
        return new ScopeTrace(this, I3Trace.format(format, args));
    }

    internal void write(int level, string kind, string format, object[] args)
    {
        if (should_trace(level))
        {
            Trace.WriteLine(I3Trace.format(format, args), I3Trace.topic_name(get_handle()) + " " + kind);
        }
    }
}

/// <summary>
/// Writes an enter line when made and an exit line when disposed, at the verbose level.
/// </summary>
public sealed class ScopeTrace : IDisposable
{
    private readonly TopicTracer m_Topic;
    private readonly string m_Name;

    internal ScopeTrace(TopicTracer topic, string name)
    {
        m_Topic = topic;
        m_Name = name;
        m_Topic.write(I3Trace.TraceLevel_VerboseNote, "Enter", "{}", new object[] { m_Name });
    }

    public void Dispose()
    {
        m_Topic.write(I3Trace.TraceLevel_VerboseNote, "Exit", "{}", new object[] { m_Name });
    }
}

namespace TracerHelper
{
    /// <summary>
    /// Holds the namespace that the control library's "using TracerHelper;" names; nothing in it is used.
    /// </summary>
    public static class TopicLevels
    {
    }
}
