namespace PELMEDEX.Windows.Forms.TextEditor
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Xml.Serialization;
	using PELMEDEX.Collections;
	using Forms = System.Windows.Forms;

	/// <summary>
	/// Represents an element that is syntactically important.  When paired with a
	/// <see cref="ElementRecognition"/> the recognition system is able to identify
	/// how to highlight and format the element when found within the editor control.
	/// <seealso cref="ElementRecognition"/>
	/// </summary>
	[
		Serializable,
		SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "This is the public interface to dealing with elements of the Editor.")
	]
	public class ElementClassification
	{
		/// <summary>
		/// Gets an <see cref="PELMEDEX.Collections.NotifyingList{T}" /> of <see cref="ElementItem"/> items that
		/// the recognition system will attempt to match to.
		/// </summary>
		[
			XmlArray("Items"), XmlArrayItem("Item", typeof(ElementItem)),
			SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")
		]
		public NotifyingList<ElementItem> Items
		{
			get { return _Items; }
			// The setter accepts null, and this replaces the list instance, so anything subscribed
			// to the old list stops seeing changes.
			set { _Items = value; }
		}

		private NotifyingList<ElementItem> _Items = new NotifyingList<ElementItem>();

		private string _Name;

		/// <summary>
		/// Gets or sets the name of the element.
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

        private Image _Image;
        /// <summary>
        /// Gets or sets the image to be displayed with this element type in the editor's element tree
        /// and IntelliSense.
        /// </summary>
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        private object _Tag = null;
        /// <summary>
        /// Gets or sets a consumer defined object which will be held on the classification.
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

		/// <summary>
		/// This stays null unless a constructor sets it. The shorter constructors pass an empty
		/// string instead.
		/// </summary>
		private string _EndToken = null;

		/// <summary>
		/// Gets or sets a token that is used to identify the end of an element.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Needed for XML serialization.")]
		public string EndToken
		{
			get { return _EndToken; }
			set { _EndToken = value; }
		}

		private ElementLength _ElementLength;

		/// <summary>
		/// Gets or sets the length of the element.  This causes issues when diferent elements
		/// have different lengths.  Ex. A string being wrapped in ["] or [__"__].
		/// </summary>
		public ElementLength ElementLength
		{
			get { return _ElementLength; }
			set { _ElementLength = value; }
		}

		private ElementRecognition _ElementRecognition;

		/// <summary>
		/// Gets or sets the method of recognition that is used to determine if an element is
		/// present while the text changes.
		/// </summary>
		public ElementRecognition ElementRecognition
		{
			get { return _ElementRecognition; }
			set { _ElementRecognition = value; }
		}

		private bool _AllowAutoComplete;

		/// <summary>
		/// Gets or sets a valid indicating if automatic insertion should be made when a possible match is found.
		/// </summary>
		public bool AllowAutoComplete
		{
			get { return _AllowAutoComplete; }
			set { _AllowAutoComplete = value; }
		}

		/// <summary>
		/// This default is replaced by whatever a constructor passes, including null.
		/// </summary>
		private ElementFont _ElementFont = new ElementFont();

		/// <summary>
		/// Gets or sets the font settings that are applied to the element when it is
		/// found within the text.
		/// </summary>
		public ElementFont ElementFont
		{
			get { return _ElementFont; }
			set { _ElementFont = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementClassification"/> class.
		/// </summary>
		public ElementClassification(string name, ElementFont elementFont)
			: this(name, elementFont, string.Empty, ElementLength.Word, ElementRecognition.WholeWord, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementClassification"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "4", Justification = "Checked verified for null.")]
		public ElementClassification(string name, ElementFont elementFont, ElementLength elementLength, ElementRecognition elementRecognition, bool allowAutoComplete)
			: this(name, elementFont, string.Empty, elementLength, elementRecognition, allowAutoComplete)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementClassification"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "3", Justification = "Verified in requires.")]
		public ElementClassification(string name, ElementFont elementFont, string endToken, ElementLength elementLength, ElementRecognition elementRecognition, bool allowAutoComplete)
		{
			// This is the only argument checked. A ToEndToken length needs a non-empty end token,
			// because otherwise the element would have no end to match.
			if (elementLength == ElementLength.ToEndToken
				&& string.IsNullOrEmpty(endToken))
			{
				throw new ArgumentException("An end token must be defined to use a ToEndToken element length.");
			}

			_Name = name;

			// The font is stored as passed, with no null check, so it can replace the non-null
			// default with null.
			_ElementFont = elementFont;

			_ElementLength = elementLength;
			_ElementRecognition = elementRecognition;

			// An empty end token is allowed for every length except ToEndToken.
			_EndToken = endToken;

			_AllowAutoComplete = allowAutoComplete;
		}
	}
}
