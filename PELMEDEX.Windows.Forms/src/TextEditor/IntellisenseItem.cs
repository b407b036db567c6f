namespace PELMEDEX.Windows.Forms.TextEditor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents an item that is displayed within the IntelliSense control.
    /// </summary>
    public class IntellisenseItem :
        IComparable
    {
        private Image _Image;

        /// <summary>
        /// Gets or sets the the <see cref="Image"/> to display for this <see cref="IntellisenseItem"/>.
        /// </summary>
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        private string _Text;

        /// <summary>
        /// Gets or sets the text to display on the <see cref="IntellisenseItem"/>.
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        private string _ToolTipText;

        /// <summary>
        /// Gets or sets the tool tip text to be displayed for this <see cref="IntellisenseItem"/>.
        /// </summary>
        public string ToolTipText
        {
            get { return _ToolTipText; }
            set { _ToolTipText = value; }
        }

        private object _Tag = null;

        /// <summary>
        /// Gets or sets a consumer defined object which will be held on the intellisense item.
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        private ElementFont _ElementFont;

        /// <summary>
        /// Gets or sets the element font for the <see cref="IntellisenseItem"/>.
        /// </summary>
        public ElementFont ElementFont
        {
            get { return _ElementFont; }
            set { _ElementFont = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItem"/> class.
        /// </summary>
        public IntellisenseItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItem"/> class.
        /// </summary>
        public IntellisenseItem(string text)
            : this(null, text, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItem"/> class.
        /// </summary>
        public IntellisenseItem(string text, string toolTipText)
            : this(null, text, toolTipText)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItem"/> class.
        /// </summary>
        public IntellisenseItem(Image image, string text, string toolTipText)
        {
            _Image = image;
            _Text = text;
            _ToolTipText = toolTipText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItem"/> class.
        /// </summary>
        public IntellisenseItem(Image image, ElementItem elementItem)
        {
            _Image = image;
            // elementItem must not be null. Only its text and description are copied, not the item
            // itself.
            _Text = elementItem.Text;
            _ToolTipText = elementItem.Description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItem"/> class.
        /// </summary>
        public IntellisenseItem(Image image, ElementItem elementItem, ElementFont elementFont)
            : this(image, elementItem)
        {
            _ElementFont = elementFont;
        }

        #region ToString Methods

        /// <summary>
        /// Creates a <see cref="ListViewItem"/> representing this item.
        /// </summary>
        public ListViewItem ToListViewItem()
        {
            return this.ToListViewItem(null);
        }

        /// <summary>
        /// Creates a <see cref="ListViewItem"/> representing this item.
        /// </summary>
        public ListViewItem ToListViewItem(ImageList imageList)
        {
            return this.ToListViewItem(imageList, true);
        }

		/// <summary>
		/// This list is shared by every item and every ImageList. An image's index in it becomes
		/// its string key in an ImageList, so the same image reuses one slot. Entries are never
		/// removed.
		/// </summary>
		private static readonly List<Image> _ImageKeys = new List<Image>();

        /// <summary>
        /// Creates a <see cref="ListViewItem"/> representing this item.
        /// </summary>
        public ListViewItem ToListViewItem(ImageList imageList, bool useElementClassificationFont)
        {
            ListViewItem listItem = new ListViewItem();
            listItem.ToolTipText = this.ToolTipText;
            listItem.Text = this.Text;
            listItem.Tag = this;

            if (useElementClassificationFont)
            {
                if (this.ElementFont != null)
                {
                    listItem.Font = this.ElementFont.ToFont();
                    listItem.ForeColor = this.ElementFont.ForeColor;
                }
            }

            if ((imageList != null) &&
                (this.Image != null))
            {
                // IndexOf on Image compares references, so two equal-looking bitmaps get separate
                // keys.
                int imageKeyIndex = _ImageKeys.IndexOf(this.Image);
                if (imageKeyIndex < 0)
                {
                    _ImageKeys.Add(this.Image);
                    imageKeyIndex = _ImageKeys.Count - 1;
                }

                // The key is looked up in each ImageList separately. This adds the image to a list
                // that does not have it yet, even when another list already does.
                int imageIndex = imageList.Images.IndexOfKey(imageKeyIndex.ToString());
                if (imageIndex == -1)
                {
                    imageList.Images.Add(imageKeyIndex.ToString(), this.Image);
                    // This assumes Add appends at the end, so the new image's index is Count - 1.
                    imageIndex = imageList.Images.Count - 1;
                }

                listItem.ImageIndex = imageIndex;
            }

            // A consumer Tag is kept; otherwise Tag holds the list item. The list item's Tag points back
            // to this object.
            if ((this.Tag == null) || (this.Tag is ListViewItem))
                this.Tag = listItem;

            return listItem;
        }

        #endregion

        /// <summary>
        /// Returns the <see cref="Text" />
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }

        #region IComparable Members

        /// <summary>
        /// Compares this item to another by text.
        /// </summary>
        public int CompareTo(object obj)
        {
            // This throws if obj is not an IntellisenseItem. A null Text on this item also throws.
            // The comparison is culture-sensitive string ordering.
            return Text.CompareTo(((IntellisenseItem)obj).Text);            
        }

        #endregion
    }
}
