/*
 * Supplies this GIS provider's geocoder, configured from the provider settings. The constructor
 * throws GISException when applicationID is missing, and a non-empty serviceAddress replaces the
 * default endpoint.
 */
using PELMEDEX.GIS.Configuration.Provider;

namespace PELMEDEX.GIS.YahooMaps {
  public class YahooMapsProvider : GISProviderBase {

    IGeoCoder m_GeoCoder = new YahooMapsGeoCoder();

    #region *** GISProvider Base Class Properties ***

    public override IGeoCoder GeoCoder {
      get {
        return m_GeoCoder;
      }
    }

    public YahooMapsProvider() {
      m_GeoCoder.ApplicationID = Configuration["applicationID"];
      if (string.IsNullOrEmpty(m_GeoCoder.ApplicationID))
        throw new GISException("An applicationID is required for Yahoo Maps. This must be added to the app.config");
      // An optional "serviceAddress" points the geocoder at another geocode service.
      if (!string.IsNullOrEmpty(Configuration["serviceAddress"]))
        ((YahooMapsGeoCoder) m_GeoCoder).ServiceAddress = Configuration["serviceAddress"];
    }

    #endregion
  }
}
