/*
 * Metric length units whose values are the base-ten exponent relative to meters, e.g. Kilometers =
 * 3 means 10^3 m and Millimeters = -3 means 10^-3 m.
 */
namespace PELMEDEX.Measurement
{
   public enum MetricLengthUnit
   {
      Yoctometers = -24,
      Zeptometers = -21,
      Attometers = -18,
      Femtometers = -15,
      Picometers = -12,
      Nanometers = -9,
      Micrometers = -6,
      Millimeters = -3,
      Centimeters = -2,
      Decimeters = -1,
      Meters = 0,
      Decameters = 1,
      Hectometers = 2,
      Kilometers = 3,
      Megameters = 6,
      Gigameters = 9,
      Terameters = 12,
      Petameters = 15,
      Exameters = 18,
      Zettameters = 21,
      Yottameters = 24,
   }
}
