using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PELMEDEX.Interop.Windows
{
	/// <summary>
	/// A point in client pixels, laid out as the Win32 POINT structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int X;
		public int Y;
	}

	/// <summary>
	/// The window messages that controls handle in their window procedure.
	/// </summary>
	public enum WINDOWS_MESSAGE
	{
		WM_PAINT = 0x000F,
		WM_KEYDOWN = 0x0100,
		WM_KEYUP = 0x0101,
		WM_CHAR = 0x0102,
		WM_MBUTTONDBLCLK = 0x0209
	}

	/// <summary>
	/// The window and keyboard state queries of the Win32 API, answered through Windows Forms so
	/// that they work wherever Windows Forms runs, Mono included.
	/// </summary>
	public static class Win32
	{
		/// <summary>
		/// The bit that <see cref="GetKeyState"/> sets while a key is down.
		/// </summary>
		private const short KEY_DOWN = unchecked((short)0xFF80);

		/// <summary>
		/// Returns the handle of the window of this application that the user works in: the
		/// active form, or where no window manager tells which form is active, the form that holds
		/// the keyboard focus. Returns IntPtr.Zero when another application is in front.
		/// </summary>
		public static IntPtr GetForegroundWindow()
		{
			Form foreground = Form.ActiveForm;
			if (foreground == null)
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.ContainsFocus)
					{
						foreground = form;
						break;
					}
				}
			}
			return foreground != null ? foreground.Handle : IntPtr.Zero;
		}

		/// <summary>
		/// Returns the state of a modifier key (Control, Shift or Alt) as Win32 does: the high
		/// bits are set while the key is down, and 0 is returned while it is up.
		/// </summary>
		/// <param name="virtualKey">The virtual key code, for example (uint)Keys.ControlKey.</param>
		public static short GetKeyState(uint virtualKey)
		{
			Keys modifier;
			switch ((Keys)virtualKey)
			{
				case Keys.ControlKey:
				case Keys.LControlKey:
				case Keys.RControlKey:
					modifier = Keys.Control;
					break;
				case Keys.ShiftKey:
				case Keys.LShiftKey:
				case Keys.RShiftKey:
					modifier = Keys.Shift;
					break;
				case Keys.Menu:
				case Keys.LMenu:
				case Keys.RMenu:
					modifier = Keys.Alt;
					break;
				default:
					return 0;
			}

			return (Control.ModifierKeys & modifier) != 0 ? KEY_DOWN : (short)0;
		}
	}
}
