/*
 * Checks that HighResolutionSettings scales a Large image to 32 pixels times ScaleFactor, rounded,
 * and that GetPreferedImageSize gives that same size. It also checks that IsHighDpi means a factor
 * other than 1, and that an undefined ImageSize throws.
 */
using System;
using System.Drawing;
using NUnit.Framework;
using PELMEDEX.ResourcesCommon.Enumerated;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class HighResolutionSettingsTest
	{
		[Test()]
		public void ImagesScaleToTheSizeForTheDisplay()
		{
			HighResolutionSettings settings = new HighResolutionSettings();
			// At a factor of 1.5, for example, this is 48.
			int large = (int)Math.Round(32 * settings.ScaleFactor);
			using (Bitmap source = new Bitmap(10, 10))
			using (Image scaled = settings.ScaleImage(source, ImageSize.Large))
			{
				Assert.AreEqual(new Size(large, large), scaled.Size);
			}
			Assert.AreEqual(new Size(large, large), settings.GetPreferedImageSize(ImageSize.Large));
			Assert.AreEqual(settings.ScaleFactor != 1.0, settings.IsHighDpi);
			Assert.Throws<ArgumentOutOfRangeException>(() => settings.GetPreferedImageSize((ImageSize)9));
		}
	}
}
