/*
 * Sets the timer's speed and start time, then blocks the test thread on a ManualResetEvent until
 * the timer's event reports its first tick, with a five second limit.
 */
using System;
using System.Threading;
using NUnit.Framework;
using PELMEDEX;

namespace SELDALIA.StellarResults.UnitTest
{
	/// <summary>
	/// The simulation clock.
	/// </summary>
	[TestFixture]
	public class AstronomicalTimerTest
	{
		[Test]
		public void SpeedChangeSetsTheTick()
		{
			using (AstronomicalTimer timer = new AstronomicalTimer())
			{
				// A new clock starts at the current UTC time, not the local one.
				Assert.Less(Math.Abs((timer.CurrentDateTimeUTC - DateTime.UtcNow).TotalMinutes), 1);

				DateTimeInterval speed = null;
				// Changing a field of Speed raises SpeedChanged, and the event carries that same
				// Speed object.
				timer.SpeedChanged += delegate(object sender, EventArgs<DateTimeInterval> e) { speed = e.Data; };
				timer.Speed.Unit = DateTimeUnit.Second;
				timer.Speed.Value = 30;
				Assert.AreSame(timer.Speed, speed);

				DateTime start = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				timer.CurrentDateTimeUTC = start;
				ManualResetEvent ticked = new ManualResetEvent(false);
				DateTime now = DateTime.MinValue;
				timer.CurrentDateTimeChanged += delegate(object sender, EventArgs<DateTime> e)
				{
					// WaitOne(0) tests the event without blocking, so only the first tick is
					// recorded and later ticks leave now alone.
					if (!ticked.WaitOne(0))
					{
						now = e.Data;
						ticked.Set();
					}
				};
				timer.Start();
				Assert.IsTrue(ticked.WaitOne(5000));
				timer.Stop();

				// One tick at 30 seconds per tick moves the clock from 2000-01-01 00:00:00 to
				// 00:00:30.
				Assert.AreEqual(start.AddSeconds(30), now);
			}
		}
	}
}
