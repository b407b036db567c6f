using System;
using NUnit.Framework;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// How the client's two observation types move the sky and an orbiting object.
	/// </summary>
	[TestFixture]
	public class ObservationTypeTest
	{
		private static readonly DateTime Start = new DateTime(2000, 1, 2, 0, 0, 0, DateTimeKind.Utc);

		private static Observatory CreateObservatory()
		{
			Observatory observatory = new Observatory();
			observatory.Coordinates.Latitude = 39.92;
			observatory.Coordinates.Longitude = -85.99;
			return observatory;
		}

		private static AstronomicalObject CreateObject(PositionType positionType, double rightAscension, double speed)
		{
			AstronomicalObject astronomicalObject = new AstronomicalObject("A", "A");
			astronomicalObject.PositionType = positionType;
			astronomicalObject.Position = new Position(rightAscension, 20);
			astronomicalObject.Speed = speed;
			return astronomicalObject;
		}

		private static void AssertSame(Altazimuth expected, Altazimuth actual)
		{
			Assert.AreEqual(expected.Altitude, actual.Altitude, 0.01);
			Assert.AreEqual(expected.Azimuth, actual.Azimuth, 0.01);
		}

		[Test]
		public void FixedEarthKeepsTheStartSkyAndMovesOrbits()
		{
			Observatory observatory = CreateObservatory();
			DateTime now = Start.AddHours(2);

			// A fixed object stays where it was at the start.
			AssertSame(
				AstronomicalCalculations.ComputeAzimuthAngle(CreateObject(PositionType.RightAscensionDeclination, 300, 15), observatory, ObservationType.Astronomic, Start, Start),
				AstronomicalCalculations.ComputeAzimuthAngle(CreateObject(PositionType.RightAscensionDeclination, 300, 15), observatory, ObservationType.FixedEarth, now, Start));

			// At 15 degrees an hour an orbiting object has gone 30 degrees on in two hours.
			AssertSame(
				AstronomicalCalculations.ComputeAzimuthAngle(CreateObject(PositionType.RightAscensionDeclination, 330, 0), observatory, ObservationType.Astronomic, Start, Start),
				AstronomicalCalculations.ComputeAzimuthAngle(CreateObject(PositionType.Orbital, 300, 15), observatory, ObservationType.FixedEarth, now, Start));
		}

		[Test]
		public void RotatingEarthTurnsUnderAnOrbit()
		{
			Observatory observatory = CreateObservatory();
			// Orbiting at the Earth's sidereal rate, the object hangs over the same spot.
			AstronomicalObject stationary = CreateObject(PositionType.Orbital, 300, 360.98564736629 / 24);

			AssertSame(
				AstronomicalCalculations.ComputeAzimuthAngle(stationary, observatory, ObservationType.RotatingEarth, Start, Start),
				AstronomicalCalculations.ComputeAzimuthAngle(stationary, observatory, ObservationType.RotatingEarth, Start.AddHours(3), Start));
		}
	}
}
