namespace PELMEDEX.Windows.Forms.TextEditor
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Base class of all element types, representing some isolated characters in the text box.
	/// </summary>
	[Serializable]
	public class ElementItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElementItem"/> class.
		/// </summary>
		public ElementItem()
			: this(string.Empty, string.Empty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementItem"/> class.
		/// </summary>
		public ElementItem(string text)
			: this(text, string.Empty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementItem"/> class.
		/// </summary>
		public ElementItem(string text, string description)
			: this(text, description, true)
		{
		}

		private readonly string _Text;

		/// <summary>
		/// Gets the text of the element.
		/// </summary>
		public string Text
		{
			get { return _Text; }
		}

		private readonly string _Description;

		/// <summary>
		/// Gets a description of the <see cref="Text"/> value.
		/// </summary>
		public string Description
		{
			get { return _Description; }
		}

		/// <summary>
		/// This is always overwritten by the constructor, and every overload except the full one
		/// passes true.
		/// </summary>
		private readonly bool _UseForAutoComplete = true;

		/// <summary>
		/// Gets a valid indicating if this item should be considered during an auto-complete operation.
		/// </summary>
		public bool UseForAutoComplete
		{
			get { return _UseForAutoComplete; }
		}

		/// <summary>
		/// Tag is the only mutable member, while Text and Description are fixed at construction.
		/// </summary>
		private object _Tag;

		/// <summary>
		/// Gets or sets a consumer defined object which will be held on the element item.
		/// </summary>
		public object Tag
		{
			get { return _Tag; }
			set { _Tag = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementItem"/> class.
		/// </summary>
		public ElementItem(string text, string description, bool useForAutoComplete)
		{
			_Text = text;
			_Description = description;
			_UseForAutoComplete = useForAutoComplete;
		}
	}
}
