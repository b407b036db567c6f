namespace PELMEDEX.Reflection
{
    /// <summary>
    /// Indicates the type of Member being accessed.
    /// </summary>
    public enum CallType
    {
        /// <summary>
        /// Indicates the kind of member access a call performs.
        /// </summary>
        Get,
        Let,
        Method,
        Set
    }
}
