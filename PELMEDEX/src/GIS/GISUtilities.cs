using System;

namespace PELMEDEX.GIS
{
   /// <summary>
   /// Conversions between decimal degrees and degrees/minutes/seconds or hours/minutes/seconds
   /// (one hour is 15 degrees). The sign of a negative value goes on its first part that is not
   /// zero, so -0.5 degrees is 0 degrees -30 minutes 0 seconds.
   /// </summary>
   public static class GISUtilities
   {
      private const double DegreesPerHour = 15.0;

      /// <summary>
      /// Converts degrees, minutes and seconds to decimal degrees.
      /// </summary>
      public static double ConvertSexagecimalToDouble(int degrees, int minutes, int seconds)
      {
         double value = Math.Abs(degrees) + Math.Abs(minutes) / 60.0 + Math.Abs(seconds) / 3600.0;
         return (degrees < 0 || minutes < 0 || seconds < 0) ? -value : value;
      }

      /// <summary>
      /// Converts decimal degrees to whole degrees, minutes and seconds, rounded to the nearest
      /// second.
      /// </summary>
      public static void ConvertDoubleToSexagecimal(double value, out int degrees, out int minutes, out int seconds)
      {
         long totalSeconds = (long) Math.Round(Math.Abs(value) * 3600.0);
         degrees = (int) (totalSeconds / 3600);
         minutes = (int) (totalSeconds / 60 % 60);
         seconds = (int) (totalSeconds % 60);
         if (value < 0 && totalSeconds > 0)
         {
            if (degrees != 0)
               degrees = -degrees;
            else if (minutes != 0)
               minutes = -minutes;
            else
               seconds = -seconds;
         }
      }

      /// <summary>
      /// Converts hours, minutes and seconds (e.g. a right ascension) to decimal degrees.
      /// </summary>
      public static double ConvertHMSToDouble(int hours, int minutes, int seconds)
      {
         return ConvertSexagecimalToDouble(hours, minutes, seconds) * DegreesPerHour;
      }

      /// <summary>
      /// Converts decimal degrees to whole hours, minutes and seconds, rounded to the nearest
      /// second.
      /// </summary>
      public static void ConvertDoubleToHMS(double value, out int hours, out int minutes, out int seconds)
      {
         ConvertDoubleToSexagecimal(value / DegreesPerHour, out hours, out minutes, out seconds);
      }
   }
}
