using System;
using System.IO;
using NUnit.Framework;
using PELMEDEX.Collections;
using PELMEDEX.Measurement;
using PELMEDEX.Xml.Serialization;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// A simulation file as the client writes and opens it.
	/// </summary>
	[TestFixture]
	public class SimulationTest
	{
		/// <summary>
		/// Builds a simulation the way the client's SaveTestSimulation does.
		/// </summary>
		internal static Simulation CreateSimulation()
		{
			Simulation simulation = new Simulation("Orbiting Objects and a Rotating Earth", ObservationType.RotatingEarth, new DateTime(2007, 11, 16, 2, 30, 0, DateTimeKind.Utc));

			AstronomicalObject astronomicalObject = new AstronomicalObject("M1 (NGC1952)", "Crab Nebula", "Red");
			astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.SupernovaRemnant;
			astronomicalObject.Constellation = "Tau";
			astronomicalObject.PositionType = PositionType.RightAscensionDeclination;
			astronomicalObject.Position = new Position(83.5, 22);
			astronomicalObject.Magnitude = 8.40;
			astronomicalObject.DiameterInPixels = 3;
			simulation.AstronomicalObjects.Add(astronomicalObject);

			astronomicalObject = new AstronomicalObject("Trouble", "Orbiting Asteroid", "Chocolate");
			astronomicalObject.AstronomicalObjectType = AstronomicalObjectType.CenterLock;
			astronomicalObject.PositionType = PositionType.Orbital;
			astronomicalObject.Position = new Position(19, 7.39);
			astronomicalObject.Speed = -0.55;
			astronomicalObject.Distance = 8000;
			astronomicalObject.DistanceUnit = MetricLengthUnit.Kilometers;
			simulation.AstronomicalObjects.Add(astronomicalObject);

			Observatory observatory = new Observatory("Tucson", "Kitt Peak National Observatory");
			observatory.Url = "http://www.noao.edu/kpno/";
			observatory.Address.City = "Tucson";
			observatory.Coordinates.Latitude = 32.23331;
			observatory.Coordinates.Longitude = -110.9480930;
			observatory.UTCOffset = -7;
			observatory.ViewAngle = 5;
			observatory.IsPositionable = false;
			simulation.Observatories.Add(observatory);

			return simulation;
		}

		[Test]
		public void AssignedObjectListIsFollowed()
		{
			Simulation simulation = new Simulation("Assigned");
			NotifyingList<AstronomicalObject> objects = new NotifyingList<AstronomicalObject>();
			simulation.AstronomicalObjects = objects;

			objects.Add(new AstronomicalObject("M13", "Great Cluster In Hercules"));

			Assert.IsTrue(simulation.PositionCalculators.ContainsKey("M13"));
		}
	}
}
