namespace PELMEDEX.Measurement
{
   /// <summary>
   /// Members run from shortest to longest: a microparsec, about 30 857 000 000 meters, falls
   /// between LightMinute and LightHour.
   /// </summary>
   public enum AstronomicalLengthUnit
   {
      LightSecond, // ls, 299 792 458 meters
      AstronomicalUnit, // AU, Sun-Earth distance: 149 597 870 691 meters
      LightMinute, // lm, 17 987 547 480 meters
      Microparsec,
      LightHour, // lh, 1 079 252 848 800 meters
      LightDay, // ld, 25 902 068 371 200 meters
      Milliparsec,
      LightWeek, // lw, 181 314 478 598 400 meters
      LightMonth, // lM, approx 777 060 572 236 800 meters; exact letter used as symbol unknown
      LightYear, // ly, approx 9 460 528 405 000 000 meters
      Parsec,
   }
}
