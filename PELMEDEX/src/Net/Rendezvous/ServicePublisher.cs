/*
 * Answers rendezvous lookups for one service. The endpoint properties are serialized once behind
 * the service GUID, the socket joins the service's multicast group on its port, and a background
 * thread sends that buffer back to each datagram that begins with the matching GUID. Stop or
 * Dispose drops the group and closes the socket, which ends the thread through the exceptions it
 * swallows. Settings load and cache the same way as in the locator, and the static CurrentService
 * holds the service of the most recently constructed publisher.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using PELMEDEX.Net.Rendezvous.Configuration;

namespace PELMEDEX.Net.Rendezvous
{
	public class ServicePublisher : IDisposable
	{
		#region members

		private UdpClient listener;
		private byte[] response;
		private static RendezvousSettings m_RendezvousSettings;
		private static ServiceData m_CurrentService;
		private ServiceData m_Service;

		public static RendezvousSettings RendezvousSettings
		{
			get
			{
				// if no cache, load configuration
				if (m_RendezvousSettings == null)
				{
					try
					{
						// try to load the configuration
						IConfigurationSource cfgSource = Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ConfigurationSourceFactory.Create();
						m_RendezvousSettings = RendezvousSettings.GetSettings(cfgSource);
					}
						// if there is no configuration, it takes this exception when GetSection returns null
					catch (NullReferenceException) { } // I hate doing this, but this is how it is.

					// if there is no configuration, create default.
					if (m_RendezvousSettings == null)
					{
						m_RendezvousSettings = new RendezvousSettings();
					}
				}

				return m_RendezvousSettings;
			}
		}

		public static ServiceData CurrentService
		{
			get { return m_CurrentService; }
		}

		#endregion

		#region contructors

		/// <summary>
		/// CurrentService is cleared first, so it stays null if the lookup by name throws.
		/// </summary>
		public ServicePublisher(string serviceName)
		{
			m_CurrentService = null;
			m_Service = RendezvousSettings.Services.Get(serviceName);
			m_CurrentService = m_Service;
		}

		public ServicePublisher(ServiceData serviceData)
		{
			m_Service = serviceData;
			m_CurrentService = serviceData;
		}

		#endregion

		#region methods

		public void PublishServiceEndpoint(IDictionary endpointProps)
		{
			BinaryFormatter binFormatter = new BinaryFormatter();
			MemoryStream memStream = new MemoryStream();

			// The reply is the 16 GUID bytes followed by the BinaryFormatter payload, which is the
			// layout the locator parses. The properties must be serializable or Serialize throws.
			memStream.Write(m_Service.ServiceGuid.ToByteArray(), 0, 16);
			binFormatter.Serialize(memStream, endpointProps);
			response = memStream.ToArray();

			// Binding to the service port lets queries sent to that port arrive. A second call
			// reuses the socket but starts another receive thread.
			if (listener == null) listener = new UdpClient(m_Service.Port);
			// The router hops become the multicast time-to-live for this membership.
			listener.JoinMulticastGroup(IPAddress.Parse(m_Service.Address), m_Service.RouterHops);
			Thread thread = new Thread(new ThreadStart(ThreadProc));
			thread.Start();
		}

		public void Stop()
		{
			if (listener != null)
			{
				// Closing the socket makes the thread's blocked Receive throw. Nulling the field
				// means a later publish creates a new socket.
				listener.DropMulticastGroup(IPAddress.Parse(m_Service.Address));
				listener.Close();
				listener = null;
			}
		}

		private void ThreadProc()
		{
			try
			{
				while (true)
				{
					try
					{
						IPEndPoint ep = null;
						// The field is read on every pass, so after Stop nulls it the next pass
						// throws NullReferenceException, which is caught outside the loop.
						byte[] receivedData = listener.Receive(ref ep);

						if (receivedData.Length >= 16)
						{
							byte[] guidBytes = new byte[16];
							receivedData.CopyTo(guidBytes, 0);
							Guid receivedGuid = new Guid(guidBytes);

							if (receivedGuid == m_Service.ServiceGuid)
							{
								// Replies go straight to the sender's endpoint, which is the
								// locator's own port.
								listener.Send(response, response.Length, ep);
							}
						}
					}
						//this happens if the server Disposes while we're waiting for a multicast packet
						//we can disregard it.
					catch (SocketException)
					{
					}
				}
			}
			catch (ObjectDisposedException) { }
			catch (NullReferenceException) { }
		} //thread proc

		#endregion

		#region Event Handling
		/// <summary>
		/// Raised from Dispose(true) after the socket has been stopped.
		/// </summary>
		public event EventHandler Disposed;
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Stops answering before raising Disposed, so handlers see a publisher that has already
		/// closed its socket.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Stop();
				EventHandler disposedHandler = this.Disposed;
				if (disposedHandler != null) disposedHandler(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
