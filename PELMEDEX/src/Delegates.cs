namespace PELMEDEX
{
   /// <summary>
   /// A generic delegate that represents an event with no arguments expected.
   /// </summary>
   public delegate void VoidEventHandler();
}
