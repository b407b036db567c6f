using System;
using System.Collections.Generic;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Carries the result of a completion lookup together with the search text that produced it, so
    /// handlers can tell whether the result is stale.
    /// </summary>
    public class CompletedListEventArgs : EventArgs
    {
        private readonly IList<ReturnedValue> _completedList;
        private readonly string _originalSearchString;

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="listValues"></param>
        ///<param name="originalSearchString"></param>
        public CompletedListEventArgs(IList<ReturnedValue> listValues, string originalSearchString)
        {
            // The list is stored by reference and not copied, so later changes made by the caller
            // are visible through CompletedList.
            _completedList = listValues;
            _originalSearchString = originalSearchString;
        }

        ///<summary>
        ///Gets a list of returned values.
        ///</summary>
        public IList<ReturnedValue> CompletedList
        {
            get { return _completedList; }
        }

        ///<summary>
        /// Gets the original search string accessor.
        ///</summary>
        public string OriginalSearchString
        {
            get { return _originalSearchString; }
        }
    }
}
