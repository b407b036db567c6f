namespace PELMEDEX.Measurement
{
   /// <summary>
   /// Members run from shortest to longest, so the implicit values 0 to 6 follow that order.
   /// </summary>
   public enum ImperialLengthUnit
   {
      Thou, // 1/1000 in, thou seems to be the official unit, official term still unknown, mil used less frequently
      Inch, // in, 2.54 cm
      Foot, // ft, 12 in
      Yard, // yd, 3 ft,
      Furlong, // fur, fur = 660 ft = 220 yd = 7920 in = 10 chains
      Mile, // mi, mi = 5280 ft = 1760 yd
      League, // 15 840 ft = 3 mi, e. g. ~ 1975 Nautical League (Spain) - 5556 m, 1970 Nautical League (Portugal) - 5559 m
   }
}
