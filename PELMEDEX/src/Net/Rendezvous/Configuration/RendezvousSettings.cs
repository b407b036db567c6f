/*
 * Configuration section that holds the named rendezvous service definitions. It is read from an
 * Enterprise Library configuration source under rendezvousConfiguration unless another section
 * name is given, and Services resolves names to ServiceData entries.
 */
using System.Configuration;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace PELMEDEX.Net.Rendezvous.Configuration
{
	public class RendezvousSettings : SerializableConfigurationSection
	{
		public const string SectionName = "rendezvousConfiguration";
		private const string servicesProperty = "services";

		[ConfigurationProperty(servicesProperty)]
		public NamedElementCollection<ServiceData> Services
		{
			get { return (this[servicesProperty] as NamedElementCollection<ServiceData>); }
			set { this[servicesProperty] = value; }
		}

		public static RendezvousSettings GetSettings(IConfigurationSource configurationSource)
		{
			return GetSettings(configurationSource, SectionName);
		}

		public static RendezvousSettings GetSettings(IConfigurationSource configurationSource, string sectionName)
		{
			// A direct cast, so a section of any other type makes this throw instead of returning
			// null.
			return (RendezvousSettings) configurationSource.GetSection(sectionName);
		}
	}
}
