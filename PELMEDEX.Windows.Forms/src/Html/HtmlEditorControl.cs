/*
 * Extends WebBrowser to filter key-down messages before the hosted browser handles them. Some Ctrl
 * shortcuts, F5, F7 and keys in the two custom filter lists bypass the browser's own handling.
 * Ctrl+Alt+E types a euro sign unless right Alt is held with an input language that supports
 * AltGr.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PELMEDEX.Interop.Windows;
using PELMEDEX.Globalization;

namespace PELMEDEX.Windows.Forms.Html
{
	[ComVisible(true)]
	public class HtmlEditorControl : WebBrowser
	{
		#region Constructors

		public HtmlEditorControl()
		{
			CustomKeysFilter = new List<Keys>();
			CustomControlKeysFilter = new List<Keys>();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Keys whose key-down bypasses the browser's handling under any modifiers; a null or empty
		/// list filters nothing.
		/// </summary>
		public List<Keys> CustomKeysFilter { get; set; }
		/// <summary>
		/// Like CustomKeysFilter, but checked only when Ctrl is the only modifier held.
		/// </summary>
		public List<Keys> CustomControlKeysFilter { get; set; }

		#endregion

		public override bool PreProcessMessage(ref Message msg)
		{
			bool customControlKey = false;
			bool customKeyFilter = false;
			if (msg.Msg == (int)WINDOWS_MESSAGE.WM_KEYDOWN)
			{
				// The key code is taken from the low 16 bits of WParam.
				Keys keyCode = (Keys)(msg.WParam.ToInt32() & 0xffff);

				// Exact match, so Ctrl+Shift or Ctrl+Alt skip this block; Ctrl+Alt+E goes on to
				// the euro check below.
				if (ModifierKeys == Keys.Control)
				{
					switch (keyCode)
					{
						case Keys.D:
						case Keys.E:
						case Keys.H:
						case Keys.I:
						case Keys.N:
						case Keys.O:
						case Keys.P:
						case Keys.R:
						case Keys.S:
						case Keys.T:
							// Returning false skips base.PreProcessMessage, so the browser does
							// not act on these shortcuts here and the message is dispatched
							// normally.
							return false;
					}
					customControlKey = IsInCustomFilter(CustomControlKeysFilter, keyCode);
					
				}

				if (ShouldInsertEuroSymbol(keyCode))
				{
					// Returning true marks the key as handled, so the E itself is not typed after
					// the euro sign.
					SendKeys.SendWait(_euroSymbol);
					return true;
				}

				switch (keyCode)
				{
					case Keys.F5:
					case Keys.F7:
						return false;
				}

				customKeyFilter = IsInCustomFilter(CustomKeysFilter, keyCode);
			}
			if (customKeyFilter || customControlKey)
			{
				return false;
			}
			return base.PreProcessMessage(ref msg);
		}

		private readonly string _euroSymbol = string.Format("{0}", Convert.ToChar(8364));

		private bool ShouldInsertEuroSymbol(Keys keyCode)
		{
			// Always insert the Euro symbol if the AltGr configuration is not supported by the current input language.  -or-
			// If ModifierKeys are Control+Alt.

			if (ModifierKeys == (Keys.Control | Keys.Alt) && keyCode == Keys.E)
			{
				// If right Alt is depressed, we may actually want an 'e'.
				if (IsKeyDepressed(Keys.RMenu) && InputLanguageHelper.CurrentInputLanguageSupportsAltGr)
				{
					return false;
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the key's state at the moment of the call through GetAsyncKeyState, not the state
		/// that came with the queued message.
		/// </summary>
		private bool IsKeyDepressed(Keys key)
		{
			// the most significant bit indicates if the key is depressed
			return ((Win32.GetAsyncKeyState((Int32)key) &0x8000) != 0);
		}

		private bool IsInCustomFilter(List<Keys> keyFilter, Keys keyCode)
		{
			if (null != keyFilter && keyFilter.Count > 0 && keyFilter.Contains(keyCode))
			{
				return true;
			}
			return false;
		}
	}
}
