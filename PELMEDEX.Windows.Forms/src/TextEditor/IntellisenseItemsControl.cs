namespace PELMEDEX.Windows.Forms.TextEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PELMEDEX.Interop.Windows.Forms;

    /// <summary>
    /// A <see cref="IntellisenseItem"/> extension of the <see cref="ListView"/> control.
    /// </summary>
    [ToolboxItem(false)]
    public class IntellisenseItemsControl :
        ListView
    {
		/// <summary>
		/// The minimum item width in pixels. Short item text never shrinks the list below this.
		/// </summary>
		private const int MIN_ITEM_WIDTH_ALLOWED = 150;

        private int _MaxItemTextLength = 0;

        #region Design Forms

        private IContainer components;
        private ToolTip _ToolTip;
        
        private ImageList _ImageList;
        private ColumnHeader _TextColumnHeader;

        #endregion

        private List<string> _TextItems = new List<string>();
        private bool _UseElementClassificationFontOnIntellisenseItems = true;

        /// <summary>
        /// Gets the desired width of the intellisense item control based on
        /// its current state.
        /// </summary>
        public int DesiredWidth
        {
            get
            {
                int width = this.DesiredItemWidth;
                if (this.HasVerticalScrollbar())
                {
                    // 20 pixels are added to make room for the vertical scrollbar.
                    width += 20;
                }

                return width;
            }
        }

        /// <summary>
        /// Gets the desired width for the items in the control
        /// based on its current state.
        /// </summary>
        public int DesiredItemWidth
        {
            get
            {
				// Example: text measuring 200 pixels gives 200 + 16 + 5 = 221. Text measuring 100
				// gives 121, which is raised to the 150 minimum.
				int width = _MaxItemTextLength
					+ 16 // icon size
					+ 5; // padding

				if (width < MIN_ITEM_WIDTH_ALLOWED)
				{
					return MIN_ITEM_WIDTH_ALLOWED;
				}
				
                return width;
            }
        }

        /// <summary>
        /// Gets the desired height for items in the control based
        /// on its current state.
        /// </summary>
        public int ItemHeight
        {
            get { return 18; }
        }

        /// <summary>
        /// Gets the number of items in the control currently.
        /// </summary>
        public int ItemCount
        {
            get { return this.Items.Count; }
        }

        /// <summary>
        /// Gets or sets the selected index of the control.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (this.SelectedIndices.Count == 0)
                {
                    return -1;
                }

                return this.SelectedIndices[0];
            }
            set
            {
                // This does not check that the index is below Items.Count. Any negative value
                // selects the first item, if one exists.
                if (value > -1)
                {
                    this.Items[value].Selected = true;
                }
                else
                {
                    if (this.Items.Count > 0)
                    {
                        this.Items[0].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the selected item as a string or null.
        /// </summary>
        public string SelectedItem
        {
            get
            {
                if (this.SelectedItems.Count == 0)
                {
                    return null;
                }

                return this.SelectedItems[0].Text;
            }
        }

        /// <summary>
        /// Occurs when the control is scrolled.
        /// </summary>
        public event EventHandler<EventArgs<ScrollOrientation>> Scrolled
        {
            add
            {
                this._Scrolled += value;
            }
            remove
            {
                this._Scrolled -= value;
            }
        }

        private EventHandler<EventArgs<ScrollOrientation>> _Scrolled;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntellisenseItemsControl"/> class.
        /// </summary>
        public IntellisenseItemsControl()
        {
            this.InitializeComponent();

            this.ShowItemToolTips = true;
            this.SetWidthForIntellisenseItems();
        }

        #region Methods

        /// <summary>
        /// Clears all of the <see cref="IntellisenseItem"/> from the control.
        /// </summary>
        public void ClearItems()
        {
            this._TextItems.Clear();
            this.Items.Clear();

            this.UpdateAndResizeForMaxItemLength();
        }

        /// <summary>
        /// Gets the index of an item or -1 if one is not found.
        /// </summary>
        public int GetIndexOfItem(string text)
        {
            // The text list runs parallel to the rows (ToListViewItem gives the rows no Name, so
            // Items.IndexOfKey would never find one).
            return this._TextItems.IndexOf(text);
        }

        /// <summary>
        /// Returns the text element of the list view items if they are <see cref="IntellisenseItem"/>.
        /// </summary>
        public List<string> GetTextItems()
        {
            // Returns the live list, so changes made by the caller affect width measurement.
            return this._TextItems;
        }

        /// <summary>
        /// Sets the intellisense items for this control.
        /// </summary>
        public void SetIntellisenseItems(List<IntellisenseItem> items)
        {
            try
            {
                this.SuspendLayout();

                if ((items == null) ||
                    (items.Count == 0))
                {
                    this.ClearItems();
                }
                else
                {
                    // Sorting uses IntellisenseItem.CompareTo and reorders the caller's list in
                    // place.
                    items.Sort();
                    this._TextItems.Clear();

                    for (int i = 0; i < items.Count; ++i)
                    {
                        this._TextItems.Add(items[i].Text);

                        // Rows are updated in place. A row is rebuilt only where the item object
                        // at that position differs from the one in its Tag, which avoids
                        // rebuilding unchanged rows.
                        if (i >= this.Items.Count)
                        {
                            this.Items.Add(items[i].ToListViewItem(this._ImageList, this._UseElementClassificationFontOnIntellisenseItems));
                        }
                        else if (this.Items[i].Tag != items[i])
                        {
                            this.Items[i] = items[i].ToListViewItem(this._ImageList, this._UseElementClassificationFontOnIntellisenseItems);
                        }
                    }

                    // Leftover rows from a longer earlier list are trimmed from the end.
                    while (this.Items.Count > items.Count)
                    {
                        this.Items.RemoveAt(this.Items.Count - 1);
                    }
                }

                this.UpdateAndResizeForMaxItemLength();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Removes a specific <see cref="IntellisenseItem"/> from this control.
        /// </summary>
        /// <param name="item">The <see cref="IntellisenseItem" /> to remove.</param>
        public void RemoveIntellisenseItem(IntellisenseItem item)
        {
        }

        /// <summary>
        /// Updates the width of the control based on its items and maximum item length.
        /// </summary>
        private void UpdateAndResizeForMaxItemLength()
        {
            this._MaxItemTextLength = 0;
            if (this._TextItems != null)
            {
                Graphics graphics = null;
                try
                {
                    // Reading Handle creates the window handle if it does not exist yet.
                    graphics = Graphics.FromHwnd(this.Handle);
                    if (graphics != null)
                    {
                        foreach (string item in this._TextItems)
                        {
                            // MeasureString gives a float width, and Convert.ToInt32 rounds it to
                            // the nearest integer.
                            Int32 itemWidth = Convert.ToInt32(graphics.MeasureString(item, this.Font).Width);
                            if (itemWidth > this._MaxItemTextLength)
                            {
                                this._MaxItemTextLength = itemWidth;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (graphics != null)
                    {
                        graphics.Dispose();
                    }
                }
            }

            // This still runs when measuring fails, so the width falls back to the 150 minimum.
            this.SetWidthForIntellisenseItems();
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Gets or sets a value indicating whether the element classification font is used on intellisense items.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether or not to use the element classification font on intellisense items.")]
        public bool UseElementClassificationFontOnIntellisenseItems
        {
            get { return this._UseElementClassificationFontOnIntellisenseItems; }
            set { this._UseElementClassificationFontOnIntellisenseItems = value; }
        }

        /// <summary>
        /// Occurs when the Selected Index is Changed
        /// </summary>
        private void IntellisenseItemsControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedItems.Count > 0)
            {
                this._ToolTip.Show(this.SelectedItems[0].ToolTipText, this);
            }
        }

        /// <summary>
        /// Sets the width of the control and item's header for controlling
        /// the left and right edges of the items.
        /// </summary>
        private void SetWidthForIntellisenseItems()
        {
            // Control width comes first and the column header second. The column excludes the
            // scrollbar allowance.
            this.Width = this.DesiredWidth;
            this._TextColumnHeader.Width = this.DesiredItemWidth;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Occurs when the control is scrolled.
        /// </summary>
        protected virtual void OnScrolled(ScrollOrientation scrollOrientation)
        {
            // Raised before base.WndProc handles the message, so handlers see the position before
            // the scroll is applied.
            EventsHelper.Raise(this._Scrolled, this, new EventArgs<ScrollOrientation>(scrollOrientation));
        }

        /// <summary>
        /// The populated function for the Window Procedure.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case AXWindowMessages.WM_HSCROLL:
                    {
                        this.OnScrolled(ScrollOrientation.HorizontalScroll);
                        break;
                    }

                case AXWindowMessages.WM_VSCROLL:
                    {
                        this.OnScrolled(ScrollOrientation.VerticalScroll);
                        break;
                    }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Occurs when the selected index of the control is changed.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (this.SelectedIndex >= 0)
            {
                this.Items[this.SelectedIndex].EnsureVisible();

            }
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Occurs when a list view item needs to be drawn for the IntelliSense control.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // This reserves 16 pixels for the icon whenever the image list has any image, even on
            // rows that have no image.
            int leftPadding = this._ImageList.Images.Count > 0 ? 16 : 0;

            // This assumes every row's Tag is an IntellisenseItem, which is what ToListViewItem
            // sets. Any other row would throw here.
            ElementFont elementFont = ((IntellisenseItem)e.Item.Tag).ElementFont;
            if (elementFont == null)
            {
                elementFont = new ElementFont(this.Font, this.ForeColor);
            }

            // Setting an item's font or colours repaints the item (under Mono always, even with
            // the same value), so each is set only when it changes; otherwise every draw would
            // ask for the next and the list would repaint without end. ToFont caches the font per
            // ElementFont, but the fallback ElementFont above is new on each call.
            Font font = elementFont.ToFont();
            if (!font.Equals(e.Item.Font))
            {
                e.Item.Font = font;
            }

            Color backColor = e.Item.Selected ? SystemColors.Highlight : this.BackColor;
            Color foreColor = e.Item.Selected ? SystemColors.HighlightText : elementFont.ForeColor;
            if (e.Item.BackColor != backColor)
            {
                e.Item.BackColor = backColor;
            }
            if (e.Item.ForeColor != foreColor)
            {
                e.Item.ForeColor = foreColor;
            }

            e.DrawBackground();

            // The range check guards against an ImageIndex that refers to a different or shared
            // image list.
            if (e.Item.ImageIndex > -1 &&
                e.Item.ImageIndex < this._ImageList.Images.Count)
            {
                this._ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, e.Item.ImageIndex);
            }

            e.Graphics.DrawString(e.Item.Text,
                e.Item.Font,
                new SolidBrush(e.Item.ForeColor),
                e.Bounds.Left + leftPadding,
                e.Bounds.Top);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="Control"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to releases only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the handler list releases subscribers when the control is disposed.
                this._Scrolled = null;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntellisenseItemsControl));
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ImageList = new System.Windows.Forms.ImageList(this.components);
            this._TextColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _ToolTip
            // 
            this._ToolTip.AutomaticDelay = 0;
            // 
            // _ImageList
            // 
            this._ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this._ImageList, "_ImageList");
            this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // $this
            // 
            this.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this._TextColumnHeader});
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.HideSelection = false;
            resources.ApplyResources(this, "$this");
            this.MultiSelect = false;
            this.OwnerDraw = true;
            this.ShowGroups = false;
            this.ShowItemToolTips = true;
            this.SmallImageList = this._ImageList;
            this.TabStop = false;
            this.View = System.Windows.Forms.View.Details;
            this.SelectedIndexChanged += new System.EventHandler(this.IntellisenseItemsControl_SelectedIndexChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
