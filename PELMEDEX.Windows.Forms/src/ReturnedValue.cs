namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Used for adding custom data/displayvalue pairs to the textcontrol's completion list
    /// </summary>
    public class ReturnedValue
    {
        /// <summary>
        /// DisplayValue is what the user sees, while TagValue carries the caller's own data for the
        /// chosen entry.
        /// </summary>
        private readonly string _displayValue;

        private readonly object _tagValue;

        /// <summary>
        /// Constructor for a returned value.
        /// </summary>
        /// <param name="displayValue"></param>
        /// <param name="tagValue"></param>
        public ReturnedValue(string displayValue, object tagValue)
        {
            _displayValue = displayValue;
            _tagValue = tagValue;
        }

        /// <summary>
        /// Returns the value that will show up in the autocomplete drop-down.
        /// </summary>
        public string DisplayValue
        {
            get { return _displayValue; }
        }

        /// <summary>
        /// Returns the tagvalue from the ReturnedValue object.
        /// </summary>
        public object TagValue
        {
            get { return _tagValue; }
        }
    }
}
