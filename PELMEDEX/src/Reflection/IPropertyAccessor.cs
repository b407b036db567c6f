namespace PELMEDEX.Reflection
{
    /// <summary>
    /// Retrieves and sets values of the underlying object for the property the accessor knows.
    /// </summary>
    public interface IPropertyAccessor
    {
        /// <summary>
        /// Gets the value of the underlying object property that the property accessor knows.
        /// </summary>
        /// <param name="target">The object whose property is to be retrieved.</param>
        /// <returns>An object containing the value of the property.</returns>
        object Get(object target);

        /// <summary>
        /// Sets the value of the underlying object property that the property accessor knows.
        /// </summary>
        /// <param name="target">The object whose property is to be set.</param>
        /// <param name="value">An object containing the value of the property.</param>
        void Set(object target, object value);
    }
}
