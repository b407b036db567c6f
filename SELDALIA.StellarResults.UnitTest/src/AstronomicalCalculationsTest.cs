/*
 * Tests AstronomicalCalculations.ComputeAzimuthAngle by setting up one Observatory and one
 * AstronomicalObject, calling the method, and checking the returned altitude and azimuth against
 * expected degrees within a tolerance of one degree. AltAzFixed covers RightAscensionDeclination
 * positions at three local times. ALtAzOrbit covers Orbital positions with a Speed at one fixed
 * UTC instant. Each test changes the same observatory and object between cases, so a case must set
 * every field it relies on before the call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NUnit.Framework;
using SELDALIA.StellarResults;

[assembly: SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Scope = "namespace", Target = "SELDALIA.StellarResults.UnitTest")]
namespace SELDALIA.StellarResults.UnitTest {
	[TestFixture]
	public class AstronomicalCalculationsTest {
		[TestFixtureSetUp]
		public void Init() {

		}

		/// <summary>
		/// Runs once after all tests in the fixture and only writes two blank lines to the console.
		/// </summary>
		[TestFixtureTearDown]
		public void Dispose() {
			Console.WriteLine();
			Console.WriteLine();
		}

		[Test]
		public void AltAzFixed() {
			Observatory ON = new Observatory();				//Observation Point (Indianapolis)
			AstronomicalObject AObj = new AstronomicalObject(); //Object
			ObservationType OT;  //Type OF observations

			OT = ObservationType.Astronomic;

			//Indianapolis
			ON.Coordinates.Longitude = -85.99;
			ON.Coordinates.Latitude = 39.92;

			//Nov 15, 21:30 Indianapolis time.
			AObj.Position.Declination = -30;
			AObj.Position.RightAscension = 150;
			AObj.PositionType = PositionType.RightAscensionDeclination;

			// The DateTime is built as Local and converted with ToUniversalTime, so it is read in
			// the time zone of the machine running the test; the expected values follow the
			// Indianapolis time noted above.
			Altazimuth altaz = AstronomicalCalculations.ComputeAzimuthAngle(AObj, ON, OT, new DateTime(2007, 11, 15, 21, 30, 0,DateTimeKind.Local).ToUniversalTime(), DateTime.Now);
			// Passes only when altitude lies strictly between -59.88 and -57.88; the plus sign
			// checks a negative expected altitude, an object below the horizon.
			Assert.IsTrue(Math.Abs(altaz.Altitude + 58.88) < 1);
			Assert.IsTrue(Math.Abs(altaz.Azimuth - 82.85) < 1);

			//Another random.
			ON.Coordinates.Longitude = -85.99;
			ON.Coordinates.Latitude = 39.92;

			AObj.Position.Declination = 0.25;
			AObj.Position.RightAscension = 345;
			AObj.PositionType = PositionType.RightAscensionDeclination;

			altaz = AstronomicalCalculations.ComputeAzimuthAngle(AObj, ON, OT, new DateTime(2004, 8, 2, 5, 30, 0, DateTimeKind.Local).ToUniversalTime(), DateTime.Now);
			Assert.IsTrue(Math.Abs(altaz.Altitude - 45.21) < 1);
			Assert.IsTrue(Math.Abs(altaz.Azimuth - 213.42) < 1);
			
			//Another random.
			ON.Coordinates.Longitude = -85.99;
			ON.Coordinates.Latitude = 39.92;

			AObj.Position.Declination = 80.25;
			AObj.Position.RightAscension = 45;
			AObj.PositionType = PositionType.RightAscensionDeclination;

			altaz = AstronomicalCalculations.ComputeAzimuthAngle(AObj, ON, OT, new DateTime(2001, 11, 29, 5, 30, 0, DateTimeKind.Local).ToUniversalTime(), DateTime.Now);
			Assert.IsTrue(Math.Abs(altaz.Altitude - 38.41) < 1);
			Assert.IsTrue(Math.Abs(altaz.Azimuth - 347.56) < 1);

		}
		
		[Test]
		public void ALtAzOrbit(){

			Observatory ON = new Observatory();				//Observation Point (Indianapolis)
			AstronomicalObject AObj = new AstronomicalObject(); //Object
			ObservationType OT;  //Type OF observations

			OT = ObservationType.Astronomic;

			//Indianapolis
			ON.Coordinates.Longitude = -85.99;
			ON.	Coordinates.Latitude = 39.92;
			
			//Orbiting object, initial position. Verified against Nasa Horizon Ephemeris
			AObj.Position.Declination = 80;
			AObj.Position.RightAscension = 225;
			AObj.Speed = 15;
			AObj.PositionType = PositionType.Orbital;

			Altazimuth altaz = AstronomicalCalculations.ComputeAzimuthAngle(AObj, ON, OT, new DateTime(2000, 1, 2, 0, 0, 0, DateTimeKind.Utc), DateTime.Now);
			Assert.IsTrue(Math.Abs(altaz.Altitude - 31.1) < 1);
			Assert.IsTrue(Math.Abs(altaz.Azimuth - 354.17) < 1);

			ON.Coordinates.Longitude = -85.99;
			ON.Coordinates.Latitude = 39.92;

			//Orbiting object, initial position. Verified against Nasa Horizon Ephemeris
			AObj.Position.Declination = -80;
			AObj.Position.RightAscension = 15;
			// Speed must be assigned again in each orbital case, because the shared object
			// otherwise keeps the previous case's value.
			AObj.Speed = 60;
			AObj.PositionType = PositionType.Orbital;

			altaz = AstronomicalCalculations.ComputeAzimuthAngle(AObj, ON, OT, new DateTime(2000, 1, 2, 0, 0, 0, DateTimeKind.Utc), DateTime.Now);
			// The expected altitude is -29.91, so this case checks an object below the horizon.
			Assert.IsTrue(Math.Abs(altaz.Altitude + 29.91) < 1);
			Assert.IsTrue(Math.Abs(altaz.Azimuth - 179.99) < 1);

			//One more random test. Outside up to 22pm :)
			ON.Coordinates.Longitude = -85.99;
			ON.Coordinates.Latitude = 39.92;

			AObj.Position.Declination = 0;
			AObj.Position.RightAscension = 0;
			AObj.Speed = 90;
			AObj.PositionType = PositionType.Orbital;

			// Same instant as the two earlier orbital cases, so only the position and Speed differ
			// between the three results.
			altaz = AstronomicalCalculations.ComputeAzimuthAngle(AObj, ON, OT, new DateTime(2000, 1, 2, 0, 0, 0, DateTimeKind.Utc), DateTime.Now);
			Assert.IsTrue(Math.Abs(altaz.Altitude - 47.81) < 1);
			Assert.IsTrue(Math.Abs(altaz.Azimuth - 202) < 1);

		}

	}
}
