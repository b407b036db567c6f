/*
 * Tests a PositionCalculator given two time points two hours apart, checking the coordinates it
 * returns between and after them under three observation types.
 */
using NUnit.Framework;
using System;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class PositionCalculatorTest
	{
		/// <summary>
		/// TestFixtureSetUp
		/// </summary>
		[TestFixtureSetUp()]
		public void Init()
		{
		}

		/// <summary>
		/// TestFixtureTearDown
		/// </summary>
		[TestFixtureTearDown()]
		public void Dispose()
		{
			// Runs once after every test in this fixture, leaving two blank lines after its
			// console output.
			Console.WriteLine ();
			Console.WriteLine ();
		}

		[Test()]
		public void PositionMovesBetweenTimePointsAndAstronomicKeepsTheFirst()
		{
			DateTime start = new DateTime(2007, 11, 7, 6, 0, 0);
			PositionCalculator calculator = new PositionCalculator();
			calculator.TimePoints.Add(new TimePoint("A", "O", start.AddHours(2), new Position(40, -10)));
			// The later point is added first, so the Astronomic check expects the earlier point's
			// 20, not the first-added 40.
			calculator.TimePoints.Add(new TimePoint("A", "O", start, new Position(20, 10)));

			PELMEDEX.GIS.Coordinates middle = calculator.CalculatePostion(start.AddHours(1), ObservationType.RotatingEarth);
			// Hour one is halfway, so 0 and 30 are the midpoints of -10 and 10 and of 40 and 20.
			Assert.AreEqual(0, middle.Latitude, 1e-9);
			Assert.AreEqual(30, middle.Longitude, 1e-9);
			// One day lies past both points and expects the later point's 40.
			Assert.AreEqual(40, calculator.CalculatePostion(start.AddDays(1), ObservationType.FixedEarth).Longitude, 1e-9);
			Assert.AreEqual(20, calculator.CalculatePostion(start.AddHours(1), ObservationType.Astronomic).Longitude, 1e-9);
		}
	}
}
