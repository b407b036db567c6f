/*
 * Geocodes postal addresses by calling an HTTP geocode web service and reading its XML reply.
 * Every public entry point reduces its input to one address string and goes through
 * GetGeoCodeResponse. That method returns the raw reply, cached per address string for the life of
 * the instance, so repeated lookups of the same text make one request. ValidateAddress turns each
 * Result element into a formatted address, and GetCoordinates reads the first Latitude and
 * Longitude elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Globalization;
using PELMEDEX.Collections;

namespace PELMEDEX.GIS.YahooMaps {

  public class YahooMapsGeoCoder : IGeoCoder {

    /// <summary>
    /// Maps an address string to the raw reply text received for it; entries are never removed.
    /// </summary>
    private SerializableDictionary<string, string> m_GeoCodeResults = new SerializableDictionary<string, string>();

    private string m_ApplicationID = string.Empty;

    private string m_ServiceAddress = "http://local.yahooapis.com/MapsService/V1/geocode";


    #region *** IGeoCoder Interface Members ***

    public string ApplicationID {
      get {
        return m_ApplicationID;
      }
      set {
        m_ApplicationID = value;
      }
    }

    #endregion

    /// <summary>
    /// Gets or sets the address of the geocode web service that is asked.
    /// </summary>
    public string ServiceAddress {
      get {
        return m_ServiceAddress;
      }
      set {
        m_ServiceAddress = value;
      }
    }

    public YahooMapsGeoCoder() {
    }


    #region *** IGeoCoder Interface Methods ***

    public List<string> ValidateAddress(IAddress address) {
      // The address is reduced to its Address string form, which is also the text sent to the
      // service and the cache key.
      return ValidateAddress(Address.Create(address).ToString());
    }

    public List<string> ValidateAddress(string address) {
      List<string> addressResults = new List<string>();
      XmlDocument geoCodeResponse = GetGeoCodeResponse(address);

      XmlNodeList resultNodes = geoCodeResponse.GetElementsByTagName("Result");
      // Each Result element becomes one entry, so an ambiguous address yields several candidates
      // and an unmatched one yields an empty list.
      foreach (XmlNode resultNode in resultNodes) {
        Address newAddress = new Address();
        newAddress.StreetAddress = resultNode.SelectSingleNode("Address").InnerText;
        newAddress.City = resultNode.SelectSingleNode("City").InnerText;
        newAddress.State = resultNode.SelectSingleNode("State").InnerText;
        newAddress.Zip = resultNode.SelectSingleNode("Zip").InnerText;
        newAddress.Country = resultNode.SelectSingleNode("Country").InnerText;
        addressResults.Add(newAddress.ToString());
      }
      return addressResults;
    }

    /// <summary>
    /// Gets the coordinates.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <returns></returns>
    public Coordinates GetCoordinates(IAddress address) {
      return GetCoordinates(GetGeoCodeResponse(Address.Create(address).ToString()));
    }

    /// <summary>
    /// Gets the coordinates.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <returns></returns>
    public Coordinates GetCoordinates(string address) {
      return GetCoordinates(GetGeoCodeResponse(address));
    }

    protected virtual Coordinates GetCoordinates(XmlDocument geoCodeResponse) {
      if (geoCodeResponse != null) {
        // A fixed "." decimal separator makes parsing independent of the current culture, so
        // "37.4163" parses to 37.4163 even where the culture uses a comma.
        NumberFormatInfo numformat = new NumberFormatInfo();
        numformat.NumberDecimalSeparator = ".";
        XmlNodeList latitudeNodes = geoCodeResponse.GetElementsByTagName("Latitude");
        XmlNodeList longitudeNodes = geoCodeResponse.GetElementsByTagName("Longitude");
        // The first Latitude and Longitude pair is taken when several results are returned; with
        // no Longitude element the method falls through to null, as it does for a null response.
        if (longitudeNodes.Count > 0) {
          return new Coordinates(double.Parse(latitudeNodes[0].InnerText, numformat),
                                 double.Parse(longitudeNodes[0].InnerText, numformat));
        }
      }
      return null;
    }

    protected virtual XmlDocument GetGeoCodeResponse(string address) {
      if (!string.IsNullOrEmpty(address)) {
        string geocodeResultText;
        if (m_GeoCodeResults.ContainsKey(address)) {
          geocodeResultText = m_GeoCodeResults[address];
        }
        else {
          // Without an ApplicationID the query sends "test"; Uri.EscapeDataString percent-escapes
          // the address, so "1 Main St" becomes "1%20Main%20St".
          HttpWebRequest geocodeRequest = (HttpWebRequest) HttpWebRequest.Create(string.Format("{0}?appid={1}&location={2}", m_ServiceAddress, string.IsNullOrEmpty(m_ApplicationID) ? "test" : m_ApplicationID, Uri.EscapeDataString(address)));
          HttpWebResponse geocodeResponse = null;
          Stream geocodeResultStream = null;
          StreamReader reader = null;
          // The finally block closes the response, stream and reader even when GetResponse or
          // reading throws; a failed request propagates its exception and nothing is cached.
          try {
            geocodeResponse = (HttpWebResponse) geocodeRequest.GetResponse();
            geocodeResultStream = geocodeResponse.GetResponseStream();
            reader = new StreamReader(geocodeResultStream);
            geocodeResultText = reader.ReadToEnd();
          }
          finally {
            if (geocodeResponse != null)
              geocodeResponse.Close();
            if (geocodeResultStream != null)
              geocodeResultStream.Close();
            if (reader != null)
              reader.Close();
          }
          // Every reply that was read is cached, including an empty one.
          m_GeoCodeResults.Add(address, geocodeResultText);
        }
        XmlDocument geocodeResult = new XmlDocument();
        // An empty reply yields an empty XmlDocument rather than null, so callers simply find no
        // elements.
        if (!string.IsNullOrEmpty(geocodeResultText)) {
          try {
            geocodeResult.LoadXml(geocodeResultText);
          }
          catch (XmlException ex) {
            // The message embeds the full reply text, and the parse error is kept as the inner
            // exception.
            throw new XmlException(string.Format(Properties.Resources.CouldNotLoadTextAsXml, geocodeResultText), ex);
          }
        }
        return geocodeResult;
      }
      // A null or empty address returns null without contacting the service.
      return null;
    }

    #endregion
  }
}
