// Stand-in for the Yahoo Maps V1 geocode web service (a server that can't be had here): a small
// HTTP server on 127.0.0.1 that answers "?appid=..&location=.." by looking the location's city
// up in Gazetteer.txt beside it. Start it with the port as its argument.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs.GeoCoding
{
    /// <summary>
    /// Answers each geocode request with a ResultSet holding one Result (Latitude, Longitude,
    /// Address, City, State, Zip, Country) for every gazetteer place whose city is one of the
    /// comma separated parts of the location; an unknown place gets an empty ResultSet.
    /// </summary>
    public class GeoCodingServer : IDisposable
    {
        private readonly List<string[]> m_Places = new List<string[]>();
        private readonly HttpListener m_Listener = new HttpListener();

        /// <summary>
        /// Starts listening on http://127.0.0.1:port/ with the gazetteer beside this assembly.
        /// </summary>
        public GeoCodingServer(int port)
        {
            string gazetteer = Path.Combine(Path.GetDirectoryName(typeof(GeoCodingServer).Assembly.Location), "Gazetteer.txt");
            foreach (string line in File.ReadAllLines(gazetteer))
            {
                if (line.Length > 0 && !line.StartsWith("#"))
                    m_Places.Add(line.Split('|'));
            }
            m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            m_Listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: GeoCodingServer.exe PORT");
                return;
            }
            using (new GeoCodingServer(int.Parse(args[0])))
            {
                Console.WriteLine("Geocode service at http://127.0.0.1:{0}/MapsService/V1/geocode (Ctrl+C stops it)", args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;     // the listener was closed
                }
                byte[] body = Answer(context.Request.QueryString["location"] ?? string.Empty);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private byte[] Answer(string location)
        {
            List<string> parts = new List<string>();
            foreach (string part in location.Split(','))
                parts.Add(part.Trim().ToUpperInvariant());

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            MemoryStream text = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                writer.WriteStartElement("ResultSet");
                foreach (string[] place in m_Places)
                {
                    if (!parts.Contains(place[0].ToUpperInvariant()))
                        continue;
                    writer.WriteStartElement("Result");
                    writer.WriteAttributeString("precision", "city");
                    writer.WriteElementString("Latitude", place[4]);
                    writer.WriteElementString("Longitude", place[5]);
                    writer.WriteElementString("Address", string.Empty);
                    writer.WriteElementString("City", place[0]);
                    writer.WriteElementString("State", place[1]);
                    writer.WriteElementString("Zip", place[2]);
                    writer.WriteElementString("Country", place[3]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return text.ToArray();
        }
    }
}
