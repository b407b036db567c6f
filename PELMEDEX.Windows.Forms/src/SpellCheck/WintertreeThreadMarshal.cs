using System;

namespace PELMEDEX.Windows.Forms.SpellCheck
{
    // Runs the action directly on the calling thread
    public class WintertreeThreadMarshal : IWintertreeThreadMarshal
    {
        public void MarshallAction(Action action)
        {
            action();
        }
    }
}
