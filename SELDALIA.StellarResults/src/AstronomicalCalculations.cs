using System;

using PELMEDEX;

using PELMEDEX.GIS;
using System.Drawing;

namespace SELDALIA.StellarResults
{
	/// <summary>
	/// Stateless; every method works only from its arguments.
	/// </summary>
	public class AstronomicalCalculations
	{
		/// <summary>
		/// Called from the dates function to convert a calendar date to a Julian date.
		/// </summary>
		/// <param name="dt">A <see cref="System.DateTime"/>.</param>
		/// <returns>A <see cref="Double"/>.</returns>
		public static double ConvertDateToJulian(DateTime dt)
		{
			double rJulianDate;

			int inYear = dt.Year;
			int inMonth = dt.Month;
			int inDay = dt.Day;
			int inHour = dt.Hour;
			int inMinute = dt.Minute;
			int inSecond = dt.Second;

			int ja = 0;
			int jy = 0;
			int jm = 0;
			int jul = 0;

			jm = inMonth;
			jy = inYear;
			if (jm <= 2)
			{
				jy = jy - 1;
				jm = jm + 12;
			}
			// Dates before 15 Oct 1582 get no Gregorian leap-day correction (ja = 0).
			if ((inYear < 1582) || (inYear == 1582 && (inMonth < 10 || (inMonth == 10 && inDay < 15))))
				ja = 0;
			else
			{
				// Example: for jy = 2000, jul = 20 and ja = 2 - 20 + 5 = -13.
				jul = jy / 100;
				ja = 2 - jul + (jul / 4);
			}

			// The 1524.5 offset puts the result at midnight, since Julian days start at noon; for
			// 1 Jan 2000 00:00 this gives 2451544.5.
			rJulianDate = (long)(365.25 * (jy + 4716)) + (int)(30.6001 * (jm + 1)) + inDay + ja - 1524.5;
			// Only whole seconds are used; the DateTime's milliseconds are dropped.
			rJulianDate += (1.0 * (inSecond + 60.0 * (inMinute + 60.0 * inHour)) / 86400.0);

			return rJulianDate;
		}
		/// <summary>
		/// This function converts a Julian date to a calendar date.
		/// </summary>
		/// <param name="jd">A Julian date to convert.
		/// </param>
		/// <returns>A <see cref="System.DateTime"/>.</returns>
		/// <remarks>
		/// Algorithm from the book Numerical Recipes in FORTRAN 77: The Art of Scientific Computing, Volume 1
		/// (ISBN 0-521-43064-X)
		/// </remarks>
		public static DateTime ConvertJulianToDate(double jd)
		{
			// Julian days start at noon, so adding 0.5 makes the fraction count from midnight.
			jd = jd + 0.5;            // Astronomical to civil 

			// igreg is the last valid date with the Julian calendar
			int year, month, day, hour, minute, second; // Integer output variables 
			double igreg = 2299161;

			double ja = Math.Floor(jd);
			double jb, jc, jd2, je, jf;

			// Below 2299161 the Julian calendar applies and no century correction is made.
			if (ja < igreg)
				jb = ja;
			else
			{
				double alpha = Math.Floor((ja - 1867216.25) / 36524.25);
				jb = ja + 1 + alpha - Math.Floor(alpha / 4);
			}

			jc = jb + 1524;
			jd2 = Math.Floor((jc - 122.1) / 365.25);
			je = Math.Floor(365.25 * jd2);
			jf = Math.Floor((jc - je) / 30.6001);

			day = (int)(jc - je - Math.Floor(30.6001 * jf) + jd - ja);
			month = (int)(jf < 14 ? jf - 1 : jf - 13);
			year = (int)(month > 2 ? jd2 - 4716 : jd2 - 4715);

			jd -= ja;
			// The added 0.5 rounds to the nearest second; a fraction just under one day gives hour
			// 24, which DateTime rejects.
			double dblSecond = jd * 86400.0 + 0.5;

			hour = (int)(dblSecond / 3600L);
			minute = (int)((dblSecond / 60L) % 60L);
			second = (int)(dblSecond % 60L);

			// The result has DateTimeKind.Unspecified.
			return new DateTime(year, month, day, hour, minute, second);
		}
		/// <summary>
		/// This function computes the Greenwich Mean Sidereal Time.
		/// </summary>
		/// <param name="dtGMT">The Greenwich Mean Time to compute from.
		/// </param>
		/// <returns>The Sidereal Time of the plantet, in degrees from 0 to 360.</returns>
		/// <remarks>
		/// It uses the equation governed by the
		/// IERS(International Earth Rotation Service): a sidereal day lasts 23.934 hours.
		/// </remarks>
		public static double ComputeSiderealTimeGMT ( DateTime dtGMT )
		{
			return ComputeSiderealTimeGMT(ConvertDateToJulian(dtGMT));
		}
		public static double ComputeSiderealTimeGMT(double jdGMT)
		{
			// Counted from J2000.0 (2451545.0, 1 Jan 2000 12:00 UT), when it stood at 280.46 degrees.
			double sidTime = (280.46061837 + 360.98564736629 * (jdGMT - 2451545.0)) % 360;
			return sidTime < 0 ? sidTime + 360 : sidTime;
		}
		/// <summary>
		/// This method computes the Local Sidereal Time.
		/// </summary>
		/// <param name="dtLocal">Local <see cref="System.DateTime"/>.</param>
		/// <param name="lg">Longitude, in degrees, where the observatory is situated.
		/// </param>
		/// <returns>
		/// Returns the Local Sidereal Time at the moment, in degrees. This value
		/// varies with every four minutes.
		/// </returns>
		public static double ComputeSiderealTimeLocal(DateTime dtLocal, double lg)
		{
			// ToUniversalTime treats an Unspecified-kind value as local time.
			DateTime dtGMT = dtLocal.ToUniversalTime();
			return ComputeSiderealTimeLocal(ConvertDateToJulian(dtGMT), lg);
		}
		/// <summary>
		/// Computes the local siderial Time.
		/// </summary>
		/// <param name="jdGMT"></param>
		/// <param name="lg"></param>
		/// <returns></returns>
		public static double ComputeSiderealTimeLocal(double jdGMT, double lg)
		{
			double sidTime = ComputeSiderealTimeGMT(jdGMT);

			// East longitudes are positive: lg = 90 adds 90 degrees to the sidereal value.
			double LMST = (sidTime + lg) % 360;
			return LMST < 0 ? LMST + 360 : LMST;
		}

		/// <summary>
		/// This function takes a star placed at some constant position in the sky
		/// (expressed in RightAscension and Declination) and some reference frame
		/// (there can be many possibilities) and transforms the star postion given
		/// with respect to a Greenwich Observer to a frame centered with respect
		/// to the local observer.
		/// </summary>
		/// <param name="astronomicalObject">Star under given position.
		/// </param>
		/// <param name="observatory">Location of the observer.
		/// </param>
		/// <param name="dateTime">A <see cref="System.DateTime">DateTime</see> object that may be varying.
		/// </param>
		public static Coordinates LocateStellarObject(AstronomicalObject astronomicalObject, Observatory observatory, DateTime dateTime)
		{
			double lLST, lRA, lHA, lDECR, lDEC;
			PELMEDEX.GIS.Coordinates coordinates = new Coordinates( 0, 0 );

			lLST = ComputeSiderealTimeLocal(dateTime, observatory.Coordinates.Longitude);
			lRA = astronomicalObject.Position.RightAscension;
			// Hour angle is local sidereal value minus right ascension, in whatever units those
			// two share.
			lHA = lLST - lRA;
			coordinates.Longitude = lHA;

			lDEC = astronomicalObject.Position.Declination;
			// Latitude of the result is declination less the observatory latitude.
			lDECR = lDEC - observatory.Coordinates.Latitude;
			coordinates.Latitude = lDECR;

			return coordinates;
		}
		public static Point LocateObjectInView(AstronomicalObject astronomicalObject, Observatory observatory, DateTime dateTime,
			int radius)
		{
			Coordinates location = LocateStellarObject(astronomicalObject, observatory, dateTime);
			Coordinates adjustedLocation = new Coordinates();
			// Offsets the star by the telescope pointing so the result is relative to the view
			// centre.
			adjustedLocation.Longitude = location.Longitude - observatory.Altazimuth.Azimuth;
			adjustedLocation.Latitude = location.Latitude - observatory.Altazimuth.Altitude;

			// Sine of the offset over sine of the view angle scales the point so an offset equal
			// to ViewAngle lands at distance radius; a ViewAngle of 0 divides by zero.
			return new Point(0, 0)
			{
				X = (int)(radius * Math.Sin(adjustedLocation.Longitude * Math.PI / 180) / Math.Sin(observatory.ViewAngle * Math.PI / 180)),
				Y = (int)(radius * Math.Sin(adjustedLocation.Latitude * Math.PI / 180) / Math.Sin(observatory.ViewAngle * Math.PI / 180))
			};
		}
		/// <summary>
		/// Computes the altitude and the azimuth (from north through east) at which an observatory
		/// sees an object.
		/// </summary>
		/// <param name="astronomicalObject">The object; its right ascension and declination in degrees.</param>
		/// <param name="observatory">The observatory; its latitude and longitude in degrees.</param>
		/// <param name="observationType">
		/// How time acts: Astronomic shows the real sky at nowUtc; FixedEarth keeps the sky as it
		/// was at startUtc and RotatingEarth turns it to nowUtc, and in both an Orbital object's
		/// right ascension moves by its Speed, in degrees an hour, since startUtc.
		/// </param>
		/// <param name="nowUtc">The simulated time (UTC).</param>
		/// <param name="startUtc">The start of the simulation (UTC).</param>
		/// <returns>The altitude and azimuth, in degrees.</returns>
		public static Altazimuth ComputeAzimuthAngle(AstronomicalObject astronomicalObject, Observatory observatory,
			ObservationType observationType, DateTime nowUtc, DateTime startUtc)
		{
			double rightAscension = astronomicalObject.Position.RightAscension;
			DateTime skyUtc = nowUtc;

			if (observationType != ObservationType.Astronomic && astronomicalObject.PositionType == PositionType.Orbital)
			{
				rightAscension += astronomicalObject.Speed * (nowUtc - startUtc).TotalHours;
			}
			if (observationType == ObservationType.FixedEarth)
			{
				skyUtc = startUtc;
			}

			double hourAngle = (ComputeSiderealTimeLocal(ConvertDateToJulian(skyUtc), observatory.Coordinates.Longitude) - rightAscension) * Math.PI / 180;
			double declination = astronomicalObject.Position.Declination * Math.PI / 180;
			double latitude = observatory.Coordinates.Latitude * Math.PI / 180;

			double altitude = Math.Asin(Math.Sin(declination) * Math.Sin(latitude) + Math.Cos(declination) * Math.Cos(latitude) * Math.Cos(hourAngle));
			double azimuth = Math.Atan2(-Math.Sin(hourAngle) * Math.Cos(declination),
				Math.Sin(declination) * Math.Cos(latitude) - Math.Cos(declination) * Math.Sin(latitude) * Math.Cos(hourAngle)) * 180 / Math.PI;

			return new Altazimuth(altitude * 180 / Math.PI, azimuth < 0 ? azimuth + 360 : azimuth);
		}
		/// <summary>
		/// Computes how far, in degrees, an object lies from the centre of a view, and whether it
		/// is seen in it.
		/// </summary>
		/// <param name="viewAltitude">The altitude of the centre of the view.</param>
		/// <param name="viewAzimuth">The azimuth of the centre of the view.</param>
		/// <param name="objectAltitude">The altitude of the object.</param>
		/// <param name="objectAzimuth">The azimuth of the object.</param>
		/// <param name="viewAngle">The degrees from the centre of the view to its edge.</param>
		/// <param name="altitudeDelta">The altitude distance, without its sign.</param>
		/// <param name="azimuthDelta">The azimuth distance the shorter way round, 0 to 180.</param>
		/// <param name="visible">True when the object is above the horizon and falls within the
		/// circle that ViewOffset draws the view in.</param>
		public static void ComputeDeltas(double viewAltitude, double viewAzimuth, double objectAltitude, double objectAzimuth,
			double viewAngle, out double altitudeDelta, out double azimuthDelta, out bool visible)
		{
			altitudeDelta = Math.Abs(objectAltitude - viewAltitude);
			azimuthDelta = Math.Abs(objectAzimuth - viewAzimuth) % 360;
			if (azimuthDelta > 180)
			{
				azimuthDelta = 360 - azimuthDelta;
			}

			// ViewOffset places the object at sin(delta) / sin(viewAngle) of the view's radius on
			// each axis.
			double x = Math.Sin(azimuthDelta * Math.PI / 180);
			double y = Math.Sin(altitudeDelta * Math.PI / 180);
			double edge = Math.Sin(viewAngle * Math.PI / 180);
			visible = objectAltitude >= 0 && altitudeDelta <= 90 && azimuthDelta <= 90 && x * x + y * y <= edge * edge;
		}
	}
}
