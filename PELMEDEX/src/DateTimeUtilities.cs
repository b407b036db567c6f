using System;
using System.Globalization;
using System.Threading;

namespace PELMEDEX
{
    /// <summary>
    /// A set of date and time utility methods.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This static class allows consumers to perform common date and time centric functionality.
    /// Methods explicitly deal with date and time periods such as quarters, halfs, and months.
    /// </para>
    /// </remarks>
    public static class DateTimeUtilities
    {
        /// <summary>
        /// This enum is used to represent various part of a week.
        /// </summary>
        public enum Week
        {
            /// <summary>
            /// Unknown period in a week.
            /// </summary>
            /// <remarks>
            /// Unknown may be used for incomplete representations of week periods.
            /// </remarks>
            Unknown,
            /// <summary>
            /// First days of week period in a month.
            /// </summary>
            First,
            /// <summary>
            /// Second days of week period in a month.
            /// </summary>
            Second,
            /// <summary>
            /// Third days of week period in a month.
            /// </summary>
            Third,
            /// <summary>
            /// Fourth days of week period in a month.
            /// </summary>
            Fourth,
            /// <summary>
            /// Last days of week period in a month.
            /// </summary>
            Last
        }

        /// <summary>
        /// This enum is used to represent days of a week.
        /// </summary>
        public enum Day
        {
            /// <summary>
            /// Unknown day.
            /// </summary>
            /// <remarks>
            /// Unknown may be used for incomplete representations of day periods.
            /// </remarks>
            Unknown,
            Day,
            /// <summary>
            /// Represents either a Monday, Tuesday, Wednesday, Thursday, or Friday.
            /// </summary>
            Weekday,
            /// <summary>
            /// Represents either a Saturday or Sunday.
            /// </summary>
            WeekendDay,
            /// <summary>
            /// Sunday.
            /// </summary>
            Sunday,
            /// <summary>
            /// Monday.
            /// </summary>
            Monday,
            /// <summary>
            /// Tuesday.
            /// </summary>
            Tuesday,
            /// <summary>
            /// Wednesday.
            /// </summary>
            Wednesday,
            /// <summary>
            /// Thursday.
            /// </summary>
            Thursday,
            /// <summary>
            /// Friday.
            /// </summary>
            Friday,
            /// <summary>
            /// Saturday.
            /// </summary>
            Saturday
        }

        /// <summary>
        /// This enum is used to represent various halves of the year.
        /// </summary>
        public enum Half
        {
            /// <summary>
            /// Unknown half of the year.
            /// </summary>
            /// <remarks>
            /// Unknown may be used for incomplete representations of half periods.
            /// </remarks>
            Unknown,
            /// <summary>
            /// First half of the year.
            /// </summary>
            First,
            /// <summary>
            /// Second half of the year.
            /// </summary>
            Second
        }
        
        /// <summary>
        /// This enum is used to represent various quarters of the year.
        /// </summary>
        public enum Quarter
        {
            /// <summary>
            /// Unknown quarter of the year.
            /// </summary>
            /// <remarks>
            /// Unknown may be used for incomplete representations of quarter periods.
            /// </remarks>
            Unknown,
            /// <summary>
            /// First quarter of the year.
            /// </summary>
            First,
            /// <summary>
            /// Second quarter of the year.
            /// </summary>
            Second,
            /// <summary>
            /// Third quarter of the year.
            /// </summary>
            Third,
            /// <summary>
            /// Fourth quarter of the year.
            /// </summary>
            Fourth
        }

        /// <summary>
        /// This enum is used to represent various months of the year.
        /// </summary>
        public enum Month
        {
            /// <summary>
            /// Unknown month of the year.
            /// </summary>
            /// <remarks>
            /// Unknown may be used for incomplete representations of months.
            /// </remarks>
            Unknown,
            /// <summary>
            /// First month of the year - January.
            /// </summary>
            January,
            /// <summary>
            /// Second month of the year - February.
            /// </summary>
            February,
            /// <summary>
            /// Third month of the year - March.
            /// </summary>
            March,
            /// <summary>
            /// Fourth month of the year - April.
            /// </summary>
            April,
            /// <summary>
            /// Fifth month of the year - May.
            /// </summary>
            May,
            /// <summary>
            /// Sixth month of the year - June.
            /// </summary>
            June,
            /// <summary>
            /// Seventh month of the year - July.
            /// </summary>
            July,
            /// <summary>
            /// Eighth month of the year - August.
            /// </summary>
            August,
            /// <summary>
            /// Ninth month of the year - September.
            /// </summary>
            September,
            /// <summary>
            /// Tenth month of the year - October.
            /// </summary>
            October,
            /// <summary>
            /// Eleventh month of the year - November.
            /// </summary>
            November,
            /// <summary>
            /// Twelvth month of the year - December.
            /// </summary>
            December
        }
        
        // Static member variables
        private static Calendar m_Calendar = Thread.CurrentThread.CurrentCulture.Calendar;
        
        /// <summary>
        /// Retrieves a <see cref="Half"/> from a <see cref="DateTime"/> object.
        /// </summary>
        /// <param name="dateTime">The DateTime from which to retrieve the half year.</param>
        /// <returns>A <see cref="Half"/> representative of the date and time provided.</returns>
        public static DateTimeUtilities.Half GetHalf(DateTime dateTime)
        {
            return DateTimeUtilities.GetHalf(dateTime.Month);
        }

        /// <summary>
        /// Retrieves a <see cref="Half"/> from a month of the year.
        /// </summary>
        /// <param name="month">The month (represented in a <see cref="Month"/> enumeration) of the year
        /// from which to retrieve the quarter year.</param>
        /// <returns>A <see cref="Half"/> representative of the month of the year provided.</returns>
        public static DateTimeUtilities.Half GetHalf(DateTimeUtilities.Month month)
        {
            // Month values match calendar month numbers (January = 1), so the cast feeds the int
            // overload directly.
            return DateTimeUtilities.GetHalf((int)month);
        }

        /// <summary>
        /// Retrieves a <see cref="Half"/> from a month of the year.
        /// </summary>
        /// <param name="month">The month (represented in an integer) of the year
        /// from which to retrieve the quarter year.</param>
        /// <returns>A <see cref="Half"/> representative of the month of the year provided.</returns>
        public static DateTimeUtilities.Half GetHalf(int month)
        {
            // Months 7 to 12 give Second; every other value, including 0 (Unknown) and
            // out-of-range numbers, gives First.
            if (month > (int)DateTimeUtilities.Month.June)
            {
                return DateTimeUtilities.Half.Second;
            }
            return DateTimeUtilities.Half.First;
        }

        /// <summary>
        /// Retrieves a <see cref="DateTime"/> representing the start on a <see cref="Quarter" />.
        /// </summary>
        /// <param name="year">The year for which to retrieve the <see cref="DateTime" /> of the
        /// <param name="quarter">The <see cref="Quarter" /> within the specified year for which to retrieve the <see cref="DateTime" /> of the
        /// start of.</param>
        /// <returns>A <see cref="DateTime"/> object representing the start on the specified quarter.</returns>
        public static DateTime GetStartOfQuarter(int year, DateTimeUtilities.Quarter quarter)
        {
            // Unknown and any other value that is not First, Second or Third fall through to the
            // October start of the Fourth quarter.
            if (quarter == DateTimeUtilities.Quarter.First)
            {
                return new System.DateTime(year, (int)DateTimeUtilities.Month.January, 1, 0, 0, 0);
            }
            else if (quarter == DateTimeUtilities.Quarter.Second)
            {
                return new System.DateTime(year, (int)DateTimeUtilities.Month.April, 1, 0, 0, 0);
            }
            else if (quarter == DateTimeUtilities.Quarter.Third)
            {
                return new System.DateTime(year, (int)DateTimeUtilities.Month.July, 1, 0, 0, 0);
            }
            return new System.DateTime(year, (int)DateTimeUtilities.Month.October, 1, 0, 0, 0);
        }

        /// <summary>
        /// Retrieves a <see cref="DateTime"/> representing the end on a <see cref="Quarter" />.
        /// </summary>
        /// <param name="year">The year for which to retrieve the <see cref="DateTime" /> of the
        /// <param name="quarter">The <see cref="Quarter" /> within the specified year for which to retrieve the <see cref="DateTime" /> of the
        /// end of.</param>
        /// <returns>A <see cref="DateTime"/> object representing the end on the specified quarter.</returns>
        public static DateTime GetEndOfQuarter(int year, DateTimeUtilities.Quarter quarter)
        {
            // As with the start, Unknown falls through to the end of December.
            if (quarter == DateTimeUtilities.Quarter.First)
            {
                // DaysInMonth keeps the year in the call; it throws ArgumentOutOfRangeException
                // for a year outside 1 to 9999.
                int DaysInMonth = System.DateTime.DaysInMonth(year, (int)DateTimeUtilities.Month.March);
                // The end is the last millisecond of the day, 23:59:59.999, so a range check with
                // <= takes in the whole last day.
                return new System.DateTime(year, (int)DateTimeUtilities.Month.March, DaysInMonth, 23, 59, 59, 999);
            }
            else if (quarter == DateTimeUtilities.Quarter.Second)
            {
                int DaysInMonth = System.DateTime.DaysInMonth(year, (int)DateTimeUtilities.Month.June);
                return new System.DateTime(year, (int)DateTimeUtilities.Month.June, DaysInMonth, 23, 59, 59, 999);
            }
            else if (quarter == DateTimeUtilities.Quarter.Third)
            {
                int DaysInMonth = System.DateTime.DaysInMonth(year, (int)DateTimeUtilities.Month.September);
                return new System.DateTime(year, (int)DateTimeUtilities.Month.September, DaysInMonth, 23, 59, 59, 999);
            }

            int daysInMonth = System.DateTime.DaysInMonth(year, (int)DateTimeUtilities.Month.December);
            return new System.DateTime(year, (int)DateTimeUtilities.Month.December, daysInMonth, 23, 59, 59, 999);
        }

        /// <summary>
        /// Retrieves a <see cref="Quarter"/> from a <see cref="DateTime"/> object.
        /// </summary>
        /// <param name="dateTime">The DateTime from which to retrieve the quarter year.</param>
        /// <returns>A <see cref="Quarter"/> representative of the date and time provided.</returns>
        public static DateTimeUtilities.Quarter GetQuarter(DateTime dateTime)
        {
            // Months 1-3 map to First, 4-6 to Second, 7-9 to Third, and 10-12 to Fourth.
            if (dateTime.Month <= (int)DateTimeUtilities.Month.March)
            {
                return DateTimeUtilities.Quarter.First;
            }
            else if (dateTime.Month <= (int)DateTimeUtilities.Month.June)
            {
                return DateTimeUtilities.Quarter.Second;
            }
            else if (dateTime.Month <= (int)DateTimeUtilities.Month.September)
            {
                return DateTimeUtilities.Quarter.Third;
            }

            return DateTimeUtilities.Quarter.Fourth;
        }

        /// <summary>
        /// Retrieves a <see cref="DateTime"/> representing the start of a <see cref="Month" />.
        /// </summary>
        /// <param name="year">The year for which to retrieve the <see cref="DateTime" /> of the
        /// <param name="month">The <see cref="Month" /> within the specified year for which to retrieve the <see cref="DateTime" /> of the
        /// start of.</param>
        /// <returns>A <see cref="DateTime"/> object representing the start on the specified month.</returns>
        public static DateTime GetStartOfMonth(int year, DateTimeUtilities.Month month)
        {
            // The month is used as a number, so Unknown (0) makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new System.DateTime(year, (int)month, 1, 0, 0, 0);
        }

        /// <summary>
        /// Retrieves a <see cref="DateTime"/> representing the end of a <see cref="Month" />.
        /// </summary>
        /// <param name="year">The year for which to retrieve the <see cref="DateTime" /> of the
        /// <param name="month">The <see cref="Month" /> within the specified year for which to retrieve the <see cref="DateTime" /> of the
        /// end of.</param>
        /// <returns>A <see cref="DateTime"/> object representing the end on the specified month.</returns>
        public static DateTime GetEndOfMonth(int year, DateTimeUtilities.Month month)
        {
            // The day count comes from the calendar, so February gives 29 in a leap year and 28
            // otherwise.
            int daysInMonth = System.DateTime.DaysInMonth(year, (int)month);
            return new System.DateTime(year, (int)month, daysInMonth, 23, 59, 59, 999);
        }

        /// <summary>
        /// Retrieves the week of the year.
        /// </summary>
        /// <param name="date">The DateTime from which to retrieve the week of the year.</param>
        /// <returns>An <see cref="int" /> representing the number of the week given the DateTime.</returns>
        public static int GetWeek(DateTime date)
        {
            // The week starts on Monday, and week 1 is the first full Monday-to-Sunday week. Days
            // before that Monday count in the last week of the year before.
            System.DayOfWeek firstDayOfWeek = System.DayOfWeek.Monday;
            System.Globalization.CalendarWeekRule weekRule = System.Globalization.CalendarWeekRule.FirstFullWeek;
            // The calendar was taken from the culture of the thread that first touched this class,
            // not the culture of the calling thread.
            return DateTimeUtilities.m_Calendar.GetWeekOfYear(date, weekRule, firstDayOfWeek);
        }

        /// <summary>
        /// Gets the amount of days between a start and an end date.
        /// </summary>
        /// <param name="start">The <see cref="DateTime"/> object representing the start of the range to check for number of days.</param>
        /// <param name="end">The <see cref="DateTime"/> object representing the end of the range to check for number of days.</param>
        /// <returns>An <see cref="Int32"/> representing the number of days between the start and end date.</returns>
        public static int GetDayCount(DateTime start, DateTime end)
        {
            // Days is the whole-day part of the difference, so partial days are dropped: 1 Jan
            // 10:00 to 2 Jan 09:00 gives 0. If end is before start, the result is negative.
            return end.Subtract(start).Days;
        }

        /// <summary>
        /// Retrieves a <see cref="TimeSpan"/> object using the properties of the 
        /// <see cref="DateTimeUnit"/> that has more than one dimension.
        /// </summary>
        /// <param name="dateTimeUnit">The <see cref="DateTimeUnit"/> used to determine the
        /// measurement of the TimeSpan.</param>
        /// <param name="dateTimeInterval">The amount of the specific type of 
        /// <see cref="DateTimeUnit"/> to create a TimeSpan from.</param>
        /// <returns>A <see cref="TimeSpan"/> object that represents a range of time.</returns>
        public static TimeSpan GetTimeSpanFromDateTimeUnit(DateTimeUnit dateTimeUnit, double dateTimeInterval)
        {
            switch (dateTimeUnit)
            {
                case DateTimeUnit.Millisecond:
                    // Every case keeps the fraction of the interval: 2.9 seconds gives 2.9 seconds.
                    return System.TimeSpan.FromMilliseconds(dateTimeInterval);
                case DateTimeUnit.Second:
                    return System.TimeSpan.FromSeconds(dateTimeInterval);
                case DateTimeUnit.Minute:
                    return System.TimeSpan.FromMinutes(dateTimeInterval);
                case DateTimeUnit.Hour:
                    return System.TimeSpan.FromHours(dateTimeInterval);
                case DateTimeUnit.Day:
                    return System.TimeSpan.FromDays(dateTimeInterval);
                case DateTimeUnit.Week:
                    // 1.5 weeks becomes 10.5 days.
                    return System.TimeSpan.FromDays(dateTimeInterval * 7);
                default:
                    // Any unit without a case here, such as a combined unit, is rejected.
                    throw new ArgumentException(Properties.Resources.InvalidTimeSpanFromDateTimeUnit);
            }
        }

        /// <summary>
        /// Retrieves a <see cref="double"/> representing the <see cref="DateTimeUnit"/> that has more than one dimension.
        /// </summary>
        /// <param name="dateTimeUnit">The <see cref="DateTimeUnit"/> used to determine the
        /// measurement of the TimeSpan.</param>
        /// <param name="dateTimeInterval">The amount of the specific type of 
        /// <see cref="DateTimeUnit"/> to create a TimeSpan from.</param>
        /// <returns>A <see cref="double"/> representing the milliseconds elapsed.</returns>
        public static double GetTimerIntervalFromDateTimeUnit(DateTimeUnit dateTimeUnit, double dateTimeInterval)
        {
            switch (dateTimeUnit)
            {
                case DateTimeUnit.Millisecond:
                    return dateTimeInterval;
                case DateTimeUnit.Second:
                    // The result is in milliseconds and keeps fractions: 1.5 seconds gives 1500.
                    return dateTimeInterval * 1000;
                case DateTimeUnit.Minute:
                    return dateTimeInterval * 60000;
                case DateTimeUnit.Hour:
                    return dateTimeInterval * 3600000;
                case DateTimeUnit.Day:
                    // One day is 24 * 60 * 60 * 1000 = 86,400,000 ms.
                    return dateTimeInterval * 86400000;
                case DateTimeUnit.Week:
                    return dateTimeInterval * 604800000;
                default:
                    throw new ArgumentException(Properties.Resources.InvalidTimerIntervalFromDateTimeUnit);
            }
        }
    }
}
