/*
 * Immutable record of one reply to a service lookup: the responder's IP address and the property
 * dictionary it sent. Equality and hashing consider only the address, so two replies from the same
 * host compare equal even when their properties differ.
 */
using System;
using System.Collections;
using System.Net;

namespace PELMEDEX.Net.Rendezvous
{
	public struct HostResponse
	{
		private readonly System.Net.IPAddress address;
		private readonly System.Collections.IDictionary endpointProps;
		public System.Net.IPAddress IPAddress {get{return address;}}
		public System.Collections.IDictionary EndpointProperties {get{return endpointProps;}}

		internal HostResponse(System.Net.IPAddress address, System.Collections.IDictionary endpointProps)
		{
			this.address = address;
			this.endpointProps = endpointProps;
		}

		#region Equality
		public override bool Equals(object obj)
		{
			if (!(obj is HostResponse)) return false;
			return (address.Equals(((HostResponse) obj).address));
		}

		public override int GetHashCode()
		{
			return (address.GetHashCode());
		}

		public static bool operator ==(HostResponse a, HostResponse b)
		{
			// Unlike Equals, this reads a.address directly, and a default-constructed instance
			// holds a null address.
			return a.address.Equals(b.address);
		}

		public static bool operator !=(HostResponse a, HostResponse b)
		{
			return !(a == b);
		}
		#endregion

	}
}
