namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// Which controls a PlayControl shows: all of them, or only play and stop.
    /// </summary>
    public enum PlayControlMode
    {
        Full,
        PlayStop
    }
}
