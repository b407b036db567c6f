using System;

namespace SELDALIA.StellarResults
{
    /// <summary>Encapsulation of view offset details used to shift the view of an object.</summary>
    public class ViewOffset
    {
		// private
		private int m_X;
		private int m_Y;
		private bool m_Visible;

        /// <summary>Gets or sets a value indicating whether the target position is visible.</summary>
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }

        /// <summary>Gets the x coordinate.</summary>
        public int X
        {
            get
            {
                return m_X;
            }
        }

        /// <summary>Gets the y coordinate.</summary>
        public int Y
        {
            get
            {
                return m_Y;
            }
        }

        /// <summary>Initializes a new instance of the <see cref="ViewOffset"/> class.</summary>
        public ViewOffset()
        {
        }

        /// <summary>Compute the offset of the object based upon the current observatory view.</summary>
        /// <param name="objectAltazimuth">The object altazimuth.</param>
        /// <param name="observatory">The observatory.</param>
        /// <param name="viewWidth">Width of the view.</param>
        public void ComputeOffset(Altazimuth objectAltazimuth, Observatory observatory, int viewWidth)
        {
            // The observatory must be non-null because its view position and angle are read here.
            ComputeOffset(objectAltazimuth, observatory.Altazimuth, observatory.ViewAngle, viewWidth);
        }

		/// <summary>Computes the offset.</summary>
		/// <param name="objectAltazimuth">The object altazimuth.</param>
		/// <param name="observatoryAltazimuth">The observatory altazimuth.</param>
		/// <param name="viewAngle">The view angle.</param>
		/// <param name="viewWidth">Width of the view.</param>
        public void ComputeOffset(Altazimuth objectAltazimuth, Altazimuth observatoryAltazimuth, double viewAngle, int viewWidth)
        {
			int xFactor = 1;
			int yFactor = 1;
			double altitudeDelta = 0;
        	double azimuthDelta = 0;
			double objectAltitude;
			double objectAzimuth;
			double viewAzimuth;
			double viewAltitude;

			objectAltitude = objectAltazimuth.Altitude;
			objectAzimuth = objectAltazimuth.Azimuth;
			viewAzimuth = observatoryAltazimuth.Azimuth;
			viewAltitude = observatoryAltazimuth.Altitude;

			// The sign is chosen here because the vertical distance passed to ComputeDeltas
			// carries no direction. An object below the view centre gets yFactor -1 so the offset
			// points down.
			if (objectAltitude < viewAltitude)
			{
				yFactor = -1;
			}

			// Which side the object lies on horizontally depends on whether it falls within the
			// 180 degrees clockwise of the view azimuth. Both branches give -1 when it falls
			// outside that half-circle. For a view at 90, an object at 200 gives +1 and one at 300
			// gives -1.
			if (viewAzimuth > 180)
			{
				if (objectAzimuth < viewAzimuth && objectAzimuth > viewAzimuth - 180)
				{
					xFactor = -1;
				}
			}
			else
			{
				if (!(objectAzimuth >= viewAzimuth && objectAzimuth <= viewAzimuth + 180))
				{
					xFactor = -1;
				}
			}

			AstronomicalCalculations.ComputeDeltas(viewAltitude, viewAzimuth, objectAltitude, objectAzimuth, viewAngle, out altitudeDelta, out azimuthDelta, out m_Visible);

			// A view angle whose sine is zero, such as 0 or 180, would divide by zero below. In
			// that case the object is placed at the centre, while the Visible value set by
			// ComputeDeltas is kept.
			if (viewAngle % 180 == 0)
			{
				m_X = 0;
				m_Y = 0;
				return;
			}

			// The offset is half the view width scaled by sin(delta)/sin(viewAngle). With width
			// 400, view angle 30 and delta 15, X = 200 * 0.2588 / 0.5, which truncates to 103.
			m_X = (int)(xFactor * viewWidth / 2 * Math.Sin(azimuthDelta * Math.PI / 180) / Math.Sin(viewAngle * Math.PI / 180));
			m_Y = (int)(yFactor * viewWidth / 2 * Math.Sin(altitudeDelta * Math.PI / 180) / Math.Sin(viewAngle * Math.PI / 180));
        }
    }
}
