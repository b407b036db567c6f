using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Converts between logical units (96 dpi) and device pixels, using the DPI that a control's
    /// graphics report for this display. The DPI is read once per process.
    /// </summary>
    internal static class DpiHelper
    {
        #region Private

        private const double LOGICAL_DPI = 96.0;

        private static double m_DeviceDpiX;
        private static double m_DeviceDpiY;
        private static bool m_IsInitialized;

        private static void Initialize()
        {
            if (m_IsInitialized)
            {
                return;
            }
            using (Control control = new Control())
            using (Graphics graphics = control.CreateGraphics())
            {
                m_DeviceDpiX = graphics.DpiX;
                m_DeviceDpiY = graphics.DpiY;
            }
            m_IsInitialized = true;
        }

        #endregion

        #region Public

        /// <summary>
        /// Gets whether the display's DPI differs from the logical 96 dpi.
        /// </summary>
        public static bool IsScalingRequired
        {
            get
            {
                Initialize();
                return m_DeviceDpiX != LOGICAL_DPI || m_DeviceDpiY != LOGICAL_DPI;
            }
        }

        /// <summary>
        /// Gets the horizontal factor from logical units to device pixels, e.g. 1.5 at 144 dpi.
        /// </summary>
        public static double LogicalToDeviceUnitsScalingFactorX
        {
            get
            {
                Initialize();
                return m_DeviceDpiX / LOGICAL_DPI;
            }
        }

        /// <summary>
        /// Gets the vertical factor from logical units to device pixels.
        /// </summary>
        public static double LogicalToDeviceUnitsScalingFactorY
        {
            get
            {
                Initialize();
                return m_DeviceDpiY / LOGICAL_DPI;
            }
        }

        /// <summary>
        /// Scales a logical width to device pixels, unrounded.
        /// </summary>
        public static double LogicalToDeviceUnitsX(int value)
        {
            return value * LogicalToDeviceUnitsScalingFactorX;
        }

        /// <summary>
        /// Scales a device width back to logical units, unrounded.
        /// </summary>
        public static double DeviceToLogicalUnitsX(int value)
        {
            return value / LogicalToDeviceUnitsScalingFactorX;
        }

        /// <summary>
        /// Scales a logical size to device pixels, rounding each side.
        /// </summary>
        public static Size LogicalToDeviceUnits(Size logicalSize)
        {
            return new Size((int)Math.Round(logicalSize.Width * LogicalToDeviceUnitsScalingFactorX),
                            (int)Math.Round(logicalSize.Height * LogicalToDeviceUnitsScalingFactorY));
        }

        /// <summary>
        /// Returns a new bitmap of the given size with the image drawn stretched into it.
        /// </summary>
        public static Bitmap CreateResizedBitmap(Image image, Size size)
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            return bitmap;
        }

        /// <summary>
        /// Returns the icon's image that best fits the given size.
        /// </summary>
        public static Icon ScaleIconToSize(Icon icon, Size size)
        {
            return new Icon(icon, size);
        }

        #endregion
    }
}
