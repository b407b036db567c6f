namespace PELMEDEX.Windows.Forms.TextEditor
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Stores font information for text elements.
	/// </summary>
	[Serializable]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	public class ElementFont : INotifyPropertyChanged
	{
		/// <summary>
		/// This is a cache built lazily by ToFont and cleared on every property change, so it is
		/// rebuilt from the current settings the next time it is read.
		/// </summary>
		private Font _Font;

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		public ElementFont()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		public ElementFont(Color foreColor)
		{
			_ForeColor = foreColor;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		public ElementFont(Color foreColor, bool isBold, bool isItalic, bool isUnderline, bool isStrikeThrough)
			: this(foreColor)
		{
			_IsBold = isBold;
			_IsItalic = isItalic;
			_IsUnderline = isUnderline;
			_IsStrikeThrough = isStrikeThrough;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> to use by default.</param>
		public ElementFont(Font font)
		{
			// Only style flags and the family name are copied from the font. The size stays at the
			// system default rather than font.Size, and ForeColor keeps its default.
			_IsBold = font.Bold;
			_IsItalic = font.Italic;
			_IsUnderline = font.Underline;
			_IsStrikeThrough = font.Strikeout;

			_FontFamilyName = font.Name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> to use by default.</param>
		public ElementFont(Font font, Color foreColor)
			: this(font)
		{
			_ForeColor = foreColor;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> to use by default.</param>
		public ElementFont(Font font, Color foreColor, Color backColor)
			: this(font, foreColor)
		{
			_BackColor = backColor;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		/// <param name="fontFamilyName">The font family name to use by default.</param>
		public ElementFont(string fontFamilyName, Color foreColor, Color backColor, float size, bool isBold, bool isItalic, bool isUnderline, bool isStrikeThrough)
		{
			// These constructors write the fields directly, so no PropertyChanged event fires
			// during construction.
			_FontFamilyName = fontFamilyName;
			_ForeColor = foreColor;
			_BackColor = backColor;
			_Size = size;
			_IsBold = isBold;
			_IsItalic = isItalic;
			_IsUnderline = isUnderline;
			_IsStrikeThrough = isStrikeThrough;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementFont"/> class.
		/// </summary>
		/// <param name="fontFamilyName">The font family name to use by default.</param>
		public ElementFont(string fontFamilyName, Color foreColor, Color backColor, float size, bool isBold, bool isItalic, bool isUnderline, bool isStrikeThrough, bool isWaveUnderline)
		{
			_FontFamilyName = fontFamilyName;
			_ForeColor = foreColor;
			_BackColor = backColor;
			_Size = size;
			_IsBold = isBold;
			_IsItalic = isItalic;
			_IsUnderline = isUnderline;
			_IsStrikeThrough = isStrikeThrough;
			_IsWaveUnderline = isWaveUnderline;
		}

		/// <summary>
		/// Occurs when a property value is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called when a property has been changed.
		/// </summary>
		/// <param name="propertyName">Name of the property that was changed.</param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Clearing the cache before raising the event means handlers that call ToFont get a
			// font built from the new value. Font instances already handed out are not disposed
			// here.
			_Font = null;

			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Gets the default font used for <see cref="TextItem"/>s listed as errors.
		/// </summary>
		/// <returns>Default error font.</returns>
		public static ElementFont GetDefaultErrorElementFont()
		{
			// The object initializer goes through the property setters, so the cached font is
			// cleared. No subscribers exist yet, so no event reaches anyone.
			return new ElementFont()
			{
				ForeColor = Color.Red,
				IsWaveUnderline = true
			};
		}

		/// <summary>
		/// Gets the default font used for <see cref="TextItem"/>s listed as strings.
		/// </summary>
		/// <returns>Default string font.</returns>
		public static ElementFont GetDefaultStringElementFont()
		{
			return new ElementFont()
			{
				ForeColor = Color.Green
			};
		}

		private bool _IsBold = false;

		/// <summary>
		/// Gets or sets a valid indicating if the <see cref="TextItem"/>, by default, should be bold.
		/// </summary>
		public bool IsBold
		{
			get { return _IsBold; }
			set
			{
				// The event fires only when the value actually changes, so setting the same value
				// does not rebuild the cached font.
				if (_IsBold != value)
				{
					_IsBold = value;
					OnPropertyChanged("IsBold");
				}
			}
		}

		private bool _IsItalic = false;

		/// <summary>
		/// Gets or sets a valid indicating if the <see cref="TextItem"/>, by default, should be italic.
		/// </summary>
		public bool IsItalic
		{
			get { return _IsItalic; }
			set
			{
				if (_IsItalic != value)
				{
					_IsItalic = value;
					OnPropertyChanged("IsItalic");
				}
			}
		}

		private bool _IsUnderline = false;

		/// <summary>
		/// Gets or sets a valid indicating if the <see cref="TextItem"/>, by default, should be underlined.
		/// </summary>
		public bool IsUnderline
		{
			get { return _IsUnderline; }
			set
			{
				if (_IsUnderline != value)
				{
					_IsUnderline = value;
					OnPropertyChanged("IsUnderline");
				}
			}
		}

		private bool _IsStrikeThrough = false;

		/// <summary>
		/// Gets or sets a valid indicating if the <see cref="TextItem"/>, by default, should be striked through.
		/// </summary>
		public bool IsStrikeThrough
		{
			get { return _IsStrikeThrough; }
			set
			{
				if (_IsStrikeThrough != value)
				{
					_IsStrikeThrough = value;
					OnPropertyChanged("IsStrikeThrough");
				}
			}
		}

		private bool _IsWaveUnderline = false;

		/// <summary>
		/// Gets or sets a valid indicating if the <see cref="TextItem"/>, by default, should be wave underlined.
		/// </summary>
		public bool IsWaveUnderline
		{
			get { return _IsWaveUnderline; }
			set
			{
				if (_IsWaveUnderline != value)
				{
					_IsWaveUnderline = value;
					OnPropertyChanged("IsWaveUnderline");
				}
			}
		}

		private string _FontFamilyName = SystemFonts.DefaultFont.Name;

		/// <summary>
		/// Gets or sets the font family's name.
		/// </summary>
		public string FontFamilyName
		{
			get { return _FontFamilyName; }
			set
			{
				if (_FontFamilyName != value)
				{
					_FontFamilyName = value;
					OnPropertyChanged("FontFamilyName");
				}
			}
		}

		private Color _ForeColor = SystemColors.ControlText;

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to be used when drawing the <see cref="TextItem"/>.
		/// </summary>
		public Color ForeColor
		{
			get { return _ForeColor; }
			set 
			{
				if (_ForeColor != value)
				{
					_ForeColor = value;
					OnPropertyChanged("ForeColor");
				}
			}
		}

        private Color _BackColor = Color.White;

        /// <summary>
        /// Gets or sets the <see cref="Color"/> to be used as the background color for the
        /// text when drawing.
        /// </summary>
        public Color BackColor
        {
            get { return _BackColor; }
            set
            {
                if (_BackColor != value)
                {
                    _BackColor = value;
                    OnPropertyChanged("BackColor");
                }
            }
        }

		/// <summary>
		/// This is in points, like Font.Size. RtfHeaderBuilder truncates it to an integer before
		/// doubling it to half-points.
		/// </summary>
		private float _Size = SystemFonts.DefaultFont.Size;

		/// <summary>
		/// Gets or sets the size of the <see cref="TextItem"/> when drawing.
		/// </summary>
		public float Size
		{
			get { return _Size; }
			set
			{
				if (_Size != value)
				{
					_Size = value;
					OnPropertyChanged("Size");
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="ElementFont"/> as a <see cref="Font"/> object.
		/// </summary>
		/// <returns>A <see cref="Font"/> object.</returns>
		public Font ToFont()
		{
			if (_Font == null)
			{
				// Starting from the default font's style and then forcing each flag on or off
				// keeps any other style bits it has. IsWaveUnderline has no FontStyle equivalent
				// and is ignored here.
				FontStyle style = SystemFonts.DefaultFont.Style;

				style = IsBold ? style | FontStyle.Bold : style & ~FontStyle.Bold;
				style = IsItalic ? style | FontStyle.Italic : style & ~FontStyle.Italic;
				style = IsUnderline ? style | FontStyle.Underline : style & ~FontStyle.Underline;
				style = IsStrikeThrough ? style | FontStyle.Strikeout : style & ~FontStyle.Strikeout;

				// This throws if Size is zero or negative. The same instance is returned until a
				// property changes.
				_Font = new Font(FontFamilyName, Size, style);
			}

			return _Font;
		}
	}
}
