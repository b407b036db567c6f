using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using PELMEDEX.Windows.Forms.ButtonPanel;

namespace SELDALIA.StellarResults.UnitTest
{
	[TestFixture()]
	public class ButtonPanelTest
	{
		/// <summary>
		/// A dialog's PropertyButtonPanel: Advanced stands at the left edge, the visible right
		/// buttons end at the right edge in their order, and a hidden button takes no place.
		/// </summary>
		[Test()]
		public void ButtonsStandAtTheEdgeTheirAlignmentNames()
		{
			using (Form form = new Form())
			{
				form.ClientSize = new Size(500, 100);
				PropertyButtonPanel panel = new PropertyButtonPanel();
				panel.AdvancedMenu = new ContextMenuStrip();
				panel.ShowAdvanced = true;
				panel.ShowApply = false;
				panel.Dock = DockStyle.Bottom;
				form.Controls.Add(panel);
				form.Show();

				Assert.AreEqual(6, panel.btnAdvanced.Left);
				Assert.AreEqual(panel.ClientSize.Width - 6, panel.btnCancel.Right);
				Assert.AreEqual(panel.btnHelp.Right + 6, panel.btnCancel.Left);
				Assert.AreEqual(panel.btnOK.Right + 6, panel.btnHelp.Left);
				form.Close();
			}
		}
	}
}
