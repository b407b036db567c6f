using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// <para>
    /// An extention of the SquiggleTextBox to add Autocomplete functionality.
    /// </para>
    /// </summary>
    public class AutoCompleteSquiggleTextBox : SquiggleTextBox
    {
        #region "Constants"
        /// <summary>
        /// The virtual-key codes and the key-up flag are passed to keybd_event in TabKey to
        /// synthesize a Tab or Shift+Tab press.
        /// </summary>
        private const byte VK_TAB = 0x09;
        private const byte VK_LSHIFT = 0xa0;
        private const int KEYEVENTF_KEYUP = 2;

        #endregion

        #region "Events"

        /// <summary>
        /// This is a public delegate field rather than an event, so callers can assign to it
        /// directly and replace earlier handlers.
        /// </summary>
        public EventHandler TagChanged = null;

        #endregion

        #region "Class Variable Declarations"

        private IAutoCompleteProvider _autoCompleteProvider = null;

        /// <summary>
        /// Set when Down moves focus from the text box into the list. The LostFocus handler reads
        /// it so that this move does not close the drop-down, and then resets it.
        /// </summary>
        private bool _bFromTextBoxKeyDown = false;
        private bool _bFromListViewKeyUp = false;

        private int _dropDownMaxItems = 15;

        private int _maxQueryLookupEntries = 50;

        private int _keyTimerDelay = 300;

        private ToolStripControlHost _toolstriphostListView;
        private ToolStripDropDown _toolstripdropdown;
        private ListView _lvAutoComplete;
        private bool _dropdownDisplayed = false;
        private Timer _keyTimer;
        private bool _caseSensativeMatch = false;

        #endregion

        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        internal static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        #region "Constructor & Deconstructors"

        /// <summary>
        /// <para>
        /// Constructor
        /// </para>
        /// </summary>
        public AutoCompleteSquiggleTextBox()
            : base()
        {
            _lvAutoComplete = new ListView();
            // The list has a single column with no header. RecalcDropDownSize widens this column
            // to fit the longest entry.
            _lvAutoComplete.Columns.Insert(0, "header1", -1, HorizontalAlignment.Left);
            _lvAutoComplete.MultiSelect = false;
            _lvAutoComplete.Width = 0;
            _lvAutoComplete.Height = 0;
            _lvAutoComplete.View = View.Details;
            _lvAutoComplete.FullRowSelect = true;
            _lvAutoComplete.MultiSelect = false;
            _lvAutoComplete.GridLines = false;
            _lvAutoComplete.BorderStyle = BorderStyle.None;
            _lvAutoComplete.Scrollable = false;
            _lvAutoComplete.HeaderStyle = ColumnHeaderStyle.None;
            _lvAutoComplete.LabelWrap = false;
            _lvAutoComplete.Dock = DockStyle.Fill;
            _lvAutoComplete.HideSelection = false;
            // Ascending sorting means item indices follow sorted order, not the order the provider
            // returned them.
            _lvAutoComplete.Sorting = SortOrder.Ascending;

            _toolstriphostListView = new ToolStripControlHost(_lvAutoComplete);
            _toolstriphostListView.AutoSize = true;

            _toolstripdropdown = new ToolStripDropDown();
            _toolstripdropdown.Items.Add(_toolstriphostListView);
            // With AutoClose off, the drop-down does not close on its own when focus leaves.
            // HideDropDown and the LostFocus, Click and Move handlers close it instead.
            _toolstripdropdown.AutoClose = false;
            _toolstripdropdown.Closed += _toolstripdropdown_Closed;


            _lvAutoComplete.TabStop = true;
            _lvAutoComplete.TabIndex = 50;
            _toolstripdropdown.TabStop = true;
            _toolstripdropdown.TabIndex = 51;

            this.LostFocus += AutoCompleteTextBox_LostFocus;

            this.KeyDown += AutoCompleteTextBox_KeyDown;

            _lvAutoComplete.KeyDown += _lvAutoComplete_KeyDown;

            _lvAutoComplete.Click += _lvAutoComplete_Click;
            _lvAutoComplete.DoubleClick += _lvAutoComplete_Click;

            _lvAutoComplete.LostFocus += _lvAutoComplete_LostFocus;

            _keyTimer = new Timer();

        }

        void _lvAutoComplete_LostFocus(object sender, EventArgs e)
        {
            HideDropDown();
        }

        private void SetTag(object tag)
        {
            this.Tag = tag;
            if (TagChanged != null)
            {
                try
                {
                    TagChanged(this, EventArgs.Empty);
                }
                catch (Exception) { }
            }
        }

        #region Properties

        /// <summary>
        /// <para>
        /// The Autocomplete provider object which is fed data.
        /// </para>
        /// </summary>
        public IAutoCompleteProvider AutoCompleteProvider
        {
            get
            {
                return _autoCompleteProvider;
            }
            set
            {
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted -= this.LookupCompleted;
                _autoCompleteProvider = value;
                if (_autoCompleteProvider != null)
                    _autoCompleteProvider.LookupEntryCompleted += this.LookupCompleted;
            }
        }

        /// <summary>
        /// <para>
        /// Whether or not the dropdown list of available matches is being displayed to the user.
        /// </para>
        /// </summary>
        public bool DropDownDisplayed
        {
            get
            {
                return _dropdownDisplayed;
            }
        }

        /// <summary>
        /// <para>
        /// The maximum number of matches to display in the drop down list.
        /// </para>
        /// </summary>
        public int DropDownMaxItems
        {
            get
            {
                return _dropDownMaxItems;
            }
            set
            {
                _dropDownMaxItems = value;
            }
        }

        /// <summary>
        /// <para>
        /// The total number of records which will be queried out of the provider.
        /// </para>
        /// </summary>
        public int MaxQueryLookupEntries
        {
            get
            {
                return _maxQueryLookupEntries;
            }
            set
            {
                _maxQueryLookupEntries = value;
            }
        }

        /// <summary>
        /// <para>
        /// The delay, in milliseconds, between keypresses before the provider is queried.
        /// </para>
        /// </summary>
        public int KeyTimerDelay
        {
            get
            {
                return _keyTimerDelay;
            }
            set
            {
                _keyTimerDelay = value;
            }
        }

        /// <summary>
        /// <para>
        /// Whether or not to perform case sensative matches.
        /// </para>
        /// </summary>
        public bool CaseSensativeMatch
        {
            get
            {
                return _caseSensativeMatch;
            }
            set
            {
                _caseSensativeMatch = value;
            }
        }

        #endregion

        /// <summary>
        /// <para>
        /// Used to let certain keys passthru the normal function behavior.
        /// </para>
        /// </summary>
        /// <param name="keyData">
        /// <para>
        /// The key pressed.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// True, if key should bypass default behavior.  False, otherwise.
        /// </para>
        /// </returns>
        
        protected override bool IsInputKey(Keys keyData)
        {
            // Tab and Shift+Tab are treated as input keys only while the drop-down shows matches
            // for non-empty text. This lets the KeyDown handler use Tab to accept a match instead
            // of the form moving focus first.
            if (!String.IsNullOrEmpty(this.Text) && _dropdownDisplayed)
            {
                if ((keyData == Keys.Tab) || (keyData == (Keys.Shift | Keys.Tab)))
                {
                    return true;
                }
                else
                {
                    return base.IsInputKey(keyData);
                }
            }
            else
            {
                return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// <para>
        /// This has to be set before this control can work.
        /// </para>
        /// </summary>
        /// <param name="prov">
        /// <para>
        /// The Provider object to use for querying data.
        /// </para>
        /// </param>
        /// <param name="parentForm">
        /// <para>
        /// The parent form to attach hooks to.
        /// </para>
        /// </param>
        public void SetProvider(IAutoCompleteProvider prov, Control parentForm)
        {
            if (prov == null)
            {
                return;
            }

            _autoCompleteProvider = prov;
			// LookupCompleted is detached first, so calling SetProvider twice with the same
			// provider still runs the handler once per lookup.
			_autoCompleteProvider.LookupEntryCompleted -= this.LookupCompleted;
			_autoCompleteProvider.LookupEntryCompleted += this.LookupCompleted;
            if (parentForm != null)
            {
                // Clicking or moving the parent form is treated like losing focus, so the
                // drop-down, which does not close itself, goes away.
                parentForm.Click += AutoCompleteTextBox_LostFocus;
                parentForm.Move += AutoCompleteTextBox_LostFocus;
            }
        }

        /// <summary>
        /// <para>
        /// Overrides the OnKeyDown method of the Control class.
        /// </para>
        /// </summary>
        /// <param name="e">
        /// <para>
        /// The KeyEventArgs object.
        /// </para>
        /// </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Handled)
            {
                // Event has already been handled, so don't handle.
                return;
            }

            if (AutoCompleteProvider == null)
            {
                // No provider, so can't query.  Don't fire an events.
                return;
            }

            // Stops the pending lookup on every key press, so a query is only made after the user
            // pauses for KeyTimerDelay milliseconds.
            if (_keyTimer != null)
            {
                _keyTimer.Stop();
                _keyTimer.Enabled = false;
            }

            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                return;
            }

            // Navigation and modifier keys do not change the text, so they do not start a new
            // lookup.
            if (!(e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Left ||
                e.KeyCode == Keys.Right ||
                e.KeyCode == Keys.ControlKey ||
                e.KeyCode == Keys.Menu ||
                e.KeyCode == Keys.Tab ||
                e.KeyCode == (Keys.Shift | Keys.Tab) ||
                e.KeyCode == Keys.ShiftKey ||
                e.KeyCode == Keys.End ||
                e.KeyCode == Keys.Home ||
                e.KeyCode == Keys.Prior ||
                e.KeyCode == Keys.Next ||
                e.KeyCode == Keys.Insert))
            {
                // Each qualifying key press creates a fresh timer with its own Tick handler.
                // Earlier timers are stopped but not disposed.
                _keyTimer = new Timer();
                _keyTimer.Interval = _keyTimerDelay;
                _keyTimer.Tick += new EventHandler(_keyTimer_Tick);
                _keyTimer.Enabled = true;
                _keyTimer.Start();
            }

        }

        private void _keyTimer_Tick(object sender, EventArgs e)
        {
            if (AutoCompleteProvider == null)
            {
                return;
            }

            _keyTimer.Stop();
            _keyTimer.Enabled = false;

            if (String.IsNullOrEmpty(this.Text))
            {
                HideDropDown();
                SetTag(null);
            }
            else
            {
                // The lookup result arrives through LookupCompleted, which may run on another
                // thread.
                AutoCompleteProvider.LookupEntry(this.Text, _maxQueryLookupEntries);
            }
        }

        private void LookupCompleted(object sender, CompletedListEventArgs e)
        {
            // Marshals the result onto the UI thread before any control is touched.
            if (this != null && this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<CompletedListEventArgs>(LookupCompleted), sender, e);
                return;
            }

            try
            {
                if (e == null)
                {
                    HideDropDown();
                    SetTag(null);
                    return;
                }

                // Results are dropped if the text has changed since the query was made. The
                // comparison ignores case, using the current culture.
                if ((String.Compare(e.OriginalSearchString, this.Text, true, System.Globalization.CultureInfo.CurrentCulture) != 0))
                {
                    HideDropDown();
                    return;
                }

                if (e.CompletedList == null || e.CompletedList.Count == 0)
                {
                    HideDropDown();
                    SetTag(null);
                    return;
                }

                ClearItems();
                object tagValue = null;
                ListViewItem item;
                foreach (ReturnedValue retVal in e.CompletedList)
                {
                    item = new ListViewItem(retVal.DisplayValue);
                    item.Tag = retVal.TagValue;
                    _lvAutoComplete.Items.Add(item);
                    // An entry whose display value exactly matches the typed text, case included,
                    // supplies the Tag. If there are several exact matches, the last one wins.
                    if (this.Text == retVal.DisplayValue)
                    {
                        tagValue = retVal.TagValue;
                    }
                }

                this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                _lvAutoComplete.UseWaitCursor = false;
                RecalcDropDownSize();
                ShowDropDown(true);
                // The Tag is only replaced, and TagChanged raised, when the reference actually
                // differs.
                if (tagValue != this.Tag)
                {
                    SetTag(tagValue);
                }
            }
            catch (Exception ex)
            {
                PELMEDEX.Windows.Forms.TraceTopics.PELMEDEXWindowsForms.exception(ex);
                HideDropDown();
                SetTag(null);
            }
        }

        private void ShowDropDown(bool autoSelect)
        {
            //Set properties if you need and then display.
            // Made visible rather than opened with Show, which under Mono hands the keyboard to
            // the drop-down and keeps the keys from the box and its list.
            _toolstripdropdown.Location = PointToScreen(new Point(1, this.Height + 1));
            _toolstripdropdown.Visible = true;
            _dropdownDisplayed = true;
            if (autoSelect)
            {
                if (_lvAutoComplete.Items.Count > 0)
                {
                    _lvAutoComplete.Items[0].Focused = true;
                    _lvAutoComplete.Items[0].Selected = true;
                }
                // Gives focus back to the text box after showing the list, so typing continues
                // there while the first item is preselected.
                this.Focus();
            }

        }

        private void HideDropDown()
        {
            this.ClearItems();
            if (_toolstripdropdown != null)
            {
                _toolstripdropdown.Close(ToolStripDropDownCloseReason.CloseCalled);
            }
            _dropdownDisplayed = false;
        }

        private void ClearItems()
        {
            // Uses a synchronous Invoke, unlike the BeginInvoke in LookupCompleted, so the items
            // are cleared before the caller continues.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ClearItems));
                return;
            }

            _lvAutoComplete.Items.Clear();
        }

        /// <summary>
        /// <para>
        /// Resizes the drop down listview so it can display all of the matches.
        /// </para>
        /// </summary>
        private void RecalcDropDownSize()
        {
            _lvAutoComplete.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

            float widestString = 0;
            _lvAutoComplete.Font = this.Font;
            using (Graphics gfx = _lvAutoComplete.CreateGraphics())
            {
                foreach (ListViewItem item in _lvAutoComplete.Items)
                {
                    widestString = Math.Max(widestString, gfx.MeasureString(item.Text, _lvAutoComplete.Font).Width);
                }
            }
            // The width is the larger of the auto-sized width and the measured width, plus 1
            // pixel. For example, auto 120 and measured 131.6 give 132 + 1 = 133.
            _lvAutoComplete.Columns[0].Width = Math.Max(_lvAutoComplete.Columns[0].Width, Convert.ToInt32(widestString)) + 1;

            int numItems = _lvAutoComplete.Items.Count;

            int scrollBarWidth = 0;
            // Above DropDownMaxItems, the list is capped at that many rows and scrolls, with 15
            // pixels reserved for the scroll bar.
            if (_lvAutoComplete.Items.Count > _dropDownMaxItems)
            {
                numItems = _dropDownMaxItems;
                _lvAutoComplete.Scrollable = true;
                scrollBarWidth = 15;
            }
            else
            {
                _lvAutoComplete.Scrollable = false;
            }

            // One extra row of padding is added, and each row is the font height plus 2. For
            // example, 15 rows at font height 13 give 16 × 15 = 240 pixels.
            _lvAutoComplete.Height = (numItems + 1) * (_lvAutoComplete.Font.Height + 2);
            _lvAutoComplete.Width = _lvAutoComplete.Columns[0].Width + 10 + scrollBarWidth;
            // If the list would be at least twice the text box's width, it is narrowed to exactly
            // the text box's width.
            if (_lvAutoComplete.Width >= this.Width * 2)
            {
                _lvAutoComplete.Width = this.Width;
            }
            _lvAutoComplete.Update();
        }

        private void _toolstripdropdown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _dropdownDisplayed = false;
        }

        private void _lvAutoComplete_Click(object sender, EventArgs e)
        {
            if (_lvAutoComplete.SelectedItems.Count > 0)
            {
                if (_lvAutoComplete.SelectedItems.Count > 0)
                {
                    this.Text = _lvAutoComplete.SelectedItems[0].Text;
                    SetTag(_lvAutoComplete.SelectedItems[0].Tag);
                }
                HideDropDown();
            }
        }


        /// <summary>
        /// <para>
        /// Used only to justify the _bFromListViewKeyUp variable.
        /// </para>
        /// </summary>
        /// <param name="sender">
        /// <para>
        /// The sender.
        /// </para>
        /// </param>
        /// <param name="e">
        /// <para>
        /// <see cref="ToolStripDropDownClosingEventArgs"/>
        /// </para>
        /// </param>
        private void _toolstripdropdown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.CloseCalled &&
                _bFromListViewKeyUp == true)
            {
                e.Cancel = false;
                _bFromListViewKeyUp = false;
            }
        }

        private void _lvAutoComplete_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Up && _lvAutoComplete.SelectedIndices.Count > 0)
            {
                // SelectedIndices[0] is only read when an item is selected.
                // The text shows the item the Up key is moving to, stopping at the first item.
                if (_lvAutoComplete.SelectedIndices[0] == 0)
                {
                    this.Text = _lvAutoComplete.Items[0].Text;
                    SetTag(_lvAutoComplete.Items[0].Tag);
                }
                else
                {
                    this.Text = _lvAutoComplete.Items[(_lvAutoComplete.SelectedIndices[0] - 1)].Text;
                    SetTag(_lvAutoComplete.Items[(_lvAutoComplete.SelectedIndices[0] - 1)].Tag);
                }
            }

            if (e.KeyCode == Keys.Down && _lvAutoComplete.SelectedIndices.Count > 0)
            {
                // Same for Down: the text and Tag follow the item below the selection, stopping at
                // the last item.
                if (_lvAutoComplete.SelectedIndices[0] == (_lvAutoComplete.Items.Count - 1))
                {
                    this.Text = _lvAutoComplete.Items[(_lvAutoComplete.Items.Count - 1)].Text;
                    SetTag(_lvAutoComplete.Items[(_lvAutoComplete.Items.Count - 1)].Tag);
                }
                else
                {
                    this.Text = _lvAutoComplete.Items[(_lvAutoComplete.SelectedIndices[0] + 1)].Text;
                    SetTag(_lvAutoComplete.Items[(_lvAutoComplete.SelectedIndices[0] + 1)].Tag);
                }
            }

            // Return or Tab accepts the current text and closes the list. Focus comes back to the
            // box, and the Tab press is then re-sent so focus moves on as normal, backwards for
            // Shift+Tab.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab || e.KeyCode == (Keys.Shift | Keys.Tab))
            {
                HideDropDown();
                this.Focus();
                e.Handled = true;
                if (e.KeyCode == (Keys.Shift | Keys.Tab))
                {
                    TabKey(true);
                }
                else
                {
                    TabKey(false);
                }
            }

        }

        private void AutoCompleteTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                HideDropDown();
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Down)
            {
                if (String.IsNullOrEmpty(this.Text.Trim()))
                {
                    return;
                }

                if (!_dropdownDisplayed)
                {
                    // Down with the drop-down closed runs the lookup at once instead of waiting
                    // for the timer.
                    _keyTimer_Tick(null, null);
                    e.Handled = true;
                    return;
                }
                _bFromTextBoxKeyDown = true;
                this._lvAutoComplete.Select();
                this._lvAutoComplete.Focus();
                if (_lvAutoComplete.Items.Count > 0)
                {
                    this.Text = _lvAutoComplete.Items[0].Text;
                    SetTag(_lvAutoComplete.Items[0].Tag);
                }
                e.Handled = true;
                return;
            }

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab || e.KeyCode == (Keys.Shift | Keys.Tab))
            {
                if (String.IsNullOrEmpty(this.Text))
                {
                    return;
                }

                // The selected item is only taken when exactly one is selected. In every case the
                // key is consumed and Tab is re-sent.
                if (_lvAutoComplete.Items.Count > 0 && _lvAutoComplete.SelectedItems != null)
                {
                    if (_lvAutoComplete.SelectedItems.Count == 1)
                    {
                        this.Text = _lvAutoComplete.SelectedItems[0].Text;
                        SetTag(_lvAutoComplete.SelectedItems[0].Tag);
                        HideDropDown();
                    }
                }
                e.Handled = true;
                if (e.KeyCode == (Keys.Shift | Keys.Tab))
                {
                    TabKey(true);
                }
                else
                {
                    TabKey(false);
                }
            }
        }

        private void AutoCompleteTextBox_LostFocus(object sender, EventArgs e)
        {
            // Focus passing into the list or the drop-down, or the Down-key hand-off, does not
            // close the list. Any other loss of focus closes it.
            if ((this._bFromTextBoxKeyDown == false) &&
                    (this._lvAutoComplete.Focused == false) &&
                    (this._toolstripdropdown.Focused == false)
                )
            {
                //the user has lost focus and either didn't hit escape or didn't choose any
                //menu choice so choose the top one if there is only 1.
                if (_lvAutoComplete.Items.Count == 1)
                {
                    if (_caseSensativeMatch)
                    {
                        if (this.Text.Equals(_lvAutoComplete.Items[0].Text, StringComparison.Ordinal))
                        {
                            this.Text = _lvAutoComplete.Items[0].Text;
                            SetTag(_lvAutoComplete.Items[0].Tag);
                        }
                    }
                    else
                    {
                        if (this.Text.Equals(_lvAutoComplete.Items[0].Text, StringComparison.OrdinalIgnoreCase))
                        {
                            this.Text = _lvAutoComplete.Items[0].Text;
                            SetTag(_lvAutoComplete.Items[0].Tag);
                        }
                    }
                }
                HideDropDown();
                return;
            }
            _bFromTextBoxKeyDown = false;

        }

        #region "Dispose Methods"
        /// <summary>
        /// <para>
        /// To handle the Dispose() method type calls.
        /// </para>
        /// </summary>
        /// <param name="disposing">
        /// <para>
        /// Whether or not the object is beign disposed properly.
        /// </para>
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_toolstripdropdown != null)
                {
                    _toolstripdropdown.Dispose();
                    _toolstripdropdown = null;
                }
            }
           
            base.Dispose(disposing);
        }

        #endregion

        private void TabKey(bool shift)
        {
            // Moves the focus on in the tab order, backwards for Shift+Tab, as the Tab key would.
            Control container = TopLevelControl ?? Parent;
            if (container != null)
            {
                container.SelectNextControl(this, !shift, true, true, true);
            }
        }
        #endregion
    }
}
