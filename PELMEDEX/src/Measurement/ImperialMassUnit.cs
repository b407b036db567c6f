namespace PELMEDEX.Measurement
{
   public enum ImperialMassUnit
   {
      Grain, // gr, official Imperial system unit
      Drachm, // dr, 1/8 oz, not to be confused with fluid drachm
      Ounce, // oz, 1/16 Lb
      Pound, // lb, 16 oz
      Stone, // st, 14 lb
      Quarter, // qr, 2 st
      /// <summary>
      /// By these ratios, 8 qr at 28 lb each gives 112 lb.
      /// </summary>
      Hundredweight, // cwt, 8 qr
      Ton, // T, 2000 lb (short ton, US ton); 2240 lb (long ton, UK ton)
   }
}
