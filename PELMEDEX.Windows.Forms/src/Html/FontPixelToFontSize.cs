/*
 * Binds a toolbar combo box to the editor's FontSize command and translates between the point
 * sizes shown in the combo box and the HTML font sizes 1 to 7 that the command uses. When the user
 * picks a size, it is recorded in an MRU list, applied, and the MRU is saved. UpdateState selects
 * the size that matches the document's current value. _Interlocked keeps selection changes made by
 * this code from being treated as picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;

namespace PELMEDEX.Windows.Forms.Html
{
	class FontPixelToFontSize : HTMLCommandToolStripControl
	{
		#region Fields
		private const int DEFAULT_PIXEL_TO_FONT = 12;
		private const uint OLECMDID_ZOOM = 19;

		private readonly ToolStripComboBox _ToolStripComboBox;
		/// <summary>
		/// Keys are the point sizes listed in the combo box and values are HTML font sizes 1 to 7,
		/// so 12 maps to 3 and 36 to 7.
		/// </summary>
		private readonly Dictionary<int, int> _FontSizes;
		private readonly HtmlEditor _HTMLEditor;
		private readonly IMRUList< string > _fontSizeMru;

		private bool _Interlocked;
		private bool _isDisposed;

		#endregion
		#region Constructors
		public FontPixelToFontSize(HtmlEditor htmlEditor, ToolStripComboBox toolStripComboBox, IMRUList< string > fontSizeMru)
			: base(htmlEditor, toolStripComboBox, "FontSize", false, false)
		{
			Guard.ArgumentNotNull(toolStripComboBox, "toolStripComboBox");
			Guard.ArgumentNotNull(fontSizeMru, "fontSizeMru");

			_ToolStripComboBox = toolStripComboBox;
			_HTMLEditor = htmlEditor;

			_FontSizes = new Dictionary<int, int>
							 {
								 {8, 1},
								 {10, 2},
								 {DEFAULT_PIXEL_TO_FONT, 3},
								 {14, 4},
								 {18, 5},
								 {24, 6},
								 {36, 7},
							 };

			_fontSizeMru = fontSizeMru;
			_fontSizeMru.OnListChanged += _fontSizeMru_OnListChanged;
			_fontSizeMru.Load();

			InitializeFontSizeControl();
		}
		#endregion

		/// <summary>
		/// Reverse lookup from an HTML size to a point size: 3 returns 12, and any value outside 1
		/// to 7 returns -1.
		/// </summary>
		private int FindFontSizeByPixel(int value)
		{
			foreach (var fontSize in _FontSizes)
			{
				if (value.Equals(fontSize.Value))
				{
					return fontSize.Key;
				}
			}
			return -1;
		}

		public override void UpdateState()
		{
			try
			{
				_Interlocked = true;
				IHTMLDocument2 document;
				TryGetDocument(out document);
				if (null != document)
				{
					if (document.readyState == "complete")
					{
						// A null value returns at once; the finally block still calls
						// base.UpdateState and clears the flag.
						var selectedPixelFontSize = document.queryCommandValue("FontSize");
						if (selectedPixelFontSize == null)
						{
							return;
						}

						if (!string.IsNullOrEmpty(selectedPixelFontSize.ToString()))
						{
							// A value that is not a number throws FormatException, which the catch
							// below logs.
							int actualFontValue = FindFontSizeByPixel(Convert.ToInt32(selectedPixelFontSize.ToString()));
							if (actualFontValue != -1)
							{
								int itemIndex = _ToolStripComboBox.FindStringExact(actualFontValue.ToString(), 0);
								if (itemIndex != -1)
								{
									_ToolStripComboBox.SelectedIndex = itemIndex;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				TraceTopics.HTMLEditor.exception(ex);
			}
			finally
			{
				base.UpdateState();
				_Interlocked = false;
			}

		}

		public int CurrentFontPixelSize
		{
			get
			{
				// Empty text counts as 12, so the getter then returns 3.
				int enteredValue = string.IsNullOrEmpty(_ToolStripComboBox.Text)
									? DEFAULT_PIXEL_TO_FONT
									: Convert.ToInt32(_ToolStripComboBox.Text);
				if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
				{
					// Text "18" returns 5. Text that is not one of the seven listed point sizes
					// throws KeyNotFoundException, and text that is not a number throws
					// FormatException.
					return _FontSizes[enteredValue];
				}
				else
				{
					return 0;
				}
			}
			set
			{
				// A point size is shown as given; an HTML size from 1 to 7 is shown as its point
				// size.
				int actualFontValue = _FontSizes.ContainsKey(value) ? value : FindFontSizeByPixel(value);
				// Example: 5 is not a key, so FindFontSizeByPixel gives 18 and the box shows 18. 9
				// is neither a key nor in 1 to 7, so the text stays as it is.
				if (actualFontValue != -1)
				{
					_ToolStripComboBox.Text = actualFontValue.ToString();
				}
			}
		}

		public int CurrentFontSize
		{
			get
			{
				int enteredValue = string.IsNullOrEmpty(_ToolStripComboBox.Text)
									? DEFAULT_PIXEL_TO_FONT
									: Convert.ToInt32(_ToolStripComboBox.Text);

				if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
				{
					// Returns the point size itself, not the 1 to 7 value, with the same
					// empty-text default of 12.
					return enteredValue;

				}
				else
				{
					return 0;
				}
			}
		}

		private void _fontSizeMru_OnListChanged(object sender, EventArgs e)
		{
			try
			{
				_Interlocked = true;
				SetMruItem();
			}
			finally
			{
				_Interlocked = false;
			}
		}

		private void SetMruItem()
		{
			if (_fontSizeMru.List.Count > 0)
			{
				// FindString matches by prefix, not exactly, and returns the first item whose text
				// starts with the MRU entry.
				int itemIndex = _ToolStripComboBox.FindString(_fontSizeMru.List[0]);
				if (itemIndex != -1)
				{
					_ToolStripComboBox.SelectedIndex = itemIndex;
				}
			}
		}

		public void InitializeFontSizeControl()
		{
			var values = new int[_FontSizes.Count];
			_FontSizes.Keys.CopyTo(values, 0);
			// Items are added as boxed ints; FindString and FindStringExact compare their
			// displayed text, such as "12".
			_ToolStripComboBox.Items.AddRange(Array.ConvertAll(values, (i) => (object)i));
			_ToolStripComboBox.SelectedIndexChanged += _ToolStripComboBox_SelectedIndexChanged;
			SetMruItem();
		}

		private void _ToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_Interlocked && _ToolStripComboBox.SelectedIndex > -1 && !_ToolStripComboBox.DroppedDown)
			{
				// With FontSizeMRU, Add replaces the MRU content with this size and raises
				// OnListChanged. Its handler reselects the size under the flag before the command
				// runs.
				_fontSizeMru.Add(_ToolStripComboBox.Text);
				SafeExecCommand();
				_fontSizeMru.Save();
			}
		}

		public void ExecTargetCommand()
		{
			if (null != _HTMLEditor && null != _HTMLEditor.Document)
			{
				// Sends OLECMDID_ZOOM with option 0, from Convert.ToUInt32(false), and the 1 to 7
				// value from CurrentFontPixelSize as its argument.
				PELMEDEX.Windows.Forms.Html.InternalExecCommand.Execute(_HTMLEditor.Document, OLECMDID_ZOOM,
					Convert.ToUInt32(false),
					CurrentFontPixelSize, null);

			}
		}

		public override void SafeExecCommand()
		{
			InternalExecCommand(Command, false, CurrentFontPixelSize, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;

			if (disposing)
			{
				if (_ToolStripComboBox != null)
				{
					_ToolStripComboBox.SelectedIndexChanged -= _ToolStripComboBox_SelectedIndexChanged;
				}
				if (_fontSizeMru != null)
				{
					_fontSizeMru.OnListChanged -= _fontSizeMru_OnListChanged;
				}
			}
			base.Dispose(disposing);
		}
	}
}
