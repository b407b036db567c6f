using System;

namespace PELMEDEX.ComponentModel
{
   /// <summary>
   /// Defines an iterface for anything that can be edited
   /// </summary>
   public interface IReadOnly
   {
      /// <summary>
      /// Gets or sets the read only flag
      /// </summary>
      bool ReadOnly { get; set; }

      /// <summary>
      /// Handler for the read only value change
      /// </summary>
      event System.EventHandler ReadOnlyChanged;
   }
}
