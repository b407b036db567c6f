using System;
using System.Threading;
using NUnit.Framework;
using PELMEDEX;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// An observatory's telescope moving to a position.
	/// </summary>
	[TestFixture]
	public class ObservatoryTest
	{
		/// <summary>
		/// Waits until the telescope stops; fails after five seconds.
		/// </summary>
		internal static void WaitForStop(Observatory observatory)
		{
			for (int i = 0; i < 100 && observatory.IsChangingPosition; i++)
			{
				Thread.Sleep(50);
			}
			Assert.IsFalse(observatory.IsChangingPosition);
		}

		[Test]
		public void AzimuthBelowZeroIsReached()
		{
			using (Observatory observatory = new Observatory("Tucson"))
			{
				observatory.ChangePositionInterval = new DateTimeInterval(1, DateTimeUnit.Minute);

				observatory.ChangePosition(new Altazimuth(90, -90));
				WaitForStop(observatory);

				Assert.AreEqual(270, observatory.Altazimuth.Azimuth);
			}
		}

		[Test]
		public void TickMovesItsShareOfAStep()
		{
			using (Observatory observatory = new Observatory("Tucson"))
			{
				ManualResetEvent moved = new ManualResetEvent(false);
				decimal altitude = 0;
				observatory.ObservatoryPositionChanged += delegate(object sender, ObservatoryPositionChangeEventArgs e)
				{
					if (!moved.WaitOne(0))
					{
						altitude = e.Altitude;
						moved.Set();
					}
				};
				observatory.AltitudeMovePerSecond = 4;

				// In real time a 250 ms tick moves a quarter of 4 degrees.
				observatory.ChangePosition(new Altazimuth(0, 0), false);
				Assert.IsTrue(moved.WaitOne(5000));
				observatory.StopChangePosition();

				Assert.AreEqual(89m, altitude);
			}
		}
	}
}
