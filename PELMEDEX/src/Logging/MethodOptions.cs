using System;

namespace PELMEDEX.Logging
{
   // Whether to enable logging scope for the current method
   [Flags]
   public enum MethodOptions
   {
      None = 0,
      /// <summary>
      /// A new option needs the next free bit, 0x2, so that combinations stay distinct.
      /// </summary>
      NoScope = 0x1,
   }
}
