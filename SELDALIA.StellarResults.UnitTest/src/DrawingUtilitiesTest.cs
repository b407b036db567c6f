using System;
using System.Diagnostics.CodeAnalysis;
using NUnit.Framework;
using SELDALIA.StellarResults;

[assembly: SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Scope="namespace", Target="SELDALIA.StellarResults.UnitTest")]
namespace SELDALIA.StellarResults.UnitTest {
	/// <summary>
	/// Fixture with setup and teardown hooks only; it holds no tests yet.
	/// </summary>
	[TestFixture]
	public class DrawingUtilitiesTest {
		[TestFixtureSetUp]
		public void Init() {

		}

		[TestFixtureTearDown]
		public void Dispose() {
			// Two blank lines set this fixture's console output apart from the next fixture's.
			Console.WriteLine();
			Console.WriteLine();
		}
	}
}
