/*
 * Drives the geocoder form against a local geocoding server. The shared provider's geocoder is
 * pointed at that server for the test and restored afterwards. A known city fills the latitude and
 * longitude boxes, and the copy link puts both on the clipboard. An unknown city brings up a
 * message box and leaves the boxes and the clipboard empty.
 */
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.GIS;
using PELMEDEX.GIS.YahooMaps;
using SELDALIA.StellarResults.Client;
using Stubs.GeoCoding;
using Texts = SELDALIA.StellarResults.Client.Properties.Resources;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// Tools > GeoCoder through the configured provider, pointed at the geocoding stand-in.
	/// </summary>
	[TestFixture()]
	public class GeoCoderFormTest
	{
		[Test()]
		public void GeoCodesKnownAndUnknownAddress()
		{
			YahooMapsGeoCoder geoCoder = (YahooMapsGeoCoder) GISRepository.Provider.GeoCoder;
			string configured = geoCoder.ServiceAddress;
			GeoCodingServer server;
			// StartServer picks a free loopback port, so the address differs on every run; the
			// configured address saved above is put back in finally even when an assertion fails.
			geoCoder.ServiceAddress = GeoCoderTest.StartServer(out server);
			try
			{
				using (GeoCoderForm form = new GeoCoderForm())
				{
					// PerformClick raises Click only for a button that can be selected, so the
					// form has to be shown first.
					form.Show();
					IAddress address = ClientDriver.Get<IAddress>(form, "m_Address");
					address.City = "Tucson";
					address.State = "AZ";
					ClientDriver.Get<Button>(form, "m_GeoCodeButton").PerformClick();
					// The expected values go through double.ToString so they match the form's
					// output in the current culture.
					Assert.AreEqual((32.2226).ToString(), ClientDriver.Get<TextBox>(form, "m_LatitudeTextBox").Text);
					Assert.AreEqual((-110.9747).ToString(), ClientDriver.Get<TextBox>(form, "m_LongitudeTextBox").Text);
					CopyToClipboard(form);
					Assert.AreEqual("32.2226, -110.9747", Clipboard.GetText());

					address.City = "Atlantis";
					string text = null;
					using (ClientDriver.WhenMessageBox(t => text = t))
					{
						ClientDriver.Get<Button>(form, "m_GeoCodeButton").PerformClick();
					}
					Assert.AreEqual(Texts.FailedToGeoCode, text);
					Assert.AreEqual("", ClientDriver.Get<TextBox>(form, "m_LatitudeTextBox").Text);
					Assert.AreEqual("", ClientDriver.Get<TextBox>(form, "m_LongitudeTextBox").Text);
					CopyToClipboard(form);
					Assert.AreEqual("", Clipboard.GetText());
				}
			}
			finally
			{
				geoCoder.ServiceAddress = configured;
				server.Dispose();
			}
		}

		private static void CopyToClipboard(GeoCoderForm form)
		{
			LinkLabel link = ClientDriver.Get<LinkLabel>(form, "m_CopyToClipboardLinkLabel");
			// LinkLabel has no PerformClick, so the click handler is invoked directly with the
			// label's first link.
			ClientDriver.Call(form, "m_CopyToClipboardLinkLabel_LinkClicked", link, new LinkLabelLinkClickedEventArgs(link.Links[0]));
		}
	}
}
