namespace PELMEDEX.Windows.Forms.Audio
{
    /// <summary>
    /// Playback speeds, slowest first. The Advanced levels lie between Normal and Faster and,
    /// with ExFastest, are offered only when a SpeedSelector's AdvancedSpeedLevels is set.
    /// </summary>
    public enum SpeedLevel
    {
        Half,
        Normal,
        Advanced_1_1,
        Advanced_1_2,
        Advanced_1_3,
        Advanced_1_4,
        Faster,
        Fastest,
        ExFastest
    }
}
