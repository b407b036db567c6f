using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using NUnit.Framework;
using PELMEDEX.GIS.YahooMaps;
using Stubs.GeoCoding;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// YahooMapsGeoCoder against the geocoding stand-in, started on a free loopback port.
	/// </summary>
	[TestFixture()]
	public class GeoCoderTest
	{
		private GeoCodingServer m_Server;
		private YahooMapsGeoCoder m_GeoCoder;

		/// <summary>
		/// Starts the geocoding stand-in on a free loopback port and returns its service address.
		/// </summary>
		public static string StartServer(out GeoCodingServer server)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GeoCodingServer(port);
			return string.Format("http://127.0.0.1:{0}/MapsService/V1/geocode", port);
		}

		[SetUp()]
		public void SetUp()
		{
			m_GeoCoder = new YahooMapsGeoCoder();
			m_GeoCoder.ApplicationID = "unit-test";
			m_GeoCoder.ServiceAddress = StartServer(out m_Server);
		}

		[TearDown()]
		public void TearDown()
		{
			m_Server.Dispose();
		}

		/// <summary>
		/// Each Result of the response becomes one address line.
		/// </summary>
		[Test()]
		public void ValidateAddressListsResults()
		{
			Assert.AreEqual(new List<string> { ", Flagstaff, AZ 86001, US" }, m_GeoCoder.ValidateAddress("Flagstaff, AZ"));
			Assert.IsEmpty(m_GeoCoder.ValidateAddress("Atlantis, Ocean"));
		}

		/// <summary>
		/// A repeated address is answered from the cache once the service is gone; a new one is not.
		/// </summary>
		[Test()]
		public void RepeatedAddressIsAnsweredFromCache()
		{
			Assert.AreEqual(-33.8688, m_GeoCoder.GetCoordinates("Sydney, NSW").Latitude, 1e-9);
			m_Server.Dispose();

			Assert.AreEqual(-33.8688, m_GeoCoder.GetCoordinates("Sydney, NSW").Latitude, 1e-9);
			Assert.Throws<WebException>(delegate { m_GeoCoder.GetCoordinates("Paris, France"); });
		}
	}
}
