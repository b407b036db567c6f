/*
 * Draws a vertical list of root items onto an inner scrolling panel and shows a root's sub items
 * as indented rows beneath it while that root is selected. Each paint rebuilds two maps of where
 * every row was drawn; the click and move handlers store the pointer position and call
 * IsPaintRequired, which hit-tests those maps, updates the selected and hovered row and reports
 * whether a repaint is needed. The item collection raises events that the control turns into
 * repaints, scroll range and button visibility updates, and SelectedItemChanged notifications.
 * Holding the Up or Down button starts a background thread that performs scroll steps on the UI
 * thread until the button is released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;


namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    /// <summary>
    /// Implements a custom accented list view control
    /// </summary>
    public class AccentListView : UserControl, ISupportUniqueName
    {
        #region Delegates
        /// <summary>
        /// Parameterless delegate used to wrap the scroll-step lambda that DoScroll passes to
        /// Invoke.
        /// </summary>
        private delegate void ScrollDownHandler();

        #endregion

        #region Private Members
        /// <summary>
        /// Thread that scrolls while an arrow button is held; each press replaces it with a new
        /// thread. The button handlers lock on the object held here, and the press handlers
        /// reassign it inside that lock.
        /// </summary>
        private System.Threading.Thread _BackgroundScroller;
        /// <summary>
        /// Item collection whose RepaintControl, ItemChanged, ItemAdded and ItemRemoved events are
        /// wired to this control's handlers.
        /// </summary>
        private AccentListViewItemCollection _Items;
        /// <summary>
        /// Set by MouseEnter and cleared by MouseLeave on the content panel; MouseMove only records
        /// hover positions while it is true.
        /// </summary>
        private bool _MouseIsOverList;
        /// <summary>
        /// Ensures the first row gets the selection pointer on the first paint before any root has
        /// been clicked, and on no later paint.
        /// </summary>
        private bool _HasExecutedAtStartup;
        /// <summary>
        /// Index of the hovered row in _VisableItemLocations, or -1 for none. Paint compares it
        /// with its running row counter, which matches because rows are added to that list in
        /// drawing order.
        /// </summary>
        private int _HoveredItemAtIndex = -1;
        /// <summary>
        /// Index of the clicked sub item row as counted in IsPaintRequired; set to -1 whenever a
        /// root row is clicked.
        /// </summary>
        private int _SubitemNodeSelectedAtIndex = -1;
        /// <summary>
        /// Reported by IsSubItemSelected; set by IsPaintRequired on clicks and by
        /// _Items_ItemChanged when the collection reports a change.
        /// </summary>
        private bool _IsSubitemNodeSelected;
        /// <summary>
        /// Set by a click that changed the selection and cleared by the paint that snaps the
        /// cursor, so the snap happens once per click.
        /// </summary>
        private bool _MouseClickNeedsHandled = false;
        /// <summary>
        /// Pending hover point in content panel coordinates; (-1, -1) means none. IsPaintRequired
        /// resets it once it has moved the hover index.
        /// </summary>
        private Point _MouseHoverLocation = new Point(-1, -1);
        /// <summary>
        /// Regions of the rows drawn in the last paint, top to bottom, so an index into this list
        /// is a row number.
        /// </summary>
        private List<RegionHolder> _VisableItemLocations = new List<RegionHolder>();
        /// <summary>
        /// Region of each root item and sub item keyed by the item object. Sub items of unselected
        /// roots get an entry with an empty region, which hit testing skips.
        /// </summary>
        private Dictionary<Object, RegionHolder> _ItemLocations = new Dictionary<Object, RegionHolder>();
        /// <summary>
        /// Root item last clicked; assigned only in IsPaintRequired, and paint reads it for the
        /// startup pointer and the hover rule.
        /// </summary>
        private AccentListViewItem _SelectedRootItem;
        private bool _DoSnapMouse;
        private bool _AllowMouseOvers;
        /// <summary>
        /// Backing delegate for the SelectedItemChanged event.
        /// </summary>
        private OnSelectedItemChangedHandler _SelectedItemChanged;
        /// <summary>
        /// Row height in pixels; row N of the content panel starts N * 29 pixels below its top by
        /// default.
        /// </summary>
        private int _ItemHeight = 29;
        /// <summary>
        /// Only the Left value is read by paint: root text starts 20 px in and sub item text 20 px
        /// further.
        /// </summary>
        private Padding _ItemTextPadding = new Padding(20, 0, 0, 0);
        private Padding _HeaderTextPadding = new Padding(0, 7, 0, 0);
        /// <summary>
        /// Last left-click position in content panel coordinates; it is kept after the click and
        /// reused by every later IsPaintRequired call.
        /// </summary>
        private Point _MouseLocation = new Point();
        /// <summary>
        /// Fill for rows that are not hovered; also used to paint over the bottom separator line.
        /// </summary>
        private Color _ItemBackground = Color.White;
        private Color _SelectedRootItemFontColor = Color.CornflowerBlue;
        private Color _SelectedSubitemFontColor = Color.CornflowerBlue;
        private Color _ItemSeperatorLineColor = Color.LightGray;
        private Color _VerticalSeperatorLineColor = Color.Gray;
        private Color _MouseOverSubitemBackgroundColor = Color.AntiqueWhite;
        private Color _MouseOverRootItemBackgroundColor = Color.AntiqueWhite;
        private Color _MouseOverRootItemTextColor = Color.DimGray;
        private Color _MouseOverSubitemTextColor = Color.DimGray;

        #endregion

        #region Events
        /// <summary>
        /// This event fires when a new item is selected in the control
        /// </summary>
        public event OnSelectedItemChangedHandler SelectedItemChanged
        {
            add
            {
                // Subscribers are stored on _SelectedItemChanged, which both OnSelectedItemChanged
                // and _Items_ItemChanged invoke.
                _SelectedItemChanged += value;
            }
            remove
            {
                _SelectedItemChanged -= value;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The collection of items shown in the control
        /// </summary>
        [Description("The AccentListViewItem collection for the AccentListView")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AccentListViewItemCollection Items
        {
            get
            {
                return _Items;
            }
            set
            {
                // Detaches this control's handlers from the outgoing collection so it no longer
                // drives repaints or selection events here; assigning null leaves no handlers
                // attached.
                if (_Items != null)
                {
                    _Items.RepaintControl -= new EventHandler(_Items_RepaintControl);
                    _Items.ItemChanged -= new EventHandler(_Items_ItemChanged);
                    _Items.ItemAdded -= new EventHandler(_Items_ItemAdded);
                    _Items.ItemRemoved -= new EventHandler(_Items_ItemRemoved);
                }
                _Items = value;
                if (_Items != null)
                {
                    _Items.RepaintControl += new EventHandler(_Items_RepaintControl);
                    _Items.ItemChanged += new EventHandler(_Items_ItemChanged);
                    _Items.ItemAdded += new EventHandler(_Items_ItemAdded);
                    _Items.ItemRemoved += new EventHandler(_Items_ItemRemoved);
                }
                // Invalidate followed by Update paints at once instead of waiting for the message
                // queue, and both the content panel and the outer control are refreshed.
                pnlContent.Invalidate();
                pnlContent.Update();
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// A flag indicating that the currently selected element is a sub item- used for querying, don't set this property
        /// </summary>
        [Browsable(false)]
        public bool IsSubItemSelected
        {
            get
            {
                // Read-only view of the flag maintained by click handling and by collection change
                // notifications.
                return _IsSubitemNodeSelected;
            }
        }

        /// <summary>
        /// A flag indicating if mouseover effects will be used or not
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("A flag indicating if mouseover effects will be used or not")]
        public bool AllowMouseOver
        {
            get
            {
                return _AllowMouseOvers;
            }
            set
            {
                // Only gates hover tracking in pnlContent_MouseMove and IsPaintRequired; no
                // repaint is triggered here.
                _AllowMouseOvers = value;
            }
        }

        /// <summary>
        /// A flag indicating if the mouse should snap to the current subitem selection when an item with subitems is selected
        /// </summary>
        [DefaultValue(false)]
        [Description("A flag indicating if the mouse should snap to the current subitem selection when an item with subitems is selected")]
        [Browsable(true)]
        public bool SnapMouse
        {
            get
            {
                return _DoSnapMouse;
            }
            set
            {
                // Read by pnlContent_Paint, which moves the cursor to the selected root row after
                // a qualifying click.
                _DoSnapMouse = value;
            }
        }

        /// <summary>
        /// The text color to use when the mouse hovers the subitem
        /// </summary>
        [DefaultValue(typeof(Color), "DimGray")]
        [Browsable(true)]
        [Description("The text color to use when the mouse hovers the subitem")]
        public Color MouseOverSubItemTextColor
        {
            get
            {
                return _MouseOverSubitemTextColor;
            }
            set
            {
                // No repaint here; the new color shows on the next paint of the content panel.
                _MouseOverSubitemTextColor = value;
            }
        }

        /// <summary>
        /// The text color to use when the mouse hovers the item
        /// </summary>
        [DefaultValue(typeof(Color), "DimGray")]
        [Browsable(true)]
        [Description("The text color to use when the mouse hovers the item")]
        public Color MouseOverRootItemTextColor
        {
            get
            {
                return _MouseOverRootItemTextColor;
            }
            set
            {
                _MouseOverRootItemTextColor = value;
            }
        }

        /// <summary>
        /// The background color to use when the mouse hovers the subitem
        /// </summary>
        [DefaultValue(typeof(Color), "AntiqueWhite")]
        [Browsable(true)]
        [Description("The background color to use when the mouse hovers the subitem")]
        public Color MouseOverSubItemBackgroundColor
        {
            get
            {
                return _MouseOverSubitemBackgroundColor;
            }
            set
            {
                _MouseOverSubitemBackgroundColor = value;
            }
        }

        /// <summary>
        /// The background color to use when the mouse hovers the item
        /// </summary>
        [Description("The background color to use when the mouse hovers the item")]
        [DefaultValue(typeof(Color), "AntiqueWhite")]
        [Browsable(true)]
        public Color MouseOverRootItemBackgroundColor
        {
            get
            {
                return _MouseOverRootItemBackgroundColor;
            }
            set
            {
                _MouseOverRootItemBackgroundColor = value;
            }
        }

        /// <summary>
        /// The line color to use between items
        /// </summary>
        [DefaultValue(typeof(Color), "LightGray")]
        [Description("The line color to use between items")]
        [Browsable(true)]
        public Color ItemSeperatorLineColor
        {
            get
            {
                return _ItemSeperatorLineColor;
            }
            set
            {
                _ItemSeperatorLineColor = value;
                // Separator lines are drawn in pnlContent_Paint, so the content panel is repainted
                // right away.
                pnlContent.Invalidate();
                pnlContent.Update();
            }
        }

        /// <summary>
        /// The line color to use for the main vertical line on the control
        /// </summary>
        [Description("The line color to use for the main vertical line on the control")]
        [DefaultValue(typeof(Color), "Gray")]
        [Browsable(true)]
        public Color VerticalSeperatorLineColor
        {
            get
            {
                return _VerticalSeperatorLineColor;
            }
            set
            {
                _VerticalSeperatorLineColor = value;
                // The vertical line at x + 286 is drawn by pnlContent_Paint, so the content panel
                // is repainted.
                pnlContent.Invalidate();
                pnlContent.Update();
            }
        }

        /// <summary>
        /// The text color to use when the item is selected
        /// </summary>
        [Browsable(true)]
        [Description("The text color to use when the item is selected")]
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        public Color SelectedRootItemFontColor
        {
            get
            {
                return _SelectedRootItemFontColor;
            }
            set
            {
                _SelectedRootItemFontColor = value;
                // Repaints so the selected root row's text picks up the new color immediately.
                pnlContent.Invalidate();
                pnlContent.Update();
            }
        }

        /// <summary>
        /// The text color to use when the subitem is selected
        /// </summary>
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        [Browsable(true)]
        [Description("The text color to use when the subitem is selected")]
        public Color SelectedSubitemFontColor
        {
            get
            {
                return _SelectedSubitemFontColor;
            }
            set
            {
                _SelectedSubitemFontColor = value;
                // Repaints so the selected sub item row's text picks up the new color immediately.
                pnlContent.Invalidate();
                pnlContent.Update();
            }
        }

        /// <summary>
        /// The text color to use in for the control header
        /// </summary>
        [DefaultValue(typeof(SystemColors), "ControlText")]
        [Description("The text color to use in for the control header")]
        [Browsable(true)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // The header label mirrors this color; pnlContent_Paint also uses it for text of
                // rows that are neither selected nor hovered.
                lblHeader.ForeColor = value;
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// The padding for the text in the control header
        /// </summary>
        [Description("The padding for the text in the control header")]
        [Browsable(true)]
        [DefaultValue(typeof(Padding), "0,7,0,0")]
        public Padding HeaderPadding
        {
            get
            {
                return _HeaderTextPadding;
            }
            set
            {
                _HeaderTextPadding = value;
                // The padding reaches lblHeader only inside AccentListView_Paint, so the outer
                // control is repainted to apply it.
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// The text to display in the control header
        /// </summary>
        [Description("The text to display in the control header")]
        [Browsable(true)]
        [DefaultValue("Header")]
        public string HeaderText
        {
            get
            {
                // Stored in the header label itself rather than in a field.
                return lblHeader.Text;
            }
            set
            {
                lblHeader.Text = value;
            }
        }

        /// <summary>
        /// The background color for the control
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        [Description("The background color for the control")]
        [Browsable(true)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The strips behind the Up and Down buttons are kept the same color as the
                // control.
                pnlDownArrowRegion.BackColor = value;
                pnlUpArrowRegion.BackColor = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// The height to use for each item- specifyed in pixels
        /// </summary>
        [DefaultValue(29)]
        [Description("The height to use for each item- specifyed in pixels")]
        [Browsable(true)]
        public int ItemHeight
        {
            get
            {
                return _ItemHeight;
            }
            set
            {
                // No repaint or scroll update here; the value takes effect on the next paint and
                // on the next add or remove for the scroll range.
                _ItemHeight = value;
            }
        }

        /// <summary>
        /// The padding to use for the text in each item
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(Padding), "20,0,0,0")]
        [Description("The padding to use for the text in each item")]
        public Padding ItemTextPadding
        {
            get
            {
                return _ItemTextPadding;
            }
            set
            {
                // Repaints both the content panel and the outer control so the new text offset
                // shows immediately.
                _ItemTextPadding = value;
                pnlContent.Invalidate();
                pnlContent.Update();
                this.Invalidate();
                this.Update();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiate a new AccentListView object
        /// </summary>
        public AccentListView()
        {
            InitializeComponent();
            // Scrolling is driven through VerticalScroll.Value by the wheel handler and the
            // background scroller.
            pnlContent.VerticalScroll.Minimum = 0;
            pnlContent.VerticalScroll.Enabled = true;
            // One wheel or button step is one line of the content panel's font; a large step is
            // two lines.
            pnlContent.VerticalScroll.SmallChange = pnlContent.Font.Height;
            pnlContent.VerticalScroll.LargeChange = pnlContent.Font.Height * 2;
            // Unstarted thread created here so the button handlers always have an object to lock
            // on; its Unstarted state is not Running, so the first press replaces it.
            _BackgroundScroller = new System.Threading.Thread(DoScroll);
            this.MouseWheel += new MouseEventHandler(AccentListView_MouseWheel);
            // The collection is given a reference to this control.
            _Items = new AccentListViewItemCollection(this);
            _Items.RepaintControl += new EventHandler(_Items_RepaintControl);
            _Items.ItemChanged += new EventHandler(_Items_ItemChanged);
            _Items.ItemAdded += new EventHandler(_Items_ItemAdded);
            _Items.ItemRemoved += new EventHandler(_Items_ItemRemoved);
            // Sets the left text offset again to 20, the same value as the field initializer.
            _ItemTextPadding.Left = 20;
            // Aligns the header label color with the control's ForeColor.
            lblHeader.ForeColor = this.ForeColor;
        }
        #endregion

        #region Event Handlers



        /// <summary>
        /// Main paint routine
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void pnlContent_Paint(object sender, PaintEventArgs e)
        {
            // Per-row flags choosing pointer image and text color; each root and sub row assigns
            // them before use.
            bool isRootItemSelected = false;
            bool isMouseOver = false;
            bool isSubItemSelected = false;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // When items exist but none is selected, the first item is made selected as part of
            // painting.
            if (this.Items.SelectedItem == null && this.Items.Count > 0)
            {
                this.Items.SelectedItem = this.Items[0];
            }
            // Both maps are rebuilt from scratch so hit testing after this paint matches exactly
            // what was drawn.
            _VisableItemLocations.Clear();
            _ItemLocations.Clear();
            // Vertical separator at x + 286, the right edge of the 286-wide arrow buttons; the
            // header panel draws a matching line.
            g.DrawLine(new Pen(_VerticalSeperatorLineColor), new Point(pnlContent.Location.X + 286, pnlContent.Location.Y), new Point(pnlContent.Location.X + 286, pnlContent.Location.Y + pnlContent.Height));
            // Running row counter across root and expanded sub rows; row N's top is Location.Y + N
            // * _ItemHeight, so with a height of 29 row 2 starts 58 px down.
            int itemCount = 0;
            foreach (AccentListViewItem item in _Items)
            {
                // Four straight lines forming a 257 by _ItemHeight rectangle for the row
                // background.
                GraphicsPath roundedRectangle = new GraphicsPath();
                roundedRectangle.AddLine(new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount)), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount)));
                roundedRectangle.AddLine(new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount)), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight));
                roundedRectangle.AddLine(new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight), new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight));
                roundedRectangle.AddLine(new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight), new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount)));
                // Highlight needs the row to be the hovered one, and either some root has been
                // clicked and this is not the first row, or this item is not the clicked root.
                // Example: hovering row 0 while it is the clicked root gives false on both sides,
                // so it stays unhighlighted.
                if (_HoveredItemAtIndex == itemCount && ((_SelectedRootItem != null && itemCount != 0) || _SelectedRootItem != item))
                {
                    g.FillPath(new SolidBrush(_MouseOverRootItemBackgroundColor), roundedRectangle);
                    isMouseOver = true;
                }
                else
                {
                    g.FillPath(new SolidBrush(_ItemBackground), roundedRectangle);
                    isMouseOver = false;
                }
                // Region stored in content panel coordinates, as mouse event locations are; Type
                // "root" tells IsPaintRequired to read RootItemAtPosition.
                RegionHolder currentRegion = new RegionHolder();
                currentRegion.Region = new RectangleF(new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount)), new SizeF(257, _ItemHeight));
                currentRegion.Type = "root";
                currentRegion.RootItemAtPosition = item;
                _VisableItemLocations.Add(currentRegion);
                // Dictionary.Add throws if the same item object appears twice in the collection.
                _ItemLocations.Add(item, currentRegion);
                // Thin separator along the bottom edge of the root row.
                g.DrawLine(new Pen(_ItemSeperatorLineColor, 0.2f), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight), new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight));
                // On the first paint before any click, row 0 gets the selection pointer and color
                // even if its Selected flag is not set.
                if (_SelectedRootItem == null && itemCount == 0 && !_HasExecutedAtStartup)
                {
                    isRootItemSelected = true;
                    g.DrawImage(Resources.main_pointer, new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount)));
                    _HasExecutedAtStartup = true;
                }
                else if (item.Selected)
                {
                    isRootItemSelected = true;
                    g.DrawImage(Resources.main_pointer, new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * itemCount)));
                    // Cursor snap runs only with SnapMouse on, a click still pending and the
                    // stored sub item index equal to 0. The cursor keeps the click's X and moves
                    // to the vertical middle of this row, converted to screen coordinates through
                    // the painted panel.
                    if (_DoSnapMouse && _MouseClickNeedsHandled && _SubitemNodeSelectedAtIndex == 0)
                    {
                        Control c = (Control)sender;
                        System.Windows.Forms.Cursor.Position = c.PointToScreen(new Point(_MouseLocation.X, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight / 2));
                        _MouseClickNeedsHandled = false;
                    }
                }
                else
                {
                    isRootItemSelected = false;
                }
                // Text starts at the left padding and is vertically centered: with height 29 and a
                // font height of 15, row 0 gives 14 - 7 = 7 px from the top, using integer
                // division on both halves.
                int xPos = pnlContent.Location.X + _ItemTextPadding.Left;
                int yPos = pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight / 2 - (int)this.Font.GetHeight() / 2;
                Point pointForTheCenter = new Point(xPos, yPos);
                // Color priority is selected, then hovered, then the control's ForeColor.
                if (isRootItemSelected)
                {
                    g.DrawString(item.Text, this.Font, new SolidBrush(_SelectedRootItemFontColor), pointForTheCenter);
                }
                else if (isMouseOver)
                {
                    g.DrawString(item.Text, this.Font, new SolidBrush(_MouseOverRootItemTextColor), pointForTheCenter);
                }
                else
                {
                    g.DrawString(item.Text, this.Font, new SolidBrush(this.ForeColor), pointForTheCenter);
                }
                // Counter advances before sub rows so the first sub row sits directly below its
                // root.
                itemCount++;
                // Only the selected root expands; its sub rows push every later root further down.
                if (isRootItemSelected)
                {
                    int subCount = 0;

                    foreach (AccentListViewSubItem subItem in item.SubItems)
                    {
                        GraphicsPath subRoundedRectangle = new GraphicsPath();
                        // Sub rows are inset by 20 px and are 237 px wide, ending at the same x +
                        // 257 edge as root rows.
                        subRoundedRectangle.AddLine(new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount)), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount)));
                        subRoundedRectangle.AddLine(new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount)), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight));
                        subRoundedRectangle.AddLine(new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight), new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight));
                        subRoundedRectangle.AddLine(new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight), new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount)));
                        // Sub row highlight needs the row to be hovered and not be the sub row
                        // last clicked.
                        if (_HoveredItemAtIndex == itemCount && _SubitemNodeSelectedAtIndex != itemCount)
                        {
                            g.FillPath(new SolidBrush(_MouseOverSubitemBackgroundColor), subRoundedRectangle);
                            isMouseOver = true;
                        }
                        else
                        {
                            g.FillPath(new SolidBrush(_ItemBackground), subRoundedRectangle);
                            isMouseOver = false;
                        }
                        RegionHolder currentSubRegion = new RegionHolder();
                        // Registered in both maps, so this sub row can be hit-tested and is
                        // counted as a visible row.
                        currentSubRegion.Region = new RectangleF(new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount)), new SizeF(237, _ItemHeight));
                        currentSubRegion.Type = "subitem";
                        currentSubRegion.SubItemAtPosition = subItem;
                        _VisableItemLocations.Add(currentSubRegion);
                        _ItemLocations.Add(subItem, currentSubRegion);
                        if (subItem.Selected)
                        {
                            isSubItemSelected = true;
                            // Sub item pointer drawn 6 px below the row top, inside the 20 px
                            // indent.
                            g.DrawImage(Resources.sub_pointer, new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount) + 6));
                        }
                        else
                        {
                            isSubItemSelected = false;
                        }
                        g.DrawLine(new Pen(_ItemSeperatorLineColor), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight), new Point(pnlContent.Location.X + 20, pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight));
                        // Sub item text offset adds the left padding to the 20 px indent.
                        xPos = pnlContent.Location.X + 20 + _ItemTextPadding.Left;
                        yPos = pnlContent.Location.Y + (_ItemHeight * itemCount) + _ItemHeight / 2 - (int)this.Font.GetHeight() / 2;
                        pointForTheCenter = new Point(xPos, yPos);
                        if (isSubItemSelected)
                        {
                            g.DrawString(subItem.Text, this.Font, new SolidBrush(_SelectedSubitemFontColor), pointForTheCenter);
                        }
                        else if (isMouseOver)
                        {
                            g.DrawString(subItem.Text, this.Font, new SolidBrush(_MouseOverSubitemTextColor), pointForTheCenter);
                        }
                        else
                        {
                            g.DrawString(subItem.Text, this.Font, new SolidBrush(this.ForeColor), pointForTheCenter);
                        }
                        itemCount++;
                        subCount++;
                    }
                    // Full-width line under the last sub row closes the expanded group; with no
                    // sub items, itemCount - 1 is the root row itself, so its separator is redrawn
                    // from x = 0.
                    g.DrawLine(new Pen(_ItemSeperatorLineColor), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * (itemCount - 1)) + _ItemHeight), new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * (itemCount - 1)) + _ItemHeight));

                }
                else
                {
                    // Sub items of collapsed roots get map entries with an empty region, so they
                    // exist as keys but are skipped by hit testing.
                    foreach (AccentListViewSubItem subItem in item.SubItems)
                    {
                        RegionHolder currentSubRegion = new RegionHolder();
                        currentSubRegion.SubItemAtPosition = subItem;
                        currentSubRegion.Type = "subitem";
                        _ItemLocations.Add(subItem, currentSubRegion);
                    }
                }
            }
            // Paints over the bottom separator of the last row in the background color; with no
            // items the line falls on the panel's top edge.
            g.DrawLine(new Pen(new SolidBrush(_ItemBackground), 0.2f), new Point(pnlContent.Location.X + 257, pnlContent.Location.Y + (_ItemHeight * (itemCount - 1)) + _ItemHeight), new Point(pnlContent.Location.X, pnlContent.Location.Y + (_ItemHeight * (itemCount - 1)) + _ItemHeight));           
        }


        /// <summary>
        /// Paint the control header
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void pnlHeaderArea_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Continues the x + 286 vertical line through the header, in a fixed gray rather than
            // VerticalSeperatorLineColor.
            g.DrawLine(new Pen(Brushes.Gray), new Point(pnlHeaderArea.Location.X + 286, pnlHeaderArea.Location.Y), new Point(pnlHeaderArea.Location.X + 286, pnlHeaderArea.Location.Y + pnlHeaderArea.Height));
        }

        /// <summary>
        /// Show arrows if the mouse is over the up/down buttons- handles the highlight on the buttons
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void AccentListView_Paint(object sender, PaintEventArgs e)
        {
            // Button visibility depends on root item count only, not on expanded sub rows: with
            // height 29 and a 335 px panel, 11 items need 319 px and hide the buttons, while 12
            // need 348 px and show them.
            if ((_Items.Count * _ItemHeight) > pnlContent.Height)
            {
                btnDown.Visible = true;
                btnDown.Enabled = true;
                btnUp.Visible = true;
                btnUp.Enabled = true;
            }
            else
            {
                btnUp.Visible = false;
                btnUp.Enabled = false;
                btnDown.Visible = false;
                btnDown.Enabled = false;
            }
            // Header padding is pushed to the label on each paint of the outer control, which is
            // why HeaderPadding invalidates the control.
            lblHeader.Padding = _HeaderTextPadding;
        }

        /// <summary>
        /// Hit-tests the last click and the pending hover point against the maps built by the last
        /// paint, updates selection and hover state, and returns true when any of that changed. The
        /// first pass handles the click, the second the hover.
        /// </summary>
        private bool IsPaintRequired()
        {
            bool doRepaint = false;
            int itemAt = 0;
            foreach (KeyValuePair<Object, RegionHolder> item in _ItemLocations)
            {
                // Entries with an empty region are sub items of collapsed roots; skipping them
                // keeps itemAt counting only visible rows, and itemAt is later used as an index
                // into _VisableItemLocations.
                if (item.Value.Region.Width > 0)
                {
                    // Because _MouseLocation keeps the last click, calls coming from MouseMove
                    // repeat this test against that same click point.
                    if (item.Value.Region.Contains(_MouseLocation))
                    {
                        if (item.Value.Type == "root")
                        {
                            // A repaint is needed only when a different root than before was
                            // clicked.
                            if (_SelectedRootItem != item.Value.RootItemAtPosition)
                            {
                                doRepaint = true;
                            }
                            _SelectedRootItem = item.Value.RootItemAtPosition;
                            // Clicking a root clears the sub row index so the next sub row click
                            // is treated as a change.
                            _SubitemNodeSelectedAtIndex = -1;
                            // A root with sub items selects its first sub item; a root without sub
                            // items becomes the collection's selected item.
                            if (_SelectedRootItem.SubItems.Count > 0)
                            {
                                _IsSubitemNodeSelected = true;
                                _SelectedRootItem.SubItems.SelectedItem = _SelectedRootItem.SubItems[0];
                            }
                            else
                            {
                                this.Items.SelectedItem = _SelectedRootItem;
                                _IsSubitemNodeSelected = false;
                            }                            
                            OnSelectedItemChanged(new EventArgs());
                            break;
                        }
                        else
                        {
                            // Clicking the already selected sub row changes nothing and leaves
                            // doRepaint unchanged.
                            if (_SubitemNodeSelectedAtIndex != itemAt)
                            {
                                doRepaint = true;
                                _SubitemNodeSelectedAtIndex = itemAt;
                                _IsSubitemNodeSelected = true;
                                // Walks back from the clicked row to the nearest root row above
                                // it, which owns the sub item because sub rows are drawn directly
                                // under their root.
                                for (int j = (itemAt - 1); j >= 0; j--)
                                {
                                    if (_VisableItemLocations[j].Type == "root")
                                    {
                                        _SelectedRootItem = _VisableItemLocations[j].RootItemAtPosition;
                                        _SelectedRootItem.SubItems.SelectedItem = _VisableItemLocations[itemAt].SubItemAtPosition;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    itemAt++;
                }
            }
            // Hover is processed only when mouse-overs are enabled and MouseMove has stored a
            // point since the last hover change.
            if (_AllowMouseOvers && _MouseHoverLocation != new Point(-1, -1))
            {
                itemAt = 0;
                foreach (RegionHolder item in _VisableItemLocations)
                {
                    if (item.Region.Contains(_MouseHoverLocation))
                    {
                        // Still on the same row: no repaint, and the pending point stays set.
                        if (_HoveredItemAtIndex == itemAt)
                        {
                            break;
                        }
                        else
                        {
                            doRepaint = true;
                            _HoveredItemAtIndex = itemAt;
                            // Clears the pending point so later calls skip hover work until
                            // MouseMove stores a new position.
                            _MouseHoverLocation = new Point(-1, -1);
                            break;
                        }
                    }
                    itemAt++;
                }
            }
            return doRepaint;
        }

        private void _Items_ItemAdded(object sender, EventArgs e)
        {
            // Scroll range covers root rows only: 12 items at 29 px give a maximum of 348.
            int scrollHeight = _Items.Count * _ItemHeight;
            pnlContent.VerticalScroll.Maximum = scrollHeight;
            if (scrollHeight > pnlContent.Height)
            {
                btnDown.Visible = true;
                btnDown.Enabled = true;
                btnUp.Visible = true;
                btnUp.Enabled = true;
            }
            else
            {
                btnUp.Visible = false;
                btnUp.Enabled = false;
                btnDown.Visible = false;
                btnDown.Enabled = false;
            }
        }

        private void _Items_ItemRemoved(object sender, EventArgs e)
        {
            // Same range and button update as on add, so removals can hide the arrow buttons
            // again.
            int scrollHeight = _Items.Count * _ItemHeight;
            pnlContent.VerticalScroll.Maximum = scrollHeight;
            if (scrollHeight > pnlContent.Height)
            {
                btnDown.Visible = true;
                btnDown.Enabled = true;
                btnUp.Visible = true;
                btnUp.Enabled = true;
            }
            else
            {
                btnUp.Visible = false;
                btnUp.Enabled = false;
                btnDown.Visible = false;
                btnDown.Enabled = false;
            }
        }
        /// <summary>
        /// Begin scrolling down the control
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void btnDown_MouseDown(object sender, MouseEventArgs e)
        {
            // A new scrolling thread is started only when the current one is not running, so
            // repeated presses do not stack threads; false makes DoScroll scroll down.
            lock (_BackgroundScroller)
            {
                if (_BackgroundScroller.ThreadState != ThreadState.Running)
                {
                    _BackgroundScroller = new System.Threading.Thread(DoScroll);
                    _BackgroundScroller.Start(false);
                }
            }
        }

        /// <summary>
        /// Begin scrolling up the control
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void btnUp_MouseDown(object sender, MouseEventArgs e)
        {
            // Same start logic as the Down button, with true making DoScroll scroll up.
            lock (_BackgroundScroller)
            {
                if (_BackgroundScroller.ThreadState != ThreadState.Running)
                {
                    _BackgroundScroller = new System.Threading.Thread(DoScroll);
                    _BackgroundScroller.Start(true);
                }
            }
        }

        /// <summary>
        /// Abort the background thread
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void btnUp_MouseUp(object sender, MouseEventArgs e)
        {
            lock (_BackgroundScroller)
            {
                // Stops the scrolling thread when the Up button is released.
                if (_BackgroundScroller.ThreadState != ThreadState.Stopped || _BackgroundScroller.ThreadState != ThreadState.Aborted)
                {
                    _BackgroundScroller.Abort();
                }
            }

        }

        /// <summary>
        /// Abort the background thread
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void btnDown_MouseUp(object sender, MouseEventArgs e)
        {
            lock (_BackgroundScroller)
            {
                // Stops the scrolling thread when the Down button is released.
                _BackgroundScroller.Abort();
            }
        }

       /// <summary>
       /// Scroll the control with the mousewheel
       /// </summary>
       /// <param name="sender">The object that sent the event</param>
       /// <param name="e">Event arguments</param>
        private void AccentListView_MouseWheel(object sender, MouseEventArgs e)
        {            
            // Negative Delta means scrolling down. Values between -49 and -1 move by SmallChange
            // and -50 or lower by LargeChange, so a standard notch of 120 takes the large step.
            if (e.Delta < 0 && e.Delta > -50)
            {
                if (pnlContent.VerticalScroll.Value != pnlContent.VerticalScroll.Maximum)
                {
                    // Clamps to Maximum instead of overshooting; setting Value outside
                    // Minimum..Maximum throws ArgumentOutOfRangeException.
                    if (pnlContent.VerticalScroll.Value + pnlContent.VerticalScroll.SmallChange < pnlContent.VerticalScroll.Maximum)
                    {
                        pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Value + pnlContent.VerticalScroll.SmallChange;
                    }
                    else
                    {
                        pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Maximum;
                    }
                }
            }
            else if (e.Delta <= -50)
            {
                // Large downward step, clamped to Maximum as above.
                if (pnlContent.VerticalScroll.Value != pnlContent.VerticalScroll.Maximum)
                {
                    if (pnlContent.VerticalScroll.Value + pnlContent.VerticalScroll.LargeChange < pnlContent.VerticalScroll.Maximum)
                    {
                        pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Value + pnlContent.VerticalScroll.LargeChange;
                    }
                    else
                    {
                        pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Maximum;
                    }
                }
            }
            else if (e.Delta > 0 && e.Delta < 50)
            {
                // Small upward step for Delta from 1 to 49, clamped so Value never goes below 0.
                if (pnlContent.VerticalScroll.Value != 0)
                {
                    if (pnlContent.VerticalScroll.Value - pnlContent.VerticalScroll.SmallChange > 0)
                    {
                        pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Value - pnlContent.VerticalScroll.SmallChange;
                    }
                    else
                    {
                        pnlContent.VerticalScroll.Value = 0;
                    }
                }
            }
            else
            {
                // Reached for Delta of 50 or more, and also for a Delta of 0; moves up by
                // LargeChange, clamped at 0.
                if (pnlContent.VerticalScroll.Value != 0)
                {
                    {
                        if (pnlContent.VerticalScroll.Value - pnlContent.VerticalScroll.LargeChange > 0)
                        {
                            pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Value - pnlContent.VerticalScroll.LargeChange;
                        }
                        else
                        {
                            pnlContent.VerticalScroll.Value = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the background scrolling thread
        /// </summary>
        /// <param name="shouldScrollUp">If the control should scroll up or not</param>
        private void DoScroll(object shouldScrollUp)
        {
            // Runs on the background thread; every scroll step goes through pnlContent.Invoke
            // because the panel's properties must be changed on the thread that owns it.
            bool doLoop = true;
            bool isFirstRun = true;
            // Boolean passed to Thread.Start by the button handlers; true scrolls up, false down.
            bool scrollUp = (bool)shouldScrollUp;
            while (doLoop)
            {
                pnlContent.Invoke(
                    new ScrollDownHandler(() =>
                    {
                        if (scrollUp)
                        {
                            // Scrolling up steps by SmallChange while the result stays above 0;
                            // otherwise Value is set to 0, the loop flag is cleared and the
                            // scrolling thread is stopped.
                            if (pnlContent.VerticalScroll.Value != 0 && pnlContent.VerticalScroll.Value - pnlContent.VerticalScroll.SmallChange > 0)
                            {
                                pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Value - pnlContent.VerticalScroll.SmallChange;
                            }
                            else
                            {
                                if (pnlContent.VerticalScroll.Value != 0)
                                {
                                    pnlContent.VerticalScroll.Value = 0;
                                }
                                doLoop = false;
                                _BackgroundScroller.Abort();
                            }
                        }
                        else
                        {
                            // Scrolling down steps by SmallChange and clamps the last step to
                            // Maximum.
                            if (pnlContent.VerticalScroll.Value != pnlContent.VerticalScroll.Maximum)
                            {
                                if (pnlContent.VerticalScroll.Value + pnlContent.VerticalScroll.SmallChange < pnlContent.VerticalScroll.Maximum)
                                {
                                    pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Value + pnlContent.VerticalScroll.SmallChange;
                                }
                                else
                                {
                                    pnlContent.VerticalScroll.Value = pnlContent.VerticalScroll.Maximum;
                                }
                            }
                            else
                            {
                                // At the bottom this returns from the lambda only; doLoop stays
                                // true, so the thread keeps invoking every 50 ms until the
                                // button's MouseUp stops it.
                                return;
                            }
                        }
                    })
                );
                // After the first step the thread waits 500 ms plus the regular 50 ms, giving a
                // single step on press and then a step every 50 ms while the button is held.
                if (isFirstRun)
                {
                    System.Threading.Thread.Sleep(500);
                    isFirstRun = false;
                }
                System.Threading.Thread.Sleep(50);
                continue;

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a unique name for an AccentListViewItem
        /// </summary>
        /// <returns>A valid name for an AccentListViewItem, unique to the control</returns>
        public String GetUniqueName()
        {
            // Starts from item count + 1: with 3 items it proposes "AccentListViewItem4" and moves
            // to 5 if that name is taken.
            return this.GetName("AccentListViewItem", this._Items.Count + 1);
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Internally used to generate the unique name
        /// </summary>
        /// <param name="name">The name base to use</param>
        /// <param name="index">The numeric index to use</param>
        /// <returns>A unique name</returns>
        protected internal String GetName(string name, int index)
        {
            // Compares against root item names only; each collision recurses with the next number
            // and rescans every item.
            foreach (AccentListViewItem item in _Items)
            {
                if (item.Name == string.Format("{0}{1}", name, index.ToString()))
                {
                    return GetName(name, index + 1);
                }
            }
            return string.Format("{0}{1}", name, index.ToString());
        }
        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Repaints the control- private  event method
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void _Items_RepaintControl(object sender, EventArgs e)
        {
            // Raised by the item collection to request an immediate repaint of the item area.
            pnlContent.Invalidate();
            pnlContent.Update();
        }

        /// <summary>
        /// Handles when an item is changed in the control
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void _Items_ItemChanged(object sender, EventArgs e)
        {
            // The subitem flag is updated only when the sender is a collection; a selected root
            // with sub items but none selected leaves the flag unchanged.
            if (sender is AccentListViewItemCollection)
            {
                if ((sender as AccentListViewItemCollection).SelectedItem != null)
                {
                    if ((sender as AccentListViewItemCollection).SelectedItem.SubItems.Count == 0)
                    {
                        _IsSubitemNodeSelected = false;
                    }
                    else if ((sender as AccentListViewItemCollection).SelectedItem.SubItems.SelectedItem != null)
                    {
                        _IsSubitemNodeSelected = true;
                    }
                }
                else
                {
                    _IsSubitemNodeSelected = false;
                }
            }
            // Subscribers receive the collection's own sender and arguments, not this control.
            if (_SelectedItemChanged != null)
            {
                _SelectedItemChanged(sender, e);
            }
            // Repaints so the new selection and item state show immediately.
            pnlContent.Invalidate();
            pnlContent.Update();
        }

        /// <summary>
        /// Handles the FontChanged event
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void AccentListView_FontChanged(object sender, EventArgs e)
        {
            // The arrow buttons follow the control's font family but keep a fixed 8.25 pt regular
            // size.
            btnUp.Font = new Font(this.Font.FontFamily, 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnDown.Font = new Font(this.Font.FontFamily, 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

        /// <summary>
        /// Handles the MouseClick event on the content panel
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void pnlContent_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks change selection; the location is kept in _MouseLocation for
            // IsPaintRequired and for the cursor snap in paint.
            if (e.Button == MouseButtons.Left)
            {
                _MouseLocation = e.Location;
                if (IsPaintRequired())
                {
                    // Set only when the click changed something, so paint's cursor snap acts only
                    // after a selection change.
                    _MouseClickNeedsHandled = true;
                    pnlContent.Invalidate();
                    pnlContent.Update();
                }
            }
        }

        /// <summary>
        /// Handles the MouseEnter event on the content panel
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void pnlContent_MouseEnter(object sender, EventArgs e)
        {
            // Enables hover tracking in pnlContent_MouseMove.
            _MouseIsOverList = true;
        }

        /// <summary>
        /// Handles the MouseMove event on the content panel
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void pnlContent_MouseMove(object sender, MouseEventArgs e)
        {
            if (_AllowMouseOvers && _MouseIsOverList)
            {
                // The hover point is consumed by IsPaintRequired, which repaints only if the
                // hovered row changed.
                _MouseHoverLocation = e.Location;
                if (IsPaintRequired())
                {
                    pnlContent.Invalidate();
                    pnlContent.Update();
                }
            }
        }


        /// <summary>
        /// Handles the MouseLeave event
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void pnlContent_MouseLeave(object sender, EventArgs e)
        {
            // Stops hover tracking; the last hovered row keeps its highlight until another hover
            // change.
            _MouseIsOverList = false;
        }

        #endregion

        #region Protected Virtual Methods

        /// <summary>
        /// Invokes the OnSelectedItemChanged event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            // Here the sender is this control, unlike the forwarding in _Items_ItemChanged.
            if (_SelectedItemChanged != null)
            {
                _SelectedItemChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Releases the resources used by the control
        /// </summary>
        /// <param name="disposing">Flag indicating if control can be disposed or not</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only when disposing and when it exists; the
			// base call disposes the child controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Object Layout
        /// <summary>
        /// Autogenerated method for caluculating the layout of the control
        /// </summary>
		private void InitializeComponent()
		{
            this.pnlUpArrowRegion = new System.Windows.Forms.Panel();
            this.btnUp = new System.Windows.Forms.Button();
            this.pnlDownArrowRegion = new System.Windows.Forms.Panel();
            this.btnDown = new System.Windows.Forms.Button();
            this.pnlContentHolder = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlHeaderArea = new System.Windows.Forms.Panel();
            this.pnlUpArrowRegion.SuspendLayout();
            this.pnlDownArrowRegion.SuspendLayout();
            this.pnlContentHolder.SuspendLayout();
            this.pnlHeaderArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUpArrowRegion
            // 
            this.pnlUpArrowRegion.BackColor = System.Drawing.Color.White;
            this.pnlUpArrowRegion.Controls.Add(this.btnUp);
            this.pnlUpArrowRegion.Location = new System.Drawing.Point(0, 37);
            this.pnlUpArrowRegion.Name = "pnlUpArrowRegion";
            this.pnlUpArrowRegion.Size = new System.Drawing.Size(286, 16);
            this.pnlUpArrowRegion.TabIndex = 0;
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(286, 16);
            this.btnUp.TabIndex = 0;
            this.btnUp.Text = "Up";
            this.btnUp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Visible = false;
            this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseDown);
            this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUp_MouseUp);
            // 
            // pnlDownArrowRegion
            // 
            this.pnlDownArrowRegion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlDownArrowRegion.BackColor = System.Drawing.Color.White;
            this.pnlDownArrowRegion.Controls.Add(this.btnDown);
            this.pnlDownArrowRegion.Location = new System.Drawing.Point(0, 393);
            this.pnlDownArrowRegion.Name = "pnlDownArrowRegion";
            this.pnlDownArrowRegion.Size = new System.Drawing.Size(286, 16);
            this.pnlDownArrowRegion.TabIndex = 1;
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.Location = new System.Drawing.Point(0, 0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(286, 16);
            this.btnDown.TabIndex = 1;
            this.btnDown.Text = "Down";
            this.btnDown.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Visible = false;
            this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseDown);
            this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDown_MouseUp);
            // 
            // pnlContentHolder
            // 
            this.pnlContentHolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContentHolder.Controls.Add(this.pnlContent);
            this.pnlContentHolder.Location = new System.Drawing.Point(0, 52);
            this.pnlContentHolder.Name = "pnlContentHolder";
            this.pnlContentHolder.Size = new System.Drawing.Size(313, 335);
            this.pnlContentHolder.TabIndex = 2;
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.AutoSize = true;
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(313, 335);
            this.pnlContent.TabIndex = 0;
            this.pnlContent.MouseLeave += new System.EventHandler(this.pnlContent_MouseLeave);
            this.pnlContent.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContent_Paint);
            this.pnlContent.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlContent_MouseMove);
            this.pnlContent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlContent_MouseClick);
            this.pnlContent.MouseEnter += new System.EventHandler(this.pnlContent_MouseEnter);
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.Black;
            this.lblHeader.Location = new System.Drawing.Point(17, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(266, 27);
            this.lblHeader.TabIndex = 3;
            this.lblHeader.Text = "Header";
            // 
            // pnlHeaderArea
            // 
            this.pnlHeaderArea.Controls.Add(this.lblHeader);
            this.pnlHeaderArea.Controls.Add(this.pnlUpArrowRegion);
            this.pnlHeaderArea.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderArea.Name = "pnlHeaderArea";
            this.pnlHeaderArea.Size = new System.Drawing.Size(313, 56);
            this.pnlHeaderArea.TabIndex = 4;
            this.pnlHeaderArea.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHeaderArea_Paint);
            // 
            // AccentListView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlHeaderArea);
            this.Controls.Add(this.pnlContentHolder);
            this.Controls.Add(this.pnlDownArrowRegion);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(313, 139);
            this.Name = "AccentListView";
            this.Size = new System.Drawing.Size(313, 409);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AccentListView_Paint);
            this.FontChanged += new System.EventHandler(this.AccentListView_FontChanged);
            this.pnlUpArrowRegion.ResumeLayout(false);
            this.pnlDownArrowRegion.ResumeLayout(false);
            this.pnlContentHolder.ResumeLayout(false);
            this.pnlContentHolder.PerformLayout();
            this.pnlHeaderArea.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The components within this control
        /// </summary>
        IContainer components;
        /// <summary>
        /// Strip 16 px high at y = 37 inside the header area, holding the Up button.
        /// </summary>
        private Panel pnlUpArrowRegion;
        /// <summary>
        /// Strip anchored to the bottom at y = 393, holding the Down button.
        /// </summary>
        private Panel pnlDownArrowRegion;
        /// <summary>
        /// Container for the content panel, anchored to the top, left and right below the header.
        /// </summary>
        private Panel pnlContentHolder;
        /// <summary>
        /// Pressing starts upward scrolling and releasing stops it; hidden unless root rows
        /// overflow the content panel.
        /// </summary>
        private Button btnUp;
        /// <summary>
        /// Pressing starts downward scrolling and releasing stops it; hidden unless root rows
        /// overflow the content panel.
        /// </summary>
        private Button btnDown;
        /// <summary>
        /// Surface that is painted and scrolled; its Paint and mouse events drive drawing, hit
        /// testing and selection.
        /// </summary>
        private Panel pnlContent;
        /// <summary>
        /// Shows HeaderText; its color and padding are kept in step with ForeColor and
        /// HeaderPadding.
        /// </summary>
        private Label lblHeader;
        /// <summary>
        /// Header container whose Paint handler draws the header part of the vertical separator.
        /// </summary>
        private Panel pnlHeaderArea;
        #endregion
    }
}
