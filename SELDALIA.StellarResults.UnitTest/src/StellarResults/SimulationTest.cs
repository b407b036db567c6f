/*
 * Checks that a simulation follows a NotifyingList assigned to it, so an object added after the
 * assignment still gets a position calculator under "M13".
 */
using NUnit.Framework;
using PELMEDEX.Collections;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// A simulation and the object list it follows.
	/// </summary>
	[TestFixture]
	public class SimulationTest
	{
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
