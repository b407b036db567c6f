using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PELMEDEX.Interop.Windows.Forms
{
	/// <summary>
	/// The scroll messages a control receives when its scroll bars move.
	/// </summary>
	public static class AXWindowMessages
	{
		public const int WM_HSCROLL = 0x0114;
		public const int WM_VSCROLL = 0x0115;
	}

	/// <summary>
	/// Scroll queries on Windows Forms controls. On the .NET Framework they send the rich edit
	/// messages to the native control; under Mono, whose text boxes are drawn by Windows Forms
	/// itself, they read and move the text box's own scroll bars.
	/// </summary>
	public static class ControlExtensions
	{
		private const int WM_USER = 0x0400;
		private const int EM_GETSCROLLPOS = WM_USER + 221;
		private const int EM_SETSCROLLPOS = WM_USER + 222;

		private static readonly bool s_IsMono = Type.GetType("Mono.Runtime") != null;

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref POINT lParam);

		/// <summary>
		/// Returns whether the list shows a vertical scroll bar, that is whether its rows reach
		/// above or below its client area.
		/// </summary>
		public static bool HasVerticalScrollbar(this ListView listView)
		{
			if (!listView.Scrollable || listView.Items.Count == 0 || !listView.IsHandleCreated)
			{
				return false;
			}

			return listView.GetItemRect(0).Top < 0 ||
			       listView.GetItemRect(listView.Items.Count - 1).Bottom > listView.ClientSize.Height;
		}

		/// <summary>
		/// Returns how far, in pixels, the text box's content is scrolled to the left and up.
		/// </summary>
		public static POINT GetScrollPosition(Control control)
		{
			POINT position = new POINT();
			if (s_IsMono)
			{
				position.X = GetMonoScrollBarValue(control, "hscroll");
				position.Y = GetMonoScrollBarValue(control, "vscroll");
			}
			else
			{
				SendMessage(control.Handle, EM_GETSCROLLPOS, IntPtr.Zero, ref position);
			}
			return position;
		}

		/// <summary>
		/// Scrolls the text box's content to the given position, as far as its content reaches.
		/// </summary>
		public static void SetScrollPosition(Control control, POINT position)
		{
			if (s_IsMono)
			{
				SetMonoScrollBarValue(control, "hscroll", position.X);
				SetMonoScrollBarValue(control, "vscroll", position.Y);
			}
			else
			{
				SendMessage(control.Handle, EM_SETSCROLLPOS, IntPtr.Zero, ref position);
			}
		}

		/// <summary>
		/// Mono's text boxes keep their scroll bars in the TextBoxBase fields hscroll and vscroll.
		/// </summary>
		private static ScrollBar GetMonoScrollBar(Control control, string fieldName)
		{
			FieldInfo field = typeof(TextBoxBase).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic);
			return (control is TextBoxBase && field != null) ? field.GetValue(control) as ScrollBar : null;
		}

		private static int GetMonoScrollBarValue(Control control, string fieldName)
		{
			ScrollBar scrollBar = GetMonoScrollBar(control, fieldName);
			return scrollBar != null ? scrollBar.Value : 0;
		}

		private static void SetMonoScrollBarValue(Control control, string fieldName, int value)
		{
			ScrollBar scrollBar = GetMonoScrollBar(control, fieldName);
			if (scrollBar != null)
			{
				scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(value, scrollBar.Maximum));
			}
		}
	}
}
