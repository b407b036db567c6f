/*
 * Builds a simulation through ClientDriver and checks the readings an Observatory reports through
 * its ReadingsTaken event. In the first test the position is set directly. In the second the
 * telescope view steers the observatory onto a tracked object while the message loop runs. The
 * last test checks on its own how ViewOffset places a sky position inside a circular view of a
 * given size in pixels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX;
using SELDALIA.StellarResults.Client.UIElements;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// Readings and tracking as the simulation view and the telescope view drive them.
	/// </summary>
	[TestFixture]
	public class ReadingsTest
	{
		[Test]
		public void ReadingsTakenForASimulation()
		{
			Simulation simulation = ClientDriver.CreateSimulation("Test Sky");
			Observatory observatory = simulation.Observatories[0];
			AstronomicalObject crab = simulation.AstronomicalObjects[0];
			DateTime now = simulation.StartDateTime.AddHours(3);
			// needed is where the first object must be seen three hours after the start. Setting
			// the altitude one degree above it lets the assertions tell the current position from
			// the needed one.
			Altazimuth needed = AstronomicalCalculations.ComputeAzimuthAngle(crab, observatory, simulation.ObservationType, now, simulation.StartDateTime);
			observatory.Altazimuth = new Altazimuth(needed.Altitude + 1, needed.Azimuth);

			Reading[] readings = null;
			observatory.ReadingsTaken += delegate(object sender, EventArgs<Reading[]> e) { readings = e.Data; };
			// The assertions read readings right after this call, so the test relies on
			// ReadingsTaken being raised before TakeReadings returns.
			observatory.TakeReadings(simulation.AstronomicalObjects.ToArray(), simulation.ObservationType, now, simulation.StartDateTime);

			Assert.AreEqual(2, readings.Length);
			Assert.AreSame(crab, readings[0].AstronomicalObject);
			Assert.AreEqual(now, readings[0].DateTime);
			Assert.AreEqual(needed.Altitude + 1, readings[0].CurrentAltazimuth.Altitude);
			Assert.AreEqual(needed.Altitude, readings[0].NeededAltazimuth.Altitude);
			Assert.AreEqual(needed.Azimuth, readings[0].NeededAltazimuth.Azimuth);
			// A one degree miss in altitude still counts as visible.
			Assert.IsTrue(readings[0].Visible);
			Assert.IsFalse(readings[1].Visible);
		}

		[Test]
		public void TrackedObjectIsFollowed()
		{
			Simulation simulation = ClientDriver.CreateSimulation("Test Sky");
			Observatory observatory = simulation.Observatories[0];
			observatory.ChangePositionInterval = new DateTimeInterval(1, DateTimeUnit.Hour);
			DateTime now = simulation.StartDateTime.AddHours(3);
			List<TelescopeControl> telescopes;
			using (Form form = SimulationViewTest.ShowObservatories(simulation, now, out telescopes))
			{
				// The telescope view points the observatory at the tracked object as it paints.
				observatory.AstronomicalObjectBeingTracked = "M1";
				// PumpUntil runs the message loop so that painting can set the target and the move
				// can run. It stops once the altitude has left 90 and the observatory has stopped
				// moving.
				ClientDriver.PumpUntil(() => observatory.Altazimuth.Altitude != 90 && !observatory.IsChangingPosition);

				Reading[] readings = null;
				observatory.ReadingsTaken += delegate(object sender, EventArgs<Reading[]> e) { readings = e.Data; };
				observatory.TakeReadings(new AstronomicalObject[] { simulation.AstronomicalObjects[0] }, simulation.ObservationType, now, simulation.StartDateTime);
				Assert.IsTrue(readings[0].Visible);
				// A CompareTo result of 0 means the tracked position and the needed position
				// match.
				Assert.AreEqual(0, readings[0].CurrentAltazimuth.CompareTo(readings[0].NeededAltazimuth));
			}
		}

		[Test]
		public void ViewOffsetPlacesObjectsInTheView()
		{
			Altazimuth view = new Altazimuth(10, 358);
			ViewOffset offset = new ViewOffset();

			// Across north: 4 degrees to the right, 1 degree up, inside a 5 degree view.
			offset.ComputeOffset(new Altazimuth(11, 2), view, 5, 400);
			Assert.IsTrue(offset.Visible);
			// From azimuth 358 to 2 is 4 degrees. X is half of the 400 pixel size scaled by sin 4°
			// over sin 5°: 200 × 0.0698 / 0.0872 ≈ 160.07, which truncates to 160.
			Assert.AreEqual((int)(200 * Math.Sin(4 * Math.PI / 180) / Math.Sin(5 * Math.PI / 180)), offset.X);
			Assert.Greater(offset.Y, 0);

			// Inside the view's square but outside its circle.
			offset.ComputeOffset(new Altazimuth(14, 354), view, 5, 400);
			// The point is 4 degrees left and 4 degrees up. Each is within 5, but together they
			// are about 5.7 degrees from the centre, beyond the 5 degree radius.
			Assert.IsFalse(offset.Visible);

			// Below the horizon.
			offset.ComputeOffset(new Altazimuth(-1, 0), new Altazimuth(1, 0), 5, 400);
			Assert.IsFalse(offset.Visible);

			// A view of 180 degrees puts the object at its centre.
			offset.ComputeOffset(new Altazimuth(11, 2), view, 180, 400);
			Assert.AreEqual(0, offset.X);
			Assert.AreEqual(0, offset.Y);
		}
	}
}
