/*
 * Contract for any object carrying a settable Coordinates value.
 */
namespace PELMEDEX.GIS
{
   public interface ICoordinatesContainer
   {
      Coordinates Coordinates { get; set; }
   }
}
