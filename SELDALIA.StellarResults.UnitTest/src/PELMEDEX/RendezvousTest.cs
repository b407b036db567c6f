using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using NUnit.Framework;
using PELMEDEX.Net.Rendezvous;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// Publisher and locator of the App.config's rendezvousConfiguration services. Each test runs on
	/// a thread in a network namespace of its own (root needed), whose only interface is loopback
	/// with a multicast route, so no packet reaches the machine's network.
	/// </summary>
	[TestFixture()]
	public class RendezvousTest
	{
		private const int CLONE_NEWNET = 0x40000000;

		[DllImport("libc", SetLastError = true)]
		private static extern int unshare(int flags);

		private static void InIsolatedNetwork(ThreadStart action)
		{
			Exception error = null;
			Thread thread = new Thread(delegate()
			{
				try
				{
					if (unshare(CLONE_NEWNET) != 0)
					{
						throw new InvalidOperationException("unshare(CLONE_NEWNET) failed, errno " + Marshal.GetLastWin32Error() + "; the test needs root.");
					}
					Run("link set lo up");
					Run("route add 224.0.0.0/4 dev lo");
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.Start();
			thread.Join();
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>
		/// Runs ip(8); a child started from this thread shares its network namespace.
		/// </summary>
		private static void Run(string arguments)
		{
			using (Process ip = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false }))
			{
				ip.WaitForExit();
				if (ip.ExitCode != 0) throw new InvalidOperationException("ip " + arguments + " failed.");
			}
		}

		[Test()]
		public void PublishedServiceIsLocated()
		{
			HostResponse[] responses = null;
			InIsolatedNetwork(delegate()
			{
				using (ServicePublisher publisher = new ServicePublisher("Simulation"))
				{
					Hashtable endpoint = new Hashtable();
					endpoint["url"] = "tcp://localhost:8085/Simulation";
					publisher.PublishServiceEndpoint(endpoint);
					responses = ServiceLocator.LocateService("Simulation", 500);
				}
			});

			Assert.AreEqual(1, responses.Length);
			Assert.AreEqual(IPAddress.Loopback, responses[0].IPAddress);
			Assert.AreEqual("tcp://localhost:8085/Simulation", responses[0].EndpointProperties["url"]);
		}

		/// <summary>
		/// A publisher answers only for its own service guid, so asking for another service on the
		/// same group gets no answer within the timeout.
		/// </summary>
		[Test()]
		public void NoAnswerWithinTimeout()
		{
			HostResponse[] responses = null;
			InIsolatedNetwork(delegate()
			{
				using (ServicePublisher publisher = new ServicePublisher("Archive"))
				{
					publisher.PublishServiceEndpoint(new Hashtable());
					responses = ServiceLocator.LocateService("Simulation", TimeSpan.FromMilliseconds(300));
				}
			});

			Assert.AreEqual(0, responses.Length);
		}

		/// <summary>
		/// A program without the section gets empty settings.
		/// </summary>
		[Test()]
		public void NoSectionGivesEmptySettings()
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = Path.Combine(MachineStateSetUp.Folder, "none.config");
			AppDomain domain = AppDomain.CreateDomain("NoSection", null, setup);
			try
			{
				domain.DoCallBack(CountServices);
				Assert.AreEqual(0, domain.GetData("services"));
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		private static void CountServices()
		{
			AppDomain.CurrentDomain.SetData("services", ServiceLocator.RendezvousSettings.Services.Count);
		}
	}
}
