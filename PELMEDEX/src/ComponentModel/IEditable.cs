using System;

namespace PELMEDEX.ComponentModel
{
   /// <summary>
   /// Defines an editable object for cross-layer programming
   /// </summary>
   public interface IEditable
   {
      bool IsDirty { get; set; }
      bool IsDeleted { get; set; }

      /// <summary>
      /// Each event pairs with the flag of the same name.
      /// </summary>
      event System.EventHandler IsDirtyChanged;
      event System.EventHandler IsDeletedChanged;
   }
}
