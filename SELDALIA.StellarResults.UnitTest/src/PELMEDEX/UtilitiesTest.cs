/*
 * Checks the library's helpers: turning a count of a date-time unit into a TimeSpan or a timer
 * interval in milliseconds, refusing units with no fixed length, drawing random dates within
 * bounds, English text helpers, stripping frames and scripts with their content from HTML, and
 * splitting a condition string at its OR/AND joins. The tests share no state and can run in any
 * order.
 */
using System;
using NUnit.Framework;
using PELMEDEX;
using PELMEDEX.Collections;
using PELMEDEX.Text.RegularExpression;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class UtilitiesTest
	{
		[Test()]
		public void DateTimeUnitConversions()
		{
			Assert.AreEqual(TimeSpan.FromMinutes(90), DateTimeUtilities.GetTimeSpanFromDateTimeUnit(DateTimeUnit.Minute, 90));
			// Fractional counts scale by the unit's length: 1.5 weeks is 1.5 × 7 = 10.5 days.
			Assert.AreEqual(TimeSpan.FromDays(10.5), DateTimeUtilities.GetTimeSpanFromDateTimeUnit(DateTimeUnit.Week, 1.5));
			Assert.AreEqual(new TimeSpan(1, 30, 0), DateTimeUtilities.GetTimeSpanFromDateTimeUnit(DateTimeUnit.Hour, 1.5));
			Assert.AreEqual(1500, DateTimeUtilities.GetTimerIntervalFromDateTimeUnit(DateTimeUnit.Second, 1.5));
			// One week in milliseconds is 7 × 24 × 3600 × 1000 = 604,800,000.
			Assert.AreEqual(604800000, DateTimeUtilities.GetTimerIntervalFromDateTimeUnit(DateTimeUnit.Week, 1));
		}

		[Test()]
		public void DateTimeUnitWithoutSpanIsRejected()
		{
			// A month has no fixed length, so it must be refused, and the message prefix is
			// checked too.
			ArgumentException ex = Assert.Throws<ArgumentException>(delegate { DateTimeUtilities.GetTimeSpanFromDateTimeUnit(DateTimeUnit.Month, 1); });
			StringAssert.StartsWith("Unable to create a timespan", ex.Message);
			Assert.Throws<ArgumentException>(delegate { DateTimeUtilities.GetTimerIntervalFromDateTimeUnit(DateTimeUnit.Unknown, 1); });
		}

		[Test()]
		public void RandomDateTimeStaysBetweenMinAndMax()
		{
			DateTime min = new DateTime(2026, 3, 10), max = new DateTime(2026, 5, 20);
			// A hundred draws give repeated chances to fall outside the range; both bounds count
			// as inside, and the drawn value is the failure message.
			for (int i = 0; i < 100; i++)
			{
				DateTime drawn = Randomizer.GenerateRandomDateTime(min, max);
				Assert.That(drawn >= min && drawn <= max, drawn.ToString("o"));
			}
		}

		[Test()]
		public void StringUtilities()
		{
			Assert.AreEqual("Supernova Remnant", PELMEDEX.StringUtilities.ParsePascalCase("SupernovaRemnant"));
			Assert.AreEqual("days", PELMEDEX.StringUtilities.GetPlural("day"));
			Assert.AreEqual("galaxies", PELMEDEX.StringUtilities.GetPlural("galaxy"));
			// Words ending in "s" take "es", as "galaxy" takes "ies" above.
			Assert.AreEqual("buses", PELMEDEX.StringUtilities.GetPlural("bus"));
			Assert.IsTrue(PELMEDEX.StringUtilities.IsBoolean("false"));
			Assert.IsFalse(PELMEDEX.StringUtilities.IsBoolean("untrue"));
		}

		[Test()]
		public void CleanHtmlRemovesFramesWithTheirContent()
		{
			Assert.AreEqual("<p>kept</p>", RegExUtilities.CleanHtml("<iframe src=\"x\">hidden</iframe><p>kept</p><script>run()</script>"));
		}

		[Test()]
		public void ExpressionCollectionSplitsInOrder()
		{
			ExpressionCollection expressions = new ExpressionCollection("a=1 OR b=2 AND ccc=333");

			Assert.AreEqual(3, expressions.Count);
			Assert.AreEqual("a=1", expressions.Item(0).ToString());
			Assert.AreEqual("b=2", expressions.Item(1).ToString());
			Assert.AreEqual("ccc=333", expressions.Item(2).ToString());
			// Lowercase "and" also splits, so the joins are matched regardless of case.
			Assert.AreEqual(2, new ExpressionCollection("a=1 and b=2").Count);
		}
	}
}
