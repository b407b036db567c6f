namespace PELMEDEX
{
    /// <summary>
    /// A unit of time.
    /// </summary>
    public enum DateTimeUnit
    {
        Unknown,
        Millisecond,
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
