namespace PELMEDEX.GIS
{
   /// <summary>
   /// A postal address that can be geocoded.
   /// </summary>
   public interface IAddress
   {
      string StreetAddress { get; set; }
      string City { get; set; }
      string State { get; set; }
      string Zip { get; set; }
      string Country { get; set; }
   }
}
