/*
 * Draws tool strip arrows as small filled triangles whose size follows the system DPI scale. The
 * offsets are static and scaled once, lazily, on the first arrow render through
 * HighResolutionSettings.Scale; after that every renderer instance reuses them. Drop-down items
 * get an arrow color chosen by their Enabled state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    public class ToolStripHighDpiRenderer : ToolStripProfessionalRenderer
    {
        private static int OFFSET_2PIXELS = 2;
        private static int OFFSET_4PIXELS = 4;

        private static int _Offset2X = OFFSET_2PIXELS;
        private static int _Offset2Y = OFFSET_2PIXELS;
        private static int _Offset4Y = OFFSET_4PIXELS;
        /// <summary>
        /// Set once the static offsets are scaled, so the scaling runs only once for all instances.
        /// </summary>
        private static bool _IsScalingInitialized;

        private static void ScaleArrowOffsetsIfNeeded()
        {
            if (_IsScalingInitialized)
            {
                return;
            }

            HighResolutionSettings hrs = new HighResolutionSettings();

            // Math.Round rounds half to even: at a 1.25 factor, Scale(2) gives 2.5, which becomes
            // 2, and Scale(4) gives 5.
            _Offset2X = Round(hrs.Scale(OFFSET_2PIXELS));
            _Offset2Y = Round(hrs.Scale(OFFSET_2PIXELS));
            _Offset4Y = Round(hrs.Scale(OFFSET_4PIXELS));

            _IsScalingInitialized = true;
        }

        private static int Round(double number)
        {
            return (int)Math.Round(number);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            // Insert disabled option
            ToolStripItem item = e.Item;

            if (item is ToolStripDropDownItem)
            {
                // Only drop-down items are recolored; other items keep the ArrowColor they were
                // passed.
                e.ArrowColor = item.Enabled ? SystemColors.ControlText : SystemColors.ControlDark;
            }

            // Get graphics and required rectangle info
            Graphics g = e.Graphics;
            Rectangle r = e.ArrowRectangle;

            // Draw arrow
            using (Brush brush = new SolidBrush(e.ArrowColor))
            {
                // Integer division truncates, so an odd width puts the middle half a pixel left of
                // the true center.
                Point middle = new Point(r.Left + (r.Width/2), r.Top + (r.Height/2));
                // Must run before the points are built, so even the first arrow uses the scaled
                // offsets.
                ScaleArrowOffsetsIfNeeded();
                Point[] points;
                switch (e.Direction)
                {
                    case ArrowDirection.Right:
                        // With unscaled offsets and middle (10,10), the points are (8,6), (8,14)
                        // and (12,10): a back edge with its tip to the right.
                        points = new[]
                                     {
                                         new Point(middle.X - _Offset2X, middle.Y - _Offset4Y),
                                         new Point(middle.X - _Offset2X, middle.Y + _Offset4Y),
                                         new Point(middle.X + _Offset2X + 0, middle.Y + 0)
                                     };
                        break;
                    case ArrowDirection.Left:
                        points = new[]
                                     {
                                         new Point(middle.X + _Offset2X, middle.Y - _Offset4Y),
                                         new Point(middle.X + _Offset2X, middle.Y + _Offset4Y),
                                         new Point(middle.X - _Offset2X, middle.Y + 0)
                                     };
                        break;
                    case ArrowDirection.Up:
                        // Up and down arrows use fixed one-pixel nudges that do not scale with
                        // DPI.
                        points = new[]
                                     {
                                         new Point(middle.X - _Offset2X, middle.Y + 1),
                                         new Point(middle.X + _Offset2X + 1, middle.Y + 1),
                                         new Point(middle.X + 0, middle.Y - _Offset2Y)
                                     };
                        break;
                    // Down and any other direction fall here.
                    default:
                        points = new[]
                                     {
                                         new Point(middle.X - _Offset2X, middle.Y - 1),
                                         new Point(middle.X + _Offset2X + 1, middle.Y - 1),
                                         new Point(middle.X + 0, middle.Y + _Offset2Y)
                                     };
                        break;
                }
                g.FillPolygon(brush, points);
            }
        }
    }
}
