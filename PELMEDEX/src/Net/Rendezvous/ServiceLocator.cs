/*
 * Finds hosts that publish a rendezvous service. It sends the service GUID as one UDP datagram to
 * the service's multicast address and port, then collects replies for a fixed wait. Every public
 * overload records the chosen ServiceData in the static m_CurrentService and ends in the private
 * timeout overload, which clamps the wait, sends the query and runs the receive loop
 * asynchronously until the socket is closed. A reply must begin with the same GUID, and the
 * remainder is deserialized through a binder that admits only core library types from the System
 * and collections namespaces.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using PELMEDEX.Net.Rendezvous.Configuration;

namespace PELMEDEX.Net.Rendezvous
{
	public static class ServiceLocator
	{
		#region members

		private static int m_DefaultTimeout = 30000; // default timeout in milliseconds
		private static RendezvousSettings m_RendezvousSettings;
		private static ServiceData m_CurrentService;

		/// <summary>
		/// Settings load once and are cached. If loading throws NullReferenceException or yields
		/// null, an empty default section is cached instead, so this getter never returns null.
		/// </summary>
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

		#region methods
		public static HostResponse[] LocateService(ServiceData serviceData)
		{
			return LocateService(serviceData, m_DefaultTimeout);
		}

		public static HostResponse[] LocateService(ServiceData serviceData, TimeSpan timeout)
		{
			// Waits longer than int.MaxValue milliseconds are capped before the cast, and the
			// private overload later clamps again to 100–7000 ms.
			return LocateService(serviceData, (int) Math.Min(timeout.TotalMilliseconds, int.MaxValue));
		}

		public static HostResponse[] LocateService(ServiceData serviceData, int millisecondTimeout)
		{
			// The private overload reads the service from this static field, which also backs
			// CurrentService after the call.
			m_CurrentService = serviceData;
			return LocateService(millisecondTimeout);
		}

		public static HostResponse[] LocateService(string serviceName)
		{
			return LocateService(serviceName, m_DefaultTimeout);
		}

		public static HostResponse[] LocateService(string serviceName, TimeSpan timeout)
		{
			return LocateService(serviceName, (int) Math.Min(timeout.TotalMilliseconds, int.MaxValue));
		}

		public static HostResponse[] LocateService(string serviceName, int millisecondTimeout)
		{
			m_CurrentService = null;
			// Resolves the name against the configured services, and the private overload then
			// uses whatever this lookup returns.
			m_CurrentService = RendezvousSettings.Services.Get(serviceName);
			return LocateService(millisecondTimeout);
		}

		private static HostResponse[] LocateService(int millisecondTimeout)
		{
			// Clamps the wait into 100–7000 ms. For example, the default 30000 becomes 7000 and 50
			// becomes 100.
			if (millisecondTimeout < 100)
			{
				millisecondTimeout = 100;
			}
			else if (millisecondTimeout > 7000)
			{
				millisecondTimeout = 7000;
			}

			// An unbound client: the first Send binds it to an ephemeral local port, and the
			// replies arrive on that port.
			UdpClient listener = new UdpClient();
			// The query payload is only the 16 bytes of the GUID, which publishers compare against
			// their own.
			byte[] message = m_CurrentService.ServiceGuid.ToByteArray();
			IPEndPoint ep = new IPEndPoint(IPAddress.Parse(m_CurrentService.Address), m_CurrentService.Port);
			listener.Send(message, message.Length, ep);

			ResponseAccumProc ar = new ResponseAccumProc(ResponseAccumProcImpl);
			// Runs the receive loop on a thread-pool thread. The caller sleeps for the whole
			// timeout, then closes the socket, which makes the blocked Receive throw and ends the
			// loop. Only after that does EndInvoke return the collected replies, so every lookup
			// takes the full clamped wait.
			IAsyncResult result = ar.BeginInvoke(listener, m_CurrentService.ServiceGuid, null, null);
			Thread.Sleep(millisecondTimeout);
			listener.Close();

			HostResponse[] responses = ar.EndInvoke(result);
			return (responses);
		}

		internal delegate HostResponse[] ResponseAccumProc(UdpClient udpClient, Guid groupID);

		/// <summary>
		/// Receives until the socket is closed. Datagrams shorter than 16 bytes or carrying another
		/// GUID are skipped, and the rest of a matching datagram is deserialized as the endpoint
		/// properties.
		/// </summary>
		internal static HostResponse[] ResponseAccumProcImpl(UdpClient udpClient, Guid serviceGuid)
		{
			ArrayList responseList = new ArrayList();

			try
			{
				while (true)
				{
					IPEndPoint ep = null;
					byte[] response = udpClient.Receive(ref ep);

					MemoryStream memStream = new MemoryStream(response, false);

					if (response.Length >= 16)
					{
						byte[] guidBytes = new byte[16];
						memStream.Read(guidBytes, 0, 16);
						Guid responseGuid = new Guid(guidBytes);
						if (responseGuid == serviceGuid)
						{
							BinaryFormatter binFormatter = new BinaryFormatter();
							// The binder is set before deserializing, so every type named in the
							// stream must pass its check.
							binFormatter.Binder = new EndpointPropertiesBinder();
							object sendObject;
							try
							{
								sendObject = binFormatter.Deserialize(memStream);
							}
							catch (SerializationException)
							{
								// ignore responses carrying disallowed or malformed data
								continue;
							}

							// When the payload deserializes to an allowed type that is not an
							// IDictionary, the as cast gives null and the reply is still kept.
							responseList.Add(new HostResponse(ep.Address, sendObject as IDictionary));
						}
					}
				}
			}
					// this will happen when listener is closed without waiting for another response
			catch (ObjectDisposedException) { }
			catch (SocketException) { }

			// With no replies, this is an empty array.
			return responseList.ToArray(typeof (HostResponse)) as HostResponse[];
		}

		/// <summary>
		/// Restricts deserialized endpoint properties to basic core library types.
		/// </summary>
		private sealed class EndpointPropertiesBinder : SerializationBinder
		{
			/// <summary>
			/// Rejects any type that does not resolve, lives outside the core library assembly, is
			/// a delegate or has Delegate in its full name. Among the rest, only types in the
			/// System, System.Collections and System.Collections.Generic namespaces pass. For
			/// example, System.String[] unwraps to String in System and is allowed.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type;
				try
				{
					type = Type.GetType(typeName + ", " + assemblyName, false);
				}
				catch (Exception)
				{
					type = null;
				}

				if (type == null || type.Assembly != typeof(object).Assembly
					|| typeof(Delegate).IsAssignableFrom(type)
					|| type.FullName.IndexOf("Delegate", StringComparison.Ordinal) >= 0)
				{
					throw new SerializationException("Type not allowed: " + typeName);
				}

				// Unwraps nested arrays, such as Int32[][] to Int32, so an array is judged by its
				// element type.
				Type checkedType = type;
				while (checkedType.IsArray) checkedType = checkedType.GetElementType();
				string ns = checkedType.Namespace;
				if (ns != "System" && ns != "System.Collections" && ns != "System.Collections.Generic")
				{
					throw new SerializationException("Type not allowed: " + typeName);
				}

				return type;
			}
		}
		#endregion
	}
}
