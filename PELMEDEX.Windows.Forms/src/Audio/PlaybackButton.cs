using System;

namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// The buttons and controls of a PlayControl; combine values to address several at once.
    /// </summary>
    [Flags]
    public enum PlaybackButton
    {
        Play = 1,
        Pause = 2,
        Stop = 4,
        Rewind = 8,
        FastForward = 16,
        Mute = 32,
        Volume = 64,
        Speed = 128
    }
}
