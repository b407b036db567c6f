/*
 * Checks the sexagesimal conversions in both directions and the repository that builds GIS
 * providers from the configuration file. It also checks the errors the repository raises for a
 * missing section, for an incomplete one and for one with a mistyped provider.
 */
using System.Configuration;
using System.Configuration.Provider;
using NUnit.Framework;
using PELMEDEX.Configuration.Provider;
using PELMEDEX.GIS;
using PELMEDEX.GIS.Configuration.Provider;
using PELMEDEX.GIS.YahooMaps;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class GISTest
	{
		/// <summary>
		/// Seconds round with a carry, and a sign below one degree stays on the minutes.
		/// </summary>
		[Test()]
		public void NegativeAndRoundedSexagecimal()
		{
			int degrees, minutes, seconds;
			// Trace: 0.5 × 60 = 30 minutes with nothing left for the seconds, giving 0, -30, 0,
			// which converts back to -0.5.
			GISUtilities.ConvertDoubleToSexagecimal(-0.5, out degrees, out minutes, out seconds);
			Assert.AreEqual(new int[] { 0, -30, 0 }, new int[] { degrees, minutes, seconds });
			Assert.AreEqual(-0.5, GISUtilities.ConvertSexagecimalToDouble(degrees, minutes, seconds), 1e-9);
			// 0.99999° is 59.9994', and 0.9994 × 60 = 59.964" rounds to 60, which carries into 60'
			// and then into the degree, giving -13, 0, 0.
			GISUtilities.ConvertDoubleToSexagecimal(-12.99999, out degrees, out minutes, out seconds);
			Assert.AreEqual(new int[] { -13, 0, 0 }, new int[] { degrees, minutes, seconds });
		}

		/// <summary>
		/// The geocoder form's provider comes from the gisConfiguration section with its
		/// application ID and service address.
		/// </summary>
		[Test()]
		public void RepositoryCreatesConfiguredProvider()
		{
			GISProviderBase provider = GISRepository.Provider;

			Assert.IsInstanceOf<YahooMapsProvider>(provider);
			Assert.AreEqual("YahooMaps", provider.Name);
			// The name, application ID and service address all come from the configuration file's
			// section, not from code.
			Assert.AreEqual("unit-test", provider.GeoCoder.ApplicationID);
			Assert.AreEqual("http://127.0.0.1:8421/MapsService/V1/geocode", ((YahooMapsGeoCoder) provider.GeoCoder).ServiceAddress);
		}

		[Test()]
		public void FaultyProviderSections()
		{
			// The Provider and Providers getters are read inside the delegates because reading
			// them loads the section and throws; assigning each read to a local makes it a
			// statement.
			Assert.Throws<ConfigurationErrorsException>(delegate { object p = new ProviderRepository<GISProviderBase>("noSuchConfiguration").Provider; });
			ConfigurationErrorsException ex = Assert.Throws<ConfigurationErrorsException>(delegate { object p = new ProviderRepository<GISProviderBase>("missingDefaultConfiguration").Provider; });
			StringAssert.Contains("'Other'", ex.Message);
			ex = Assert.Throws<ConfigurationErrorsException>(delegate { object p = new ProviderRepository<ProviderBase>("wrongTypeConfiguration").Providers; });
			StringAssert.Contains("not derived from", ex.Message);
		}
	}
}
