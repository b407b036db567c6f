using System;
using System.Globalization;
using System.Collections.Generic;

namespace PELMEDEX {

  /// <summary>
  /// Provides guard conditions for use in asserting test conditions on method
  /// inputs and expected outputs.
  /// </summary>
  public static class Guard {

    /// <summary>
    /// 
    /// </summary>
    /// <param name="value">The argument value to check.</param>
    /// <param name="valueName">Name of the value to be used when exceptions
    /// are thrown by this guard.</param>
    public static void ArgumentNotNull(object value, string valueName) {
      // Throws with the parameter name so the caller sees which argument was null.
      if (value == null) {
        throw new ArgumentNullException(valueName);
      }
    }

    public static void ArgumentNotNullOrEmptyString(string value, string valueName) {
      ArgumentNotNull(value, valueName);
      // Null is reported as ArgumentNullException first; only a non-null empty string reaches this
      // check.
      if (value.Length == 0) {
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.GuardArgumentNotNullOrEmptyString, valueName));
      }
    }

    /// <summary>
    /// Throws when the item is already in the list; a null list throws NullReferenceException
    /// instead.
    /// </summary>
    public static void CollectionDoesntContainArguement<T>(IList<T> list, T item, string listName, string itemName) {
      if (list.Contains(item)) {
        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.GuardCollectionDoesntContainArguement, listName, itemName));
      }
    }
  }
}
