/*
 * Checks that RequiredFieldLabel's inner asterisk label shows "*" while Required is true and is
 * empty otherwise, and that with AutoSize on the label's width is the asterisk's width plus the
 * measured text width.
 */
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest.WindowsForms
{
	[TestFixture()]
	public class RequiredFieldLabelTest
	{
		[Test()]
		public void TheAsteriskFollowsRequiredAndAutoSizeFitsBothParts()
		{
			using (RequiredFieldLabel label = new RequiredFieldLabel())
			{
				// The asterisk is a child control found by its name, and it shows "*" on a new
				// label.
				Label asterisk = (Label)label.Controls["_containedAsteriskLabel"];
				Assert.AreEqual("*", asterisk.Text);

				label.Required = false;
				Assert.AreEqual("", asterisk.Text);
				label.Required = true;
				Assert.AreEqual("*", asterisk.Text);

				label.AutoSize = true;
				label.Text = "Observatory name";
				int textWidth = TextRenderer.MeasureText("Observatory name", label.Font).Width;
				Assert.AreEqual(asterisk.Width + textWidth, label.Width);
			}
		}
	}
}
