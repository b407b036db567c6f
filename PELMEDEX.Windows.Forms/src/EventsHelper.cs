/*
 * Invokes an event's handler delegate only when it has subscribers, for plain and generic event
 * arguments; the caller passes the event's current delegate as an argument.
 */
using System;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Raises events whose handler may be null.
    /// </summary>
    public static class EventsHelper
    {
        public static void Raise(EventHandler handler, object sender, EventArgs e)
        {
            // A null delegate means no subscribers, so nothing is called.
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void Raise<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
