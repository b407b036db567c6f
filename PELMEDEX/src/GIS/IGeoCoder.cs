/*
 * Geocoder contract with a settable ApplicationID, address validation returning string lists, and
 * coordinate lookup, each taking an IAddress or a string.
 */
using System.Collections.Generic;

namespace PELMEDEX.GIS
{
   public interface IGeoCoder
   {
      string ApplicationID { get; set; }

      List<string> ValidateAddress(IAddress address);
      List<string> ValidateAddress(string address);

      Coordinates GetCoordinates(IAddress address);
      Coordinates GetCoordinates(string address);
   }
}
