using PELMEDEX.Configuration.Provider;
using PELMEDEX.GIS.Configuration.Provider;

namespace PELMEDEX.GIS
{
   /// <summary>
   /// Gives the GIS provider that the "gisConfiguration" section of the program's configuration
   /// names as its default.
   /// </summary>
   public static class GISRepository
   {
      public const string SectionName = "gisConfiguration";

      private static ProviderRepository<GISProviderBase> m_ProviderRepository = new ProviderRepository<GISProviderBase>(SectionName);

      public static GISProviderBase Provider
      {
         get { return m_ProviderRepository.Provider; }
      }
   }
}
