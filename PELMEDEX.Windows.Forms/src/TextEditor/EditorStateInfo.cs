namespace PELMEDEX.Windows.Forms.TextEditor
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Interop = PELMEDEX.Interop.Windows;

	/// <summary>
	/// Stores info about the editor state, such as scroll position and the cursor position.
	/// </summary>
	[Serializable]
	public class EditorStateInfo
	{
		/// <summary>
		/// The scroll position is fixed at construction, and the type offers no way to change it
		/// afterwards.
		/// </summary>
		private readonly Interop.POINT _ScrollPosition;

		/// <summary>
		/// Gets the scroll position the editor is currently on.
		/// </summary>
		public Interop.POINT ScrollPosition
		{
			get { return _ScrollPosition; }
		}

		/// <summary>
		/// A character offset into Text, whereas ScrollPosition is a point.
		/// </summary>
		private readonly int _CursorLocation;

		/// <summary>
		/// Gets the current cursor position of the editor.
		/// </summary>
		public int CursorLocation
		{
			get { return _CursorLocation; }
		}

		private readonly string _Text;

		/// <summary>
		/// Gets the text within the editor.
		/// </summary>
		public string Text
		{
			get { return _Text; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorStateInfo"/> class.
		/// </summary>
		public EditorStateInfo()
			: this(string.Empty, new Interop.POINT(), 0)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorStateInfo"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Object used passed to property.")]
		public EditorStateInfo(string text, Interop.POINT scrollPosition, int cursorLocation)
		{
			// The text is stored as given, with no null check, so a null argument gives a null
			// Text.
			_Text = text;
			
			_ScrollPosition = scrollPosition;
			
			_CursorLocation = cursorLocation;
		}
	}
}
