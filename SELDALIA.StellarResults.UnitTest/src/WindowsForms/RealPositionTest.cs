using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class RealPositionTest
	{
		/// <summary>
		/// A form joined to a RealPosition the way the client's forms are, closed at one place
		/// and size, opens there again; the state goes through the configured persistence
		/// provider.
		/// </summary>
		[Test()]
		public void FormClosedAtOnePlaceReopensThere()
		{
			using (Container components = new Container())
			{
				Form form = CreateForm(components);
				form.Show();
				form.Bounds = new Rectangle(137, 91, 321, 234);
				form.Close();

				form = CreateForm(components);
				form.Show();
				Assert.AreEqual(new Rectangle(137, 91, 321, 234), form.Bounds);
				form.Close();
			}
		}

		private static Form CreateForm(IContainer components)
		{
			Form form = new Form();
			RealPosition realPosition = new RealPosition(components);
			realPosition.Parent = form;
			form.Name = "RealPositionTestForm";
			realPosition.SetRestoreLocation(form, true);
			return form;
		}
	}
}
