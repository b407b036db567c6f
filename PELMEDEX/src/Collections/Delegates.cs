namespace PELMEDEX.Collections
{
   /// <summary>
   /// The event handler for a list changing
   /// </summary>
   public delegate void ListChangeHandler<T>(T[] o);
   /// <summary>
   /// Receives the replaced item first and its replacement second.
   /// </summary>
   public delegate void ListUpdateHandler<T>(T oldItem, T newItem);
}
