using System;
using System.Collections.Generic;
using System.Drawing;

using PELMEDEX;
using PELMEDEX.GIS;

namespace SELDALIA.StellarResults.Drawing
{
	/// <summary>
	/// Provides utilies surrounding Drawing objects.
	/// </summary>
	public static class DrawingUtilities
	{
		/// <summary>
		/// Gets the grid of points with the given size and divisions.
		/// </summary>
		/// <param name="size">Size indicates the numeric size of the grid. It is assumed the grid is a square.</param>
		public static Rectangle[] GetGridPoints(int size, int divisions)
		{
			List<Rectangle> points = new List<Rectangle>();

			// divisions is clamped to 1 to 100 so the division below cannot divide by zero.
			const int MAX_NUMBER_OF_DIVISIONS = 100;
			if (divisions > MAX_NUMBER_OF_DIVISIONS)
			{
				divisions = MAX_NUMBER_OF_DIVISIONS;
			}
			if (divisions < 1)
			{
				divisions = 1;
			}

			int intervalSize = size / divisions;
			// A minimum interval of 1 keeps the loops moving when size is smaller than divisions.
			if (intervalSize < 1)
			{
				intervalSize = 1;
			}

			// Starting at 1 offsets cells by a pixel; a size of 1 or less yields an empty array.
			// Example: size 100, divisions 10 gives 100 cells of 10 by 10.
			for (int i = 1; i < size; i += intervalSize)
			{
				for (int j = 1; j < size; j += intervalSize)
				{
					points.Add(new Rectangle(i, j, intervalSize, intervalSize));
				}
			}

			return points.ToArray();
		}
		/// <summary>
		/// Converts the coordinates to a drawable point.
		/// </summary>
		/// <param name="coordinates">Coordinates to convert.</param>
		/// <returns></returns>
		public static Point ConvertCoordinatesToPoint(Coordinates coordinates, decimal radius)
		{
			// The radius is the pixel scale: a point at 90 degrees lands at radius pixels.
			return new Point
			{
				X = (int)((double)radius * Math.Sin(coordinates.Longitude * Math.PI / 180)),
				Y = (int)((double)radius * Math.Sin(coordinates.Latitude * Math.PI / 180))
			};
		}
	}
}
