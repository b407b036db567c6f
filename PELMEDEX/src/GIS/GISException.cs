using System;

namespace PELMEDEX.GIS
{
   /// <summary>
   /// A GIS provider or geocoder cannot do its work.
   /// </summary>
   [Serializable]
   public class GISException : Exception
   {
      public GISException(string message)
         : base(message)
      {
      }
   }
}
