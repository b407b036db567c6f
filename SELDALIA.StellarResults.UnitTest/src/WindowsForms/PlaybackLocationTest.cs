/*
 * These tests paint a PlaybackLocation into a bitmap and click on it like a user, through a
 * subclass that calls the protected mouse handlers. NewLocation builds a fresh 200-pixel bar with
 * Maximum 1000 and one "Transit" annotation from 250 to 500. Tests change its limits, colours or
 * Value first, then check pixels, the annotation found at a point, or the Value a click leaves.
 */
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.Audio;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class PlaybackLocationTest
	{
		/// <summary>
		/// A playback bar the test can click as a user would.
		/// </summary>
		private class ClickableLocation : PlaybackLocation
		{
			public void ClickAt(int x)
			{
				// Mouse down and then up at the middle of the height make one full click.
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, Height / 2, 0);
				OnMouseDown(e);
				OnMouseUp(e);
			}
		}

		private static ClickableLocation NewLocation()
		{
			ClickableLocation location = new ClickableLocation();
			location.Size = new Size(200, 20);
			location.Maximum = 1000;
			location.Annotations.Add(new Annotation { StartValue = 250, EndValue = 500, Text = "Transit" });
			return location;
		}

		[Test()]
		public void AnnotationsArePaintedAndFoundUnderThePointer()
		{
			using (ClickableLocation location = NewLocation())
			using (Bitmap bitmap = new Bitmap(200, 20))
			{
				Annotation transit = location.Annotations[0];
				// At x 52 both forms of the call find Transit, while at x 90 only the call passing
				// true does.
				Assert.AreSame(transit, location.GetAnnotationAtPoint(new Point(52, 10), false));
				Assert.IsNull(location.GetAnnotationAtPoint(new Point(90, 10), false));
				Assert.AreSame(transit, location.GetAnnotationAtPoint(new Point(90, 10), true));

				location.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 20));
				// Pixel 80 lies in the painted annotation and shows its fill colour; pixel 120
				// lies past it.
				Assert.AreEqual(Color.FromArgb(255, 224, 134).ToArgb(), bitmap.GetPixel(80, 10).ToArgb());
				Assert.AreNotEqual(Color.FromArgb(255, 224, 134).ToArgb(), bitmap.GetPixel(120, 10).ToArgb());
			}
		}

		[Test()]
		public void ColoursSetAfterSizingArePainted()
		{
			using (ClickableLocation location = NewLocation())
			using (Bitmap bitmap = new Bitmap(200, 20))
			{
				// The colours are set after the size and Value, and the bitmap must show them, not
				// the colours in use when sizing.
				location.Value = 1000;
				location.StartColor = location.EndColor = Color.Red;
				location.AnnotationStartColor = location.AnnotationEndColor = Color.Blue;

				location.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 20));
				Assert.AreEqual(Color.Red.ToArgb(), bitmap.GetPixel(20, 10).ToArgb());
				Assert.AreEqual(Color.Blue.ToArgb(), bitmap.GetPixel(80, 10).ToArgb());
			}
		}

		[Test()]
		public void AClickNearAnAnnotationSnapsToItsStart()
		{
			using (ClickableLocation location = NewLocation())
			{
				// 200 to 1000 over 200 pixels: 4 a pixel, counted from Minimum.
				location.Minimum = 200;
				int changes = 0;
				location.ValueChanged += delegate { changes++; };

				// x 14 gives 200 + 14 × 4 = 256, which lies near the start at 250 and snaps to it.
				location.ClickAt(14);
				Assert.AreEqual(250, location.Value);
				// x 40 gives 200 + 40 × 4 = 360, which is not near the annotation's start, so it
				// stays 360.
				location.ClickAt(40);
				Assert.AreEqual(360, location.Value);
				// Each click raises ValueChanged once.
				Assert.AreEqual(2, changes);
			}
		}

		[Test()]
		public void MinimumAboveMaximumIsRefused()
		{
			using (PlaybackLocation location = new PlaybackLocation())
			{
				Assert.Throws<System.ArgumentOutOfRangeException>(() => location.Minimum = 101);
				Assert.Throws<System.ArgumentOutOfRangeException>(() => location.Maximum = -1);
			}
		}
	}
}
