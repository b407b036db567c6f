using System.Drawing;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.FilterDataGridView
{
	/// <summary>
	/// A combo box that can be made read-only: it then shows the read-only colours and ignores the
	/// keyboard, mouse clicks and the mouse wheel, so its selection changes only through code.
	/// </summary>
	public class ExtendedComboBox : ComboBox
	{
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONDBLCLK = 0x0203;
		private const int WM_MOUSEWHEEL = 0x020A;

		private bool m_ReadOnly;
		private Color m_ReadOnlyBackColor = SystemColors.Control;
		private Color m_ReadOnlyForeColor = SystemColors.WindowText;
		private Color m_EditableBackColor;
		private Color m_EditableForeColor;

		/// <summary>
		/// Gets or sets whether the user can change the selection.
		/// </summary>
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set
			{
				if (m_ReadOnly == value)
				{
					return;
				}
				if (value)
				{
					m_EditableBackColor = BackColor;
					m_EditableForeColor = ForeColor;
					BackColor = m_ReadOnlyBackColor;
					ForeColor = m_ReadOnlyForeColor;
				}
				else
				{
					BackColor = m_EditableBackColor;
					ForeColor = m_EditableForeColor;
				}
				m_ReadOnly = value;
			}
		}

		/// <summary>
		/// Gets or sets the background colour while read-only.
		/// </summary>
		public Color ReadOnlyBackColor
		{
			get { return m_ReadOnlyBackColor; }
			set
			{
				m_ReadOnlyBackColor = value;
				if (m_ReadOnly)
				{
					BackColor = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the text colour while read-only.
		/// </summary>
		public Color ReadOnlyForeColor
		{
			get { return m_ReadOnlyForeColor; }
			set
			{
				m_ReadOnlyForeColor = value;
				if (m_ReadOnly)
				{
					ForeColor = value;
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (m_ReadOnly)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			base.OnKeyDown(e);
		}

		protected override void WndProc(ref Message m)
		{
			if (m_ReadOnly && (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK || m.Msg == WM_MOUSEWHEEL))
			{
				return;
			}
			base.WndProc(ref m);
		}
	}
}
