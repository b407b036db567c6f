/*
 * Checks that DrawingUtilities.ConvertCoordinatesToPoint maps a Coordinates value built from -90
 * and 90, with radius 200, to a point whose components both have the radius as magnitude.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using NUnit.Framework;
using PELMEDEX.GIS;
using SELDALIA.StellarResults;
using SELDALIA.StellarResults.Drawing;

[assembly: SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Scope="namespace", Target="SELDALIA.StellarResults.UnitTest")]
namespace SELDALIA.StellarResults.UnitTest {
	/// <summary>
	/// Fixture for the drawing utilities, with setup and teardown hooks.
	/// </summary>
	[TestFixture]
	public class DrawingUtilitiesTest {
		[TestFixtureSetUp]
		public void Init() {

		}

		[Test]
		public void CoordinatesAtNinetyDegreesLandOnTheRadius() {
			// Point equality compares both integer components exactly, so X must be 200 and Y must
			// be -200, with no tolerance.
			Assert.AreEqual(new Point(200, -200), DrawingUtilities.ConvertCoordinatesToPoint(new Coordinates(-90, 90), 200));
		}

		[TestFixtureTearDown]
		public void Dispose() {
			Console.WriteLine();
			Console.WriteLine();
		}
	}
}
