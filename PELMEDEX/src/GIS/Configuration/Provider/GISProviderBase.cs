using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;

using PELMEDEX.Configuration.Provider;

namespace PELMEDEX.GIS.Configuration.Provider
{
   /// <summary>
   /// Base of the GIS providers that <see cref="GISRepository"/> creates from the configuration.
   /// </summary>
   public abstract class GISProviderBase : ProviderBase
   {
      private NameValueCollection m_Configuration = new NameValueCollection();

      /// <summary>
      /// Reads the attributes of this provider's entry in the GIS section, so that a derived
      /// constructor can use <see cref="Configuration"/>.
      /// </summary>
      protected GISProviderBase()
      {
         ProviderConfigurationSection section = ConfigurationManager.GetSection(GISRepository.SectionName) as ProviderConfigurationSection;
         if (section != null)
         {
            foreach (ProviderSettings settings in section.Providers)
            {
               if (Type.GetType(settings.Type) == GetType())
               {
                  m_Configuration = settings.Parameters;
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Gets the geocoder of this provider.
      /// </summary>
      public abstract IGeoCoder GeoCoder { get; }

      /// <summary>
      /// Gets the attributes this provider is configured with.
      /// </summary>
      protected NameValueCollection Configuration
      {
         get { return m_Configuration; }
      }
   }
}
