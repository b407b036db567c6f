/*
 * Configuration element for one rendezvous service: a required GUID that identifies it, plus a
 * multicast address, a UDP port and a router hop count. The optional getters substitute defaults
 * when the stored value is missing, empty, unparsable or not positive. As a result, callers get a
 * non-empty address and a positive port and hop count.
 */
using System;
using System.Configuration;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace PELMEDEX.Net.Rendezvous.Configuration
{
	public class ServiceData : NamedConfigurationElement
	{
		private const string serviceGuidProperty = "serviceGuid";
		private const string addressProperty = "address";
		private const string portProperty = "port";
		private const string routerHopsProperty = "routerHops";

		[ConfigurationProperty(serviceGuidProperty, IsRequired = true)]
		public Guid ServiceGuid
		{
			get { return (Guid) this[serviceGuidProperty]; }
			set { this[serviceGuidProperty] = value; }
		}

		[ConfigurationProperty(addressProperty, IsRequired = false)]
		public string Address
		{
			get
			{
				string p = string.Empty;
				if (this[addressProperty] != null) p = this[addressProperty].ToString();
				// A missing or empty address falls back to a fixed multicast group address.
				if (p.Length <= 0) p = "226.254.82.220";
				return p;
			}
			set { this[addressProperty] = value; }
		}

		[ConfigurationProperty(portProperty, IsRequired = false)]
		public int Port
		{
			get
			{
				int p = int.MinValue;
				// A failed TryParse leaves p at 0, so unparsable text also reaches the default.
				// For example, "abc" gives 0 and then 30000, and "-5" gives -5 and then 30000.
				if (this[portProperty] != null) int.TryParse(this[portProperty].ToString(), out p);
				if (p <= 0) p = 30000;
				return p;
			}
			set { this[portProperty] = value; }
		}

		[ConfigurationProperty(routerHopsProperty, IsRequired = false)]
		public int RouterHops
		{
			get
			{
				int p = int.MinValue;
				if (this[routerHopsProperty] != null) int.TryParse(this[routerHopsProperty].ToString(), out p);
				// Same rule as Port: any value that is not positive becomes 5.
				if (p <= 0) p = 5;
				return p;
			}
			set { this[routerHopsProperty] = value; }
		}

		public override string ToString()
		{
			return string.Format("Name = '{0}', ServiceGuid='{1}', Address = '{2}', Port = '{3}', RouterHops = '{4}'", Name, ServiceGuid, Address, Port, RouterHops);
		}
	}
}
