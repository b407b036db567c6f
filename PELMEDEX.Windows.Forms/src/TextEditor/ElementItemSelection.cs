namespace PELMEDEX.Windows.Forms.TextEditor
{
	/// <summary>
	/// Represents an occurrence of an element in the text of the editor.
	/// </summary>
	public class ElementItemSelection
	{
		/// <summary>
		/// Measured in pixels, unlike TextBoxStartPosition, which counts characters.
		/// </summary>
		private int _LineStartPosition;

		/// <summary>
		/// Gets or sets the pixel position on the line where the element begins.
		/// </summary>
		public int LineStartPosition
		{
			get { return _LineStartPosition; }
			set { _LineStartPosition = value; }
		}

		private int _TextBoxStartPosition;

		/// <summary>
		/// Gets or sets the character position in the editor's text where the element starts.
		/// </summary>
		public int TextBoxStartPosition
		{
			get { return _TextBoxStartPosition; }
			set { _TextBoxStartPosition = value; }
		}

		private int _Line;

		/// <summary>
		/// Gets or sets the line number in the editor where the element is located.
		/// </summary>
		public int Line
		{
			get { return _Line; }
			set { _Line = value; }
		}

		/// <summary>
		/// Together with TextBoxStartPosition this gives the character range [start, start +
		/// Length) in the editor text.
		/// </summary>
		private int _Length;

		/// <summary>
		/// Gets or sets the length of the element in the editor.
		/// </summary>
		public int Length
		{
			get { return _Length; }
			set { _Length = value; }
		}

		private ElementItem _ElementItem;

		/// <summary>
		/// Gets or sets the element instance of this occurrence.
		/// </summary>
		public ElementItem ElementItem
		{
			get { return _ElementItem; }
			set { _ElementItem = value; }
		}

		/// <summary>
		/// The parameterless constructor leaves this and ElementItem null, and every position zero.
		/// </summary>
		private ElementClassification _ElementClassification;

		/// <summary>
		/// Gets or sets the type of this element occurrence.
		/// </summary>
		public ElementClassification ElementClassification
		{
			get { return _ElementClassification; }
			set { _ElementClassification = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementItemSelection"/> class.
		/// </summary>
		public ElementItemSelection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementItemSelection"/> class.
		/// </summary>
		public ElementItemSelection(int lineStartPosition, int line, int textBoxStartPosition, int length, ElementItem elementItem, ElementClassification elementClassification)
		{
			_LineStartPosition = lineStartPosition;
			_Line = line;
			_TextBoxStartPosition = textBoxStartPosition;
			_Length = length;
			_ElementItem = elementItem;
			_ElementClassification = elementClassification;
		}
	}
}
