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
	}
}
