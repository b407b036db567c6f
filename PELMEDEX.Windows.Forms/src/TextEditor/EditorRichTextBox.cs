/*
 * Colors the text of a RichTextBox by rebuilding its whole RTF after every change, and offers a
 * popup list of completions drawn from the configured element classifications. A text change
 * reaches ParseText through OnTextChanged. ParseText records an undo snapshot, cuts each line into
 * tokens with GetTokenSplit, and writes RTF with SetElementFont and SetDefaultSettings around each
 * run. It then assigns the RTF back, restores the caret and scroll position, and decides whether
 * the popup stays open. The _IsParsing flag is shared state that stops this rebuild from
 * re-entering itself and swallows paint and scroll events while it runs. WndProc intercepts keys
 * for the control's own undo and redo and for moving through, accepting or closing the popup;
 * SetIntellisenseItems fills the popup, and ShowIntellisense and HideIntellisense show and hide
 * it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using PELMEDEX.Collections;
using PELMEDEX.Interop.Windows;
using InteropForms = PELMEDEX.Interop.Windows.Forms.ControlExtensions;

#endregion

namespace PELMEDEX.Windows.Forms.TextEditor
{
    /// <summary>
    /// Provides a rich text box control that supports intellisense IDE style behavior.
    /// </summary>
    [Guid("E04EB7B1-9789-4713-AEBA-14EFDCC49763")]
    public class EditorRichTextBox : RichTextBox, ICanUndoRedo
    {
        #region Fields

        /// <summary>
        /// True only while ParseText runs. While it is set, ParseText returns at once,
        /// OnTextChanged neither reparses nor raises TextChanged, WM_PAINT is dropped and OnVScroll
        /// is swallowed. The flag is needed because assigning Rtf inside ParseText raises a text
        /// change of its own.
        /// </summary>
        private bool _IsParsing;
        /// <summary>
        /// Built lazily by the first ParseText from the default, error, string and classification
        /// fonts, so it stays null until text is first parsed.
        /// </summary>
        private RtfHeaderBuilder _RtfHeaderBuilder;

        /// <summary>
        /// Re-entry guard for SetIntellisenseItems. It is set while the popup list is being
        /// rebuilt, and a nested call then returns true without touching the list.
        /// </summary>
        private bool _IsFilteringIntellisense;

        /// <summary>
        /// These five flags track which character formats are switched on at the current point of
        /// the RTF being written. SetElementFont and SetDefaultSettings emit a toggle only when the
        /// wanted state differs from the flag, then update the flag. The flags are not reset
        /// between parses.
        /// </summary>
        private bool _IsBold;
        private bool _IsItalic;
        private bool _IsUnderline;
        private bool _IsStrikeThrough;
        private bool _IsWaveUnderline;

        /// <summary>
        /// Created in OnCreateControl only when a parent form is found, started by ShowIntellisense
        /// and stopped by HideIntellisense. Each tick checks whether the application window has
        /// lost the foreground.
        /// </summary>
        private Timer _FocusCheckTimer;

        /// <summary>
        /// Nearest Form ancestor found in OnCreateControl. Its move, resize, region and closing
        /// events all close the popup, because the popup is placed in screen coordinates taken from
        /// the caret.
        /// </summary>
        private Form _ParentForm;

        /// <summary>
        /// Cached, sorted completion list; null means it must be rebuilt by BuildIntellisenseItems
        /// before use. It is set back to null whenever the classification list or any
        /// classification's item list reports a modification.
        /// </summary>
        private List<IntellisenseItem> _IntellisenseItems;

        /// <summary>
        /// While true, HideIntellisense does nothing. ShowIntellisense sets it during its own show
        /// sequence and clears it in a finally block, which also ends any suspension made through
        /// SuspendIntellisenseHiding.
        /// </summary>
        private bool _SuspendHidingIntellisense;
        /// <summary>
        /// Set on WM_KEYDOWN when Return or Tab accepted a popup item, so that the following
        /// WM_CHAR for the same key is dropped and the flag is cleared there.
        /// </summary>
        private bool _IntellisenseKeyTaken;

        /// <summary>
        /// When true, pressing the period key while the popup is closed opens it.
        /// </summary>
        private bool _PeriodForcesIntellisense;
        private bool _AutoPopIntellisenseAsTyping;

        /// <summary>
        /// Separate window that holds _IntellisenseItemsControl. Its Visible property is the only
        /// source of IsIntellisenseOpen, and its screen bounds are set by SetIntellisenseLocation.
        /// </summary>
        private readonly ControlHost _IntellisenseControlHost;

        /// <summary>
        /// True while Undo or Redo applies a stored state. The parse triggered by that state change
        /// then neither records a new undo entry nor clears the redo stack.
        /// </summary>
        private bool _IsUndoOrRedoing;

        /// <summary>
        /// Container created in InitializeComponent that owns the context menu, both tooltips and
        /// the focus check timer; Dispose releases them all through it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Assigned as the control's ContextMenuStrip in InitializeComponent. Being protected, the
        /// menu and its items can be reached from derived classes.
        /// </summary>
        protected System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        protected System.Windows.Forms.ToolStripMenuItem _CutToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem _CopyToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem _PasteToolStripMenuItem;
        protected System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
        protected System.Windows.Forms.ToolStripMenuItem _UndoToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem _RedoToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem _DeleteToolStripMenuIem;
        protected System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;
        protected System.Windows.Forms.ToolStripMenuItem _SelectAllToolStripMenuItem;
        /// <summary>
        /// Receives both error messages and element descriptions in OnMouseMove. Its AutomaticDelay
        /// is zero, so the tip appears without the usual hover delay.
        /// </summary>
        private ToolTip _ToolTip;
        private ToolTip _ErrorToolTip;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the bool value indicating whether the word matching is case sensitive.
        /// </summary>
        [Description("Whether or not word matching is case sensitive.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool CaseSensitive
        {
            get
            {
                // When false, GetTokenSplit upper-cases tokens and ParseText upper-cases each
                // item's text before comparing, so "print" and "PRINT" both match an item "Print".
                return _CaseSensitive;
            }
            set
            {
                // Only stores the flag; coloring changes on the next ParseText, because setting it
                // does not reparse.
                _CaseSensitive = value;
            }
        }
        /// <summary>
        /// Gets or sets the bool value indicating whether the control will enable auto complete.
        /// </summary>
        /// <seealso cref="AutoPopIntellisenseAsTyping"/>
        /// <seealso cref="FilterIntellisenseAsTyping"/>
        [Description("Whether or not to enable auto complete.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool EnableIntellisense
        {
            get
            {
                return _EnableIntellisense;
            }
            set
            {
                _EnableIntellisense = value;
            }
        }
        /// <summary>
        /// Gets or sets whether to filter the auto complete intellisense to the current word.
        /// </summary>
        /// <seealso cref="EnableIntellisense"/>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Whether or not to filter the auto complete intellisense while typing.")]
        public bool FilterIntellisenseAsTyping
        {
            get
            {
                return _FilterIntellisenseAsTyping;
            }
            set
            {
                // When false, SetIntellisenseItems never reads the current word, so the popup
                // shows the full list. DetermineIfShowIntellisenseFromTextChanged then also stops
                // refreshing the list while typing.
                _FilterIntellisenseAsTyping = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the control recognizes strings.
        /// </summary>
        [Description("Whether or not to treat double quotes as a string.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool DoubleQuotesAreLiteralStrings
        {
            get
            {
                return _DoubleQuotesAreLiteralStrings;
            }
            set
            {
                // Controls three things: string detection in ParseText, quote splitting in
                // GetTokenSplit, and whether an unclosed string before the caret blocks
                // ShowIntellisense and CompleteWord.
                _DoubleQuotesAreLiteralStrings = value;
            }
        }
        /// <summary>
        /// Whether or not to automatically display intellisense dialog while typing.
        /// </summary>
        /// <seealso cref="EnableIntellisense"/>
        /// <seealso cref="FilterIntellisenseAsTyping"/>
        [Description("Whether or not to automatically display intellisense dialog while typing.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AutoPopIntellisenseAsTyping
        {
            get
            {
                return _AutoPopIntellisenseAsTyping;
            }
            set
            {
                // When true and the popup is closed, each reparse that does not end in a hide
                // calls ShowIntellisense, so the list pops up as the user types.
                _AutoPopIntellisenseAsTyping = value;
            }
        }
        /// <summary>
        /// Gets or sets the element definitions that the text editor uses.
        /// </summary>
        [Description("The collection of element definitions.")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NotifyingList<ElementClassification> ElementDefinitions
        {
            get
            {
                // ParseText walks this list in order and applies the first classification that has
                // a matching item, so order decides which font wins when several classifications
                // match one token.
                return _ElementClassifications;
            }
            set
            {
                _ElementClassifications = value;
            }
        }
        /// <summary>
        /// Gets or sets the word seperator characters that the text editor uses.
        /// </summary>
        [Description("The characters that represent word seperators.")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NotifyingList<char> WordSeperators
        {
            get
            {
                return _WordSeperators;
            }
            set
            {
                // Used in three places: GetTokenSplit splits tokens on these characters, ParseText
                // writes them one by one in the current font, and GetCurrentWord uses them to
                // bound the word at the caret. With an empty list, a line outside strings and
                // errors is one token.
                _WordSeperators = value;
            }
        }
        /// <summary>
        /// Gets or sets the element font that the error element uses.
        /// </summary>
        [Description("The element font to use for errors.")]
        [Category("Appearance")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ElementFont ErrorElementFont
        {
            get
            {
                return _ErrorElementFont;
            }
            set
            {
                // Read when the RTF header is built on the first parse, and by SetElementFont for
                // every error run.
                _ErrorElementFont = value;
            }
        }
        /// <summary>
        /// Gets or sets the element font that the string element uses.
        /// </summary>
        [Description("The element font to use for strings.")]
        [Category("Appearance")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ElementFont StringElementFont
        {
            get
            {
                return _StringElementFont;
            }
            set
            {
                _StringElementFont = value;
            }
        }
        /// <summary>
        /// Gets or sets the bool value indicating whether to use the element classification font on intellisense items.
        /// </summary>
        /// <seealso cref="EnableIntellisense"/>
        [Description("Whether or not to use the element classification font on intellisense items.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool UseElementClassificationFontOnIntellisenseItems
        {
            get
            {
                // Forwarded to the items control, which stores the setting itself; this editor
                // keeps no copy of it.
                return _IntellisenseItemsControl.UseElementClassificationFontOnIntellisenseItems;
            }
            set
            {
                _IntellisenseItemsControl.UseElementClassificationFontOnIntellisenseItems = value;
            }
        }
        /// <summary>
        /// Gets or sets the bool value indicating whether an intellisense is open is open.
        /// </summary>
        /// <seealso cref="EnableIntellisense"/>
        [Description("Whether or not intellisense is open.")]
        public bool IsIntellisenseOpen
        {
            get
            {
                // Reports the host window's visibility, so it is true from ShowIntellisense until
                // HideIntellisense, whatever has focus.
                return _IntellisenseControlHost.Visible;
            }
        }
        /// <summary>
        /// Gets a bool value indicating whether this editor or the intellisense dialog has the input focus.
        /// </summary>
        /// <seealso cref="HideIntellisense"/>
        /// <seealso cref="IsIntellisenseOpen"/>
        public new bool Focused
        {
            get
            {
                // Hides the base property and also reports true whenever the popup is visible.
                // SetIntellisenseItems and ShowIntellisense therefore treat an open popup as
                // focus. OnLostFocus reads base.Focused directly to get the editor's own state.
                return base.Focused || IsIntellisenseOpen;
            }
        }

        #endregion

        /// <summary>
        /// Last text, scroll position and caret recorded as the current state. ParseText compares
        /// Text with it to tell a real edit from a reformat; on a real edit the old snapshot goes
        /// to the undo list and a new one replaces it.
        /// </summary>
        private EditorStateInfo _LatestState = new EditorStateInfo();

        #region Fields

        /// <summary>
        /// Absolute index of an opening quote that has no closing quote on its line, or -1.
        /// ParseText resets it at the start of each parse. ShowIntellisense and CompleteWord do
        /// nothing useful once the caret is at or after it.
        /// </summary>
        private int _UncompletedStringStart = -1;

        /// <summary>
        /// Rebuilt by every parse, with one entry per token matched by a classification, holding
        /// its absolute start and length. GetElementItemSelection searches it for hover tooltips
        /// and caret lookups.
        /// </summary>
        private List<ElementItemSelection> _ElementItemSelections = new List<ElementItemSelection>();
        private NotifyingList<ElementClassification> _ElementClassifications = new NotifyingList<ElementClassification>();
        private NotifyingList<char> _WordSeperators = new NotifyingList<char>();

        private bool _DoubleQuotesAreLiteralStrings = true;
        private bool _CaseSensitive = true;
        private bool _EnableIntellisense = true;
        private bool _FilterIntellisenseAsTyping = true;

        private ElementFont _ErrorElementFont = ElementFont.GetDefaultErrorElementFont();
        private ElementFont _StringElementFont = ElementFont.GetDefaultStringElementFont();

        private IntellisenseItemsControl _IntellisenseItemsControl = new IntellisenseItemsControl();

        /// <summary>
        /// Cap on the undo list. EnsureMaxUndoHistoryItems trims the list to it whenever an entry
        /// is added.
        /// </summary>
        private int _MaxUndoHistoryItems = 250;

        /// <summary>
        /// Redo states in last-undone-first order. ParseText clears it whenever a new edit is
        /// recorded.
        /// </summary>
        private Stack<EditorStateInfo> _RedoStack = new Stack<EditorStateInfo>();
        /// <summary>
        /// Undo states with the newest at index 0. Undo takes from the front and the cap trims the
        /// tail, where the oldest entries are.
        /// </summary>
        private List<EditorStateInfo> _UndoList = new List<EditorStateInfo>();
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorRichTextBox"/> class.
        /// </summary>
        public EditorRichTextBox()
        {
            // Must run first, because the rest of the constructor subscribes to ContextMenuStrip,
            // which InitializeComponent assigns.
            InitializeComponent();

            // Don't do the following at design time
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            AcceptsTab = true;
            // The menu opening now has two handlers: this one closes the popup so it does not
            // cover the menu, and _ContextMenuStrip_Opening, wired in InitializeComponent, enables
            // the menu items.
            ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);

            // Wsa property AutoWordSelection obsolete, but removal of it results in change of 
            // clipboard drag and drop to URL - leaving it in for now as method that works
            AutoWordSelection = true;

            // A click, a double-click or a scroll in the popup list each hand focus back to the
            // editor, so keystrokes keep going to the text.
            _IntellisenseItemsControl.MouseClick += new MouseEventHandler(_IntellisenseItemsControl_MouseClick);
            _IntellisenseItemsControl.MouseDoubleClick += new MouseEventHandler(_IntellisenseItemsControl_MouseDoubleClick);
            _IntellisenseItemsControl.Scrolled += new EventHandler<EventArgs<ScrollOrientation>>(_IntellisenseItemsControl_Scrolled);
            // The host wraps the already wired items control; the readonly field is assigned only
            // here.
            _IntellisenseControlHost = new ControlHost(_IntellisenseItemsControl);

            // The handler also subscribes to each classification's item list, so adding
            // classifications or items clears the cached completion list.
            _ElementClassifications.Modified += new EventHandler(_ElementClassifications_Modified);
        }
        #endregion

        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Hide intellisense (if it is open) so that it doesn't block the context menu from appearing
            if (this.IsIntellisenseOpen)
            {
                this.HideIntellisense();
            }
        }

        #region Event Handlers

        private void _FocusCheckTimer_Tick(object sender, EventArgs e)
        {
            // Acts only when the popup is open and a parent form exists. The timer is started only
            // after a parent form was found, so the null check matches OnCreateControl.
            if (_ParentForm != null && IsIntellisenseOpen)
            {
                IntPtr hwnd = Win32.GetForegroundWindow();
                // If the foreground window is neither the parent form nor the popup host, another
                // window has been activated, and the popup would otherwise float over it.
                if (_ParentForm.Handle != hwnd && _IntellisenseControlHost.Handle != hwnd)
                {
                    HideIntellisense();
                }
            }
        }
        private void _ElementClassifications_Modified(object sender, EventArgs e)
        {
            foreach (ElementClassification classification in _ElementClassifications)
            {
                // Every Modified event subscribes each classification now in the list, so a
                // classification present across several events gets the handler more than once;
                // the handler only clears the cache.
                classification.Items.Modified += new EventHandler(Items_Modified);
            }
            _IntellisenseItems = null;
        }
        private void Items_Modified(object sender, EventArgs e)
        {
            _IntellisenseItems = null;
        }
        private void _IntellisenseItemsControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The selection was made by the first click of the double-click; accepting replaces
            // the current word, and focus returns to the editor for further typing.
            AcceptIntellisenseItem();
            Focus();
        }
        private void _IntellisenseItemsControl_MouseClick(object sender, MouseEventArgs e)
        {
            Focus();
        }
        private void _IntellisenseItemsControl_Scrolled(object sender, EventArgs<ScrollOrientation> e)
        {
            Focus();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseWheel"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (IsIntellisenseOpen)
            {
                // A negative Delta means the wheel turned toward the user. The selection then
                // moves down with wrap-around; for example, with 5 items, index 4 goes to (4 + 1)
                // % 5 = 0.
                if (e.Delta < 0)
                {
                    if (_IntellisenseItemsControl.ItemCount != 0)
                    {
                        _IntellisenseItemsControl.SelectedIndex = (_IntellisenseItemsControl.SelectedIndex + 1) % _IntellisenseItemsControl.ItemCount;
                    }
                }
                else
                {
                    if (_IntellisenseItemsControl.ItemCount != 0)
                    {
                        // Turning up from index 0, or from -1 when nothing is selected, wraps to
                        // the last item; with 5 items that is index 4.
                        if (_IntellisenseItemsControl.SelectedIndex < 1)
                        {
                            _IntellisenseItemsControl.SelectedIndex = _IntellisenseItemsControl.ItemCount - 1;
                        }
                        else
                        {
                            _IntellisenseItemsControl.SelectedIndex--;
                        }
                    }
                }
            }
            // Runs whether or not the popup is open, so handlers of the MouseWheel event still see
            // the wheel turn.
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.CreateControl"/> event.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Attempt to parse any text that was set without an error occurring
            if (Text.Length > 0 && !_IsParsing)
            {
                ParseText();
            }

            AcceptsTab = true;

            // Places the caret after the last character once the control exists.
            SelectionStart = Text.Length;

            _ParentForm = GetParentForm(this);
            if (_ParentForm != null)
            {
                // Any change to the parent form's size, position or region, or its closing, closes
                // the popup, because the popup's screen position was computed from the caret and
                // would no longer line up.
                _ParentForm.RegionChanged += parentForm_RegionChanged;
                _ParentForm.Move += parentForm_Move;
                _ParentForm.Resize += parentForm_Resize;
                _ParentForm.Closing += parentForm_Closing;

                // Owned by components, so Dispose releases it. It is created stopped and runs only
                // while the popup is shown, checking twice a second.
                _FocusCheckTimer = new Timer(components);
                _FocusCheckTimer.Interval = 500;
                _FocusCheckTimer.Tick += _FocusCheckTimer_Tick;
            }
        }
        private void parentForm_Closing(object sender, CancelEventArgs e)
        {
            if (IsIntellisenseOpen)
            {
                HideIntellisense();
            }
        }
        private void parentForm_RegionChanged(object sender, EventArgs e)
        {
            if (IsIntellisenseOpen)
            {
                HideIntellisense();
            }
        }
        private void parentForm_Resize(object sender, EventArgs e)
        {
            if (IsIntellisenseOpen)
            {
                HideIntellisense();
            }
        }
        private void parentForm_Move(object sender, EventArgs e)
        {
            if (IsIntellisenseOpen)
            {
                HideIntellisense();
            }
        }

        /// <summary>
        /// Walks up the Parent chain and returns the first Form found, or null when the chain ends
        /// without one, for example when the control is not yet placed on a form.
        /// </summary>
        private static Form GetParentForm(Control control)
        {
            if (control.Parent == null)
            {
                return null;
            }
            else if (control.Parent is Form)
            {
                return control.Parent as Form;
            }
            else
            {
                return GetParentForm(control.Parent);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.RichTextBox.ClientSizeChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            // The popup's place depends on the caret's screen position, which moves when the
            // client area changes size.
            if (IsIntellisenseOpen)
            {
                HideIntellisense();
            }

            base.OnClientSizeChanged(e);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.RichTextBox.SelectionChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnSelectionChanged(EventArgs e)
        {
            // Cut, Copy and Delete are enabled exactly when the selection holds at least one
            // character.
            _CutToolStripMenuItem.Enabled = _CopyToolStripMenuItem.Enabled = _DeleteToolStripMenuIem.Enabled = SelectedText.Length > 0;
            base.OnSelectionChanged(e);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.LostFocus"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Check to see if the intellisense is closed
            if (!base.Focused && IsIntellisenseOpen && !_IntellisenseItemsControl.Focused && !_IntellisenseControlHost.Focused)
            {
                HideIntellisense();
            }

            base.OnLostFocus(e);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseClick"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Any click in the text moves the caret away from the word being completed, so the
            // popup closes.
            if (IsIntellisenseOpen)
            {
                HideIntellisense();
            }

            base.OnMouseClick(e);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.TextBoxBase.AfterTextChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // The Rtf assignment inside ParseText lands here again with _IsParsing set and is
            // skipped. TextChanged subscribers therefore get one event per outside change, raised
            // after the text has been colored.
            if (!_IsParsing)
            {
                ParseText();

                base.OnTextChanged(e);
            }
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.VScroll"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnVScroll(EventArgs e)
        {
            // If we are parsing this event is probably the cursor moving which is
            // a result of the parse - so eat the event to avoid an infinite loop.
            if (_IsParsing) return;

            base.OnVScroll(e);
        }
        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="m">The Windows <see cref="T:System.Windows.Forms.Message"/> to process.</param>
        protected override void WndProc(ref Message m)
        {
            // The message is cast to the interop enum so that only paint, middle double-click,
            // key-down and character messages get special handling; all others go straight to the
            // base procedure.
            WINDOWS_MESSAGE message = (WINDOWS_MESSAGE)m.Msg;

            switch (message)
            {
                case WINDOWS_MESSAGE.WM_PAINT:
                    // If we are parsing eat the PAINT messages [to eliminate flicker].
                    // We will paint the contents of the editor later.
                    if (_IsParsing) return;
                    break;

                case WINDOWS_MESSAGE.WM_MBUTTONDBLCLK:
                    // A middle-button double-click accepts the selected popup item and is
                    // consumed; with nothing selected it falls through to the base control.
                    if (IsIntellisenseOpen && _IntellisenseItemsControl.SelectedIndex > -1)
                    {
                        AcceptIntellisenseItem();
                        return;
                    }
                    break;

                case WINDOWS_MESSAGE.WM_KEYDOWN:
                    Keys keydown = (Keys)(int)m.WParam;
                    // GetKeyState sets the high bit, 128, when the key is down. Ctrl+Z is consumed
                    // here, so the RichTextBox's own undo never runs and this control's history is
                    // used instead; Ctrl+Y works the same way for redo.
                    if (keydown == Keys.Z && (Win32.GetKeyState((uint)Keys.ControlKey) & 128) != 0)
                    {
                        Undo();
                        return;
                    }
                    else if (keydown == Keys.Y && (Win32.GetKeyState((uint)Keys.ControlKey) & 128) != 0)
                    {
                        Redo();
                        return;
                    }
                    else if (IsIntellisenseOpen)
                    {
                        switch (keydown)
                        {
                            // Right arrow is left to the base control so the caret moves while the
                            // popup stays open.
                            case Keys.Right:
                                break;
                            case Keys.Down:
                                {
                                    // Down and Up wrap through the list the same way as the mouse
                                    // wheel. The message is consumed in both cases so the caret
                                    // does not move in the text.
                                    if (_IntellisenseItemsControl.ItemCount != 0)
                                    {
                                        _IntellisenseItemsControl.SelectedIndex = (_IntellisenseItemsControl.SelectedIndex + 1) % _IntellisenseItemsControl.ItemCount;
                                    }
                                    return;
                                }
                            case Keys.Up:
                                {
                                    if (_IntellisenseItemsControl.ItemCount != 0)
                                    {
                                        if (_IntellisenseItemsControl.SelectedIndex < 1)
                                        {
                                            _IntellisenseItemsControl.SelectedIndex = _IntellisenseItemsControl.ItemCount - 1;
                                            return;
                                        }
                                        else
                                        {
                                            _IntellisenseItemsControl.SelectedIndex--;
                                        }
                                    }
                                    return;
                                }
                            case Keys.Return:
                            case Keys.Tab:
                                {
                                    // Return is always taken; Tab only when it accepts an item.
                                    _IntellisenseKeyTaken = AcceptIntellisenseItem();
                                    // The keydown is consumed for Return in every case and for Tab
                                    // only when an item was accepted. An unaccepted Tab falls
                                    // through and later reaches OnKeyPress as a tab character.
                                    if (_IntellisenseKeyTaken || keydown == Keys.Return)
                                        return;
                                    break;
                                }
                            case Keys.Escape:
                                {
                                    HideIntellisense();
                                    return;
                                }
                        }
                    }
                    else
                    {
                        // These shortcuts apply only while the popup is closed. The message is
                        // still passed on after the popup opens or a word is completed, so the
                        // base control also sees the key.
                        if (_PeriodForcesIntellisense && keydown == Keys.OemPeriod)
                        {
                            ShowIntellisense();
                        }
                        else if (keydown == Keys.Space && (Win32.GetKeyState((uint)Keys.ControlKey) & 128) != 0)
                        {
                            // Ctrl+Space completes the word at the caret; the space character it
                            // would produce is dropped in the WM_CHAR branch.
                            CompleteWord();
                        }
                    }
                    break;

                case WINDOWS_MESSAGE.WM_CHAR:
                    Keys keychar = (Keys)(int)m.WParam;
                    // The popup has already taken Return or Tab on keydown (and is hidden when that
                    // accepted an item), so the key's WM_CHAR is dropped to keep a newline or tab
                    // out of the text. Ctrl+Space is dropped the same way so that completing a word
                    // does not insert a space.
                    if (_IntellisenseKeyTaken || (keychar == Keys.Return && IsIntellisenseOpen))
                    {
                        // Cleared here so that only the one character after the accepting keydown
                        // is dropped.
                        _IntellisenseKeyTaken = false;
                        return;
                    }
                    else if (keychar == Keys.Space && (Win32.GetKeyState((uint)Keys.ControlKey) & 128) != 0)
                    {
                        return;
                    }
                    break;

                case WINDOWS_MESSAGE.WM_KEYUP:
                    break;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyPress"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyPressEventArgs"/> that contains the event data.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Reached for Tab only when the keydown did not accept an item. It tries again, and on
            // success marks the key handled so no tab is inserted.
            if (e.KeyChar == '\t')
            {
                if (IsIntellisenseOpen)
                {
                    e.Handled = AcceptIntellisenseItem();
                }
            }
            if (!e.Handled)
            {
                base.OnKeyPress(e);
            }
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // GetCharIndexFromPosition returns the nearest character even when the pointer is
            // beyond the end of a line or below the text. The distance test treats the pointer as
            // off the text when it is 15 or more pixels to either side, or 19 or more pixels
            // below, of that character's top-left corner.
            int position = GetCharIndexFromPosition(new Point(e.X, e.Y));
            Point pointPosition = GetPositionFromCharIndex(position);
            if (Math.Abs(e.X - pointPosition.X) >= 15 || (e.Y - pointPosition.Y) >= 19)
            {
                // Off the text, both tips are cleared and the hover position is reset to -1, so
                // returning to the same character later rebuilds its tip.
                _ErrorToolTip.SetToolTip(this, string.Empty);
                _ToolTip.SetToolTip(this, string.Empty);
                _HoverOverPosition = -1;
                return;
            }

            // The tip is rebuilt only when the pointer reaches a different character, so tooltips
            // are not reset on every pixel of movement.
            if (position != _HoverOverPosition)
            {
                bool setToolTip = false;
                // Error messages take priority: if the character lies in any error range, the
                // first such error's text is shown and element descriptions are not looked up.
                foreach (ElementError error in _Errors)
                {
                    if (error.IsPositionInRange(position))
                    {
                        setToolTip = true;
                        _ToolTip.SetToolTip(this, error.ErrorText);
                        break;
                    }
                }
                if (!setToolTip)
                {
                    string text = null;
                    // Uses the classified token under the pointer, whose range includes the
                    // position just past its last character. Its description is the starting text
                    // that GetTooltipText may change.
                    ElementItemSelection elementItemSelection = GetElementItemSelection(position);
                    if (elementItemSelection != null)
                    {
                        text = elementItemSelection.ElementItem.Description;
                        GetTooltipText(elementItemSelection, ref text);
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        _ErrorToolTip.SetToolTip(this, string.Empty);
                        _ToolTip.SetToolTip(this, text);
                    }
                    else
                    {
                        _ErrorToolTip.SetToolTip(this, string.Empty);
                        _ToolTip.SetToolTip(this, string.Empty);
                    }
                }
                _HoverOverPosition = position;
            }
        }
        /// <summary>
        /// Hook for derived classes. It receives the hovered classified token and its description,
        /// and may replace or clear the text; an empty or null result hides the tip. The default
        /// leaves the description unchanged.
        /// </summary>
        protected virtual void GetTooltipText(ElementItemSelection elementItemSelection,
            ref string tooltipText)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Suspends the hiding of the intellisense control.
        /// </summary>
        /// <seealso cref="ResumeIntellisenseHiding()"/>
        /// <seealso cref="HideIntellisense()"/>
        public void SuspendIntellisenseHiding()
        {
            // While suspended, every HideIntellisense call is ignored, including those from focus
            // loss, clicks, parent form changes and item acceptance. The next ShowIntellisense
            // clears the suspension when it finishes.
            _SuspendHidingIntellisense = true;
        }
        /// <summary>
        /// Resumes the hiding of the intellisense control.
        /// </summary>
        /// <seealso cref="SuspendIntellisenseHiding()"/>
        public void ResumeIntellisenseHiding()
        {
            _SuspendHidingIntellisense = false;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Called from OnTextChanged, OnCreateControl, SetEditorState, ClearErrors and SetError.
        /// Everything below runs inside try/finally, so _IsParsing is cleared even if building or
        /// assigning the RTF throws.
        /// </summary>
        private void ParseText()
        {
            // Are we already parsing?  If so get out...
            if (_IsParsing) return;

            // Signal that we are parsing
            _IsParsing = true;

            try
            {
                _UncompletedStringStart = -1;

                // Did we build the RtfHeaderBuilder yet?
                if (_RtfHeaderBuilder == null)
                {
                    BuildRtfHeaderBuilder();
                }

                // Reset the variables we will be using
                _ElementItemSelections.Clear();

                char currentChar = ' ';

                // Both values are captured before the Rtf assignment, which replaces the content
                // and moves the caret and scroll position; they are put back afterwards.
                POINT scrollPosition = InteropForms.GetScrollPosition(this);
                int selectionStart = SelectionStart;

                // Initial capacity is one and a half times the text length plus room for the
                // header; for example, 1000 characters gives 1650.
                StringBuilder rtfStringBuilder = new StringBuilder((int)((this.Text.Length * 1.5) + 150));

                // When set, the end of the parse hides the popup instead of re-evaluating it. It
                // is set for blank text and for a caret inside a string.
                bool showIntellisenseAfterReparse = false;

                // Records an undo entry only when the text differs from the last snapshot, so a
                // reparse caused by SetError or ClearErrors is not recorded. For example, typing
                // "a" into empty text pushes the "" snapshot to the front and stores "a". Any new
                // edit discards the redo history.
                if (!_IsUndoOrRedoing && Text != _LatestState.Text)
                {
                    _RedoStack.Clear();
                    _UndoList.Insert(0, _LatestState);
                    EnsureMaxUndoHistoryItems();
                    _LatestState = new EditorStateInfo(Text, InteropForms.GetScrollPosition(this), SelectionStart);
                }

                rtfStringBuilder.Append(_RtfHeaderBuilder.HeaderText);
                // Sets the control's own font and color as the starting format, so text before any
                // element is drawn in the default style.
                SetDefaultSettings(rtfStringBuilder);

                string allText = Text;
                // Blank or whitespace-only text closes the popup after the parse.
                if (string.IsNullOrEmpty(allText.Trim()))
                {
                    showIntellisenseAfterReparse = true;
                }

                // Splits on '\n' alone, so each line's start is the previous line's start plus its
                // length plus one. For lines "ab" and "cde", the second line starts at 2 + 1 = 3.
                string[] lines = allText.Split(new char[] { '\n' });

                int lineStart = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    // From the second line on, the separator is counted into lineStart and the
                    // previous paragraph is closed. "\\par\n" is written unescaped because it is
                    // RTF syntax, not text.
                    if (i != 0)
                    {
                        lineStart++;
                        AppendString(rtfStringBuilder, "\\par\n", false);
                    }

                    if ((i - 1) >= 0)
                    {
                        lineStart += lines[i - 1].Length;
                    }

                    string text = lines[i];

                    // Tokens for this line in order: non-separator words, quoted strings and error
                    // ranges, upper-cased when matching ignores case. token and tokenIndex move
                    // forward in step with cursorChar, so each run the loop reaches is expected to
                    // begin with the current token.
                    List<string> tokens = GetTokenSplit(i, lines);
                    int tokenIndex = 0;
                    string token = tokens.Count > 0 ? tokens[0] : null;

                    int cursorChar = 0;
                    while (cursorChar < text.Length)
                    {
                        currentChar = text[cursorChar];

                        int errorLength;
                        // Error ranges use absolute positions, so the line-relative index is
                        // offset by lineStart. IsErrorText reports the whole error's length even
                        // when the position falls inside the range.
                        if (IsErrorText(lineStart + cursorChar, out errorLength))
                        {
                            // SetError rejects lengths of zero or less, so a found error always
                            // covers at least one character here.
                            if (errorLength > 0)
                            {
                                // Clamps the run to the end of this line. For example, an error of
                                // length 10 found at column 7 of a 12-character line is cut to 5.
                                if ((cursorChar + errorLength) > text.Length)
                                {
                                    errorLength = text.Length - cursorChar;
                                }

                                SetElementFont(rtfStringBuilder, _ErrorElementFont);

                                string errorText = text.Substring(cursorChar, errorLength);

                                AppendString(rtfStringBuilder, errorText, true);

                                // An error run that opens with a quote and does not close with one
                                // counts as an unclosed string. Its start is recorded, and a caret
                                // inside the run closes the popup.
                                if (errorLength > 0 && DoubleQuotesAreLiteralStrings && errorText[0] == '\"')
                                {
                                    if (errorLength == 1 || (errorText[errorLength - 1] != '\"'))
                                    {
                                        // In a string so don't autocomplete...
                                        _UncompletedStringStart = lineStart + cursorChar;
                                        if (SelectionStart > (lineStart + cursorChar) && SelectionStart <= (lineStart + cursorChar + errorLength))
                                        {
                                            showIntellisenseAfterReparse = true;
                                        }
                                    }
                                }

                                // Skips the whole error run and moves to the next token, because
                                // GetTokenSplit returned the error as a single token.
                                cursorChar += errorLength;

                                tokenIndex++;
                                if (tokens.Count > tokenIndex)
                                {
                                    token = tokens[tokenIndex];
                                }

                                // Apply the default setting
                                SetDefaultSettings(rtfStringBuilder);
                            }
                        }
                        else
                        {
                            // A quote not preceded by a backslash starts a string. A quote after a
                            // backslash falls through and is handled as ordinary text.
                            if (DoubleQuotesAreLiteralStrings && text[cursorChar] == '\"')
                            {
                                if (cursorChar == 0 || text[cursorChar - 1] != '\\')
                                {
                                    // Parse out the string
                                    int endQuote = -1;
                                    // Looks for the next quote that is not preceded by a backslash
                                    // on this line only; strings never continue onto the next
                                    // line.
                                    for (int x = (cursorChar + 1); x < text.Length; x++)
                                    {
                                        if (text[x] == '\"' && text[x - 1] != '\\')
                                        {
                                            endQuote = x;
                                            break;
                                        }
                                    }

                                    int length = -1;
                                    if (endQuote >= 0)
                                    {
                                        // The length includes both quotes. For example, in say
                                        // "hi" x the opening quote is at 4 and the closing one at
                                        // 7, so the length is 7 - 4 + 1 = 4.
                                        length = endQuote - cursorChar + 1;
                                    }
                                    else
                                    {
                                        // User is typing a string!
                                        _UncompletedStringStart = lineStart + cursorChar;
                                    }

                                    // With no closing quote the string runs to the end of the
                                    // line; the upper bound check keeps Substring inside the line.
                                    if (length < 0 || (cursorChar + length) > text.Length)
                                    {
                                        length = text.Length - cursorChar;
                                    }

                                    // Append out the string
                                    SetElementFont(rtfStringBuilder, _StringElementFont);
                                    AppendString(rtfStringBuilder, text.Substring(cursorChar, length), true);

                                    // The caret strictly inside a string hides intellisense.
                                    if (SelectionStart > (lineStart + cursorChar) && SelectionStart < (lineStart + cursorChar + length))
                                    {
                                        // A caret strictly inside the string closes the popup
                                        // after the parse, so completions are not offered inside a
                                        // literal.
                                        showIntellisenseAfterReparse = true;
                                    }

                                    // Move the cursor, and incrememt token, set default character format
                                    cursorChar += length;
                                    tokenIndex++;
                                    if (tokens.Count > tokenIndex)
                                    {
                                        token = tokens[tokenIndex];
                                    }

                                    // Apply the default setting
                                    SetDefaultSettings(rtfStringBuilder);

                                    continue;
                                }
                            }

                            // Separators are written one at a time in the current format and
                            // consume no token, because GetTokenSplit removed them when splitting.
                            if (WordSeperators.Contains(currentChar))
                            {
                                AppendCharacter(rtfStringBuilder, currentChar, true);
                                cursorChar += 1;
                            }
                            else
                            {
                                // Stays true until some classification claims the token, which
                                // decides whether the token is written plainly below.
                                bool wordMatches = true;

                                foreach (ElementClassification classification in ElementDefinitions)
                                {
                                    bool applyClassification = false;

                                    foreach (ElementItem item in classification.Items)
                                    {
                                        // Item text is upper-cased to match tokens that
                                        // GetTokenSplit has already upper-cased when matching
                                        // ignores case.
                                        string compareText = (_CaseSensitive) ? item.Text : item.Text.ToUpper();

                                        if (token != null)
                                        {
                                            // WholeWord needs the exact token, StartsWith lets an
                                            // item prefix match, and Contains matches anywhere.
                                            // For example, an item "get" matches the token
                                            // "getValue" under StartsWith and Contains but not
                                            // under WholeWord.
                                            switch (classification.ElementRecognition)
                                            {
                                                case ElementRecognition.WholeWord:
                                                    applyClassification = (token == compareText);
                                                    break;
                                                case ElementRecognition.StartsWith:
                                                    applyClassification = token.StartsWith(compareText);
                                                    break;
                                                case ElementRecognition.Contains:
                                                    applyClassification = (token.IndexOf(compareText) != -1);
                                                    break;
                                            }
                                        }

                                        if (applyClassification)
                                        {
                                            wordMatches = false;

                                            SetElementFont(rtfStringBuilder, classification.ElementFont);

                                            if (token != null)
                                            {
                                                // Records the token's line column, line index,
                                                // absolute start and length. GetElementItemSelection
                                                // later finds this entry for hover and caret
                                                // queries.
                                                _ElementItemSelections.Add(new ElementItemSelection(cursorChar, i,
                                                        lineStart + cursorChar, token.Length, item, classification));
                                            }

                                            switch (classification.ElementLength)
                                            {
                                                // Word colors just the token, clamped to what
                                                // remains of the line, and then restores the default
                                                // format.
                                                case ElementLength.Word:
                                                    int length = (token.Length) > (text.Length - cursorChar) ? (text.Length - cursorChar) : (token.Length);
                                                    AppendString(rtfStringBuilder, text.Substring(cursorChar, length), true);
                                                    cursorChar += length;
                                                    SetDefaultSettings(rtfStringBuilder);
                                                    break;
                                                // ToEndOfLine colors everything from the token to
                                                // the end of the line. The loop then ends for this
                                                // line, so later tokens on it are not matched.
                                                case ElementLength.ToEndOfLine:
                                                    AppendString(rtfStringBuilder, text.Remove(0, cursorChar), true);
                                                    cursorChar = text.Length;
                                                    SetDefaultSettings(rtfStringBuilder);
                                                    break;
                                                case ElementLength.ToEndToken:
                                                    // Emits whole lines in the classification's font
                                                    // until a line containing EndToken is reached.
                                                    // Advancing i here consumes those lines from the
                                                    // outer loop, and lineStart is moved past each of
                                                    // the lines that are skipped.
                                                    while (text.IndexOf(classification.EndToken, cursorChar) == -1 && i < lines.Length)
                                                    {
                                                        // Move to the next line
                                                        AppendString(rtfStringBuilder, text.Remove(0, cursorChar), true);

                                                        i++;
                                                        if (i < lines.Length)
                                                        {
                                                            // Close last paragraph, and append next one to the rich text...
                                                            AppendString(rtfStringBuilder, "\\par\n", false);
                                                            lineStart += lines[i - 1].Length + 1;
                                                            text = lines[i];
                                                            cursorChar = 0;
                                                        }
                                                        else
                                                        {
                                                            // Move to the end...
                                                            cursorChar = text.Length;
                                                        }
                                                    }

                                                    // Start of the end token on the current line, or -1
                                                    // when the end token was never found and the last
                                                    // line was reached. In that case all remaining text
                                                    // has been written in the element font.
                                                    int endTokenStart = text.IndexOf(classification.EndToken, cursorChar);
                                                    if (endTokenStart == -1)
                                                    {
                                                        break;
                                                    }

                                                    // Writes text up to and including the end token. The
                                                    // line text is then cut so that whatever follows the
                                                    // end token is treated as a new line starting at
                                                    // column zero, with its tokens requested again for
                                                    // line i.
                                                    AppendString(rtfStringBuilder, text.Substring(cursorChar, ((endTokenStart + classification.EndToken.Length) - cursorChar)), true);
                                                    text = text.Remove(0, endTokenStart + classification.EndToken.Length);
                                                    tokenIndex = 0;
                                                    tokens = GetTokenSplit(i, lines);
                                                    SetDefaultSettings(rtfStringBuilder);
                                                    cursorChar = 0;
                                                    break;
                                            }
                                            // Ends the item loop after the first matching item,
                                            // and the check below ends the classification loop, so
                                            // one token gets at most one classification.
                                            break;
                                        }
                                    }

                                    if (applyClassification)
                                    {
                                        break;
                                    }
                                }

                                // An unclaimed token is written in the current format. When no
                                // token is left, the rest of the line is written at once; for
                                // example, a null token at column 4 of a 10-character line writes
                                // 6 characters.
                                if (wordMatches)
                                {
                                    int length = (token == null || token.Length > (text.Length - cursorChar)) ? (text.Length - cursorChar) : (token.Length);
                                    AppendString(rtfStringBuilder, text.Substring(cursorChar, length), true);
                                    cursorChar += length;
                                }

                                // Move the token to the next token and advance the loop accordingly
                                tokenIndex++;
                                if (tokens.Count > tokenIndex)
                                {
                                    token = tokens[tokenIndex];
                                }
                            }
                        }
                    }
                }

                // Assign the Rtf
                Rtf = rtfStringBuilder.ToString();

                // Restore user-specified cursor position
                SelectionStart = selectionStart;

                // The scroll position is restored after the caret, because setting the caret can
                // scroll the view to show it.
                InteropForms.SetScrollPosition(this, scrollPosition);

                // A blank text or a caret inside a string closes the popup. Otherwise
                // DetermineIfShowIntellisenseFromTextChanged refreshes, opens or closes it based
                // on the character before the caret.
                if (showIntellisenseAfterReparse)
                {
                    HideIntellisense();
                }
                else
                {
                    DetermineIfShowIntellisenseFromTextChanged();
                }
            }
            finally
            {
                // Always runs, so a throwing parse still lets later text changes be parsed.
                _IsParsing = false;
            }
        }

        public static void AppendCharacter(StringBuilder rtfStringBuilder, char charToAdd, bool rtfEscape)
        {
            if (rtfStringBuilder == null)
            {
                return;
            }

            if (rtfEscape)
            {
                switch (charToAdd)
                {
                    case '\\':
                    case '}':
                    case '{':
                        rtfStringBuilder.Append(@"\");
                        rtfStringBuilder.Append(charToAdd);
                        return;
                }
            }

            if (charToAdd < 128)
            {
                rtfStringBuilder.Append(charToAdd);
            }
            else
            {
                rtfStringBuilder.Append(@"\u" + (int)charToAdd + "?");
            }
        }

        /// <summary>
        /// Applies AppendCharacter to each character; a null or empty string or a null builder
        /// appends nothing.
        /// </summary>
        public static void AppendString(StringBuilder rtfStringBuilder, string stringToAdd, bool rtfEscape)
        {
            if (string.IsNullOrEmpty(stringToAdd) || rtfStringBuilder == null)
            {
                return;
            }
            foreach (char charToAdd in stringToAdd)
            {
                AppendCharacter(rtfStringBuilder, charToAdd, rtfEscape);
            }
        }

        private void DetermineIfShowIntellisenseFromTextChanged()
        {
            // A caret right after a separator means the word just ended, so the popup closes. For
            // example, after typing "foo " the character before the caret is a space.
            if (Text.Length > 0 && SelectionStart > 0 && WordSeperators.Contains(Text[Math.Max(0, SelectionStart - 1)]))
            {
                HideIntellisense();
                return;
            }

            if (IsIntellisenseOpen)
            {
                // While the popup is open and filtering is on, the list is refreshed and resized.
                // It is repositioned vertically only, so it does not slide sideways as the caret
                // moves. SetIntellisenseItems returns false when it closed the popup, which skips
                // the resize.
                if (FilterIntellisenseAsTyping && SetIntellisenseItems())
                {
                    SetIntellisenseSize();
                    SetIntellisenseLocation(false);
                }

                // Runs even without filtering, so the highlighted item follows the word being
                // typed.
                SetBestSelectedIntellisenseItem();
            }
            else if (_AutoPopIntellisenseAsTyping)
            {
                ShowIntellisense();
            }
        }
        /// <summary>
        /// Returns the tokens of one line in left-to-right order, in three stages. First the line
        /// is cut into error ranges, kept whole, and the text between them. Then each piece
        /// containing a quote is cut into quoted strings, kept whole, and the text around them.
        /// Last, every piece not kept whole is split on the word separators with empty entries
        /// removed, and upper-cased when matching ignores case.
        /// </summary>
        public List<string> GetTokenSplit(int lineIndex, string[] lines)
        {
            string line = lines[lineIndex];
            // The absolute start of the line is rebuilt by adding each earlier line's length plus
            // one for its newline, matching the offsets ParseText uses.
            int lineStart = 0;
            for (int i = 0; i < lineIndex; i++)
            {
                lineStart += lines[i].Length + 1;
            }

            var splitters = new List<KeyValuePair<string, bool>>();
            var tempKeyValues = new List<KeyValuePair<string, bool>>();
            List<string> splitStrings = new List<string>();
            char[] seperators = WordSeperators.ToArray();

            // Without any errors the whole line is one splittable piece; otherwise the line is
            // scanned for characters that fall inside error ranges.
            if (_Errors.Count > 0)
            {
                int splitStart = 0;

                for (int i = 0; i < line.Length; i++)
                {
                    int errorLength;
                    if (IsErrorText(lineStart + i, out errorLength))
                    {
                        // The error piece is clamped to the end of the line, and the text gathered
                        // since the last cut is added first as a splittable piece.
                        if ((i + errorLength) > line.Length)
                        {
                            errorLength = line.Length - i;
                        }

                        if (i > 0)
                        {
                            if ((i - splitStart) > 0)
                            {
                                splitters.Add(new KeyValuePair<string, bool>(line.Substring(splitStart, i - splitStart), true));
                            }
                        }
                        splitters.Add(new KeyValuePair<string, bool>(line.Substring(i, errorLength), false));

                        // Moves the scan past the error, and the next splittable piece starts from
                        // there.
                        i += errorLength;
                        splitStart = i;
                    }
                }

                // Text after the last error becomes the final splittable piece.
                if (splitStart < line.Length)
                {
                    splitters.Add(new KeyValuePair<string, bool>(line.Substring(splitStart), true));
                }
            }
            else
            {
                splitters.Add(new KeyValuePair<string, bool>(line, true));
            }

            if (DoubleQuotesAreLiteralStrings)
            {
                foreach (KeyValuePair<string, bool> keyValue in splitters)
                {
                    // Pieces without any quote pass through unchanged, keeping their flag.
                    if (keyValue.Key.IndexOf('\"') < 0)
                    {
                        tempKeyValues.Add(keyValue);
                        continue;
                    }

                    int tokenStart = 0, stringStart = -1, subLength = 0;
                    // The string scan walks the segment's own text, so its indexes match the
                    // pieces cut out of it.
                    line = keyValue.Key;
                    for (int i = 0; i < line.Length; i++)
                    {
                        if (line[i] == '\"')
                        {
                            if (i == 0 || (line[i - 1] != '\\'))
                            {
                                // An opening quote: the text since tokenStart, if any, is added as
                                // a splittable piece, and both markers move to the quote. The
                                // clamping and the catch fall back to the whole piece if the
                                // computed range would leave the string.
                                if (stringStart == -1)
                                {
                                    if (i > 0)
                                    {
                                        if ((i - tokenStart) > 0)
                                        {
                                            subLength = Math.Min(Math.Max(0, i - tokenStart), line.Length);
                                            int startIndex = tokenStart < line.Length ? tokenStart : Math.Max(0, line.Length - 1);

                                            try
                                            {
                                                tempKeyValues.Add(new KeyValuePair<string, bool>(keyValue.Key.Substring(startIndex, ((subLength + tokenStart) < line.Length) ? subLength : Math.Max(0, line.Length - tokenStart - 1)), true));
                                            }
                                            catch (ArgumentOutOfRangeException)
                                            {
                                                tempKeyValues.Add(new KeyValuePair<string, bool>(keyValue.Key.Substring(0), true));
                                            }
                                        }
                                    }
                                    stringStart = i;
                                    tokenStart = i;
                                }
                                else
                                {
                                    // A closing quote: the string, quotes included, is added
                                    // whole. For example, in the piece a "b" the opening quote at
                                    // 2 first adds "a " as splittable, then the closing quote at 4
                                    // gives 4 - 2 + 1 = 3 characters, "\"b\"", kept whole.
                                    subLength = Math.Max(i - stringStart + 1, 0);

                                    try
                                    {
                                        tempKeyValues.Add(
                                            new KeyValuePair<string, bool>(
                                                keyValue.Key.Substring(stringStart, ((subLength + stringStart) < line.Length) ? subLength : (line.Length - stringStart)), false));
                                    }
                                    catch (ArgumentOutOfRangeException)
                                    {
                                        tempKeyValues.Add(new KeyValuePair<string, bool>(keyValue.Key.Substring(0), false));
                                    }

                                    // Scanning resumes after the closing quote and the string
                                    // marker is cleared.
                                    tokenStart = (i + 1);
                                    stringStart = -1;
                                }
                            }
                        }
                    }

                    // Trailing text is splittable if no string is open. An unclosed string stays
                    // whole from its quote to the end of the piece, since tokenStart was moved to
                    // that quote.
                    if (tokenStart < line.Length)
                    {
                        tempKeyValues.Add(new KeyValuePair<string, bool>(line.Substring(tokenStart), (stringStart < 0)));
                    }
                }
            }
            else
            {
                // With string handling off, the error-stage pieces are used as they are.
                tempKeyValues = splitters;
            }

            foreach (KeyValuePair<string, bool> keyValue in tempKeyValues)
            {
                if (keyValue.Value)
                {
                    // Only splittable pieces are split and upper-cased; strings and errors are
                    // added as they stand, so a case-insensitive match never sees them in upper
                    // case.
                    splitStrings.AddRange(CaseSensitive ? keyValue.Key.Split(seperators, StringSplitOptions.RemoveEmptyEntries) : keyValue.Key.ToUpper().Split(seperators, StringSplitOptions.RemoveEmptyEntries));
                }
                else
                {
                    splitStrings.Add(keyValue.Key);
                }
            }

            return splitStrings;
        }

        /// <summary>
        /// Gathers every font the parse may switch to: the control's own font and colors first,
        /// then the error font, the string font and each classification's font in list order. The
        /// header builder is then created from that list.
        /// </summary>
        private void BuildRtfHeaderBuilder()
        {
            List<ElementFont> elementFonts = new List<ElementFont>();
            elementFonts.Add(new ElementFont(Font, ForeColor, BackColor));
            elementFonts.Add(_ErrorElementFont);
            elementFonts.Add(_StringElementFont);

            foreach (ElementClassification classification in ElementDefinitions)
            {
                elementFonts.Add(classification.ElementFont);
            }

            _RtfHeaderBuilder = new RtfHeaderBuilder(elementFonts);
        }

        /// <summary>
        /// Switches the RTF being written back to the control's own color, font and size. Bold,
        /// underline, italic and strikeout are each toggled only where the tracked flag differs
        /// from the control's Font; for example, after a bold keyword with a regular control font
        /// it writes "\b0".
        /// </summary>
        private void SetDefaultSettings(StringBuilder sb)
        {
            sb.Append(_RtfHeaderBuilder.GetColorSetText(this.ForeColor));
            sb.Append(_RtfHeaderBuilder.GetFontSetText(Font.Name));
            sb.Append(_RtfHeaderBuilder.GetFontSizeSetText(Font.Size));

            if (_IsBold)
            {
                if (!Font.Bold)
                {
                    sb.Append(@"\b0");
                    _IsBold = false;
                }
            }
            else if (Font.Bold)
            {
                sb.Append(@"\b");
                _IsBold = true;
            }
            if (_IsUnderline)
            {
                if (!Font.Underline)
                {
                    sb.Append(@"\ul0");
                    _IsUnderline = false;
                }
            }
            else if (Font.Underline)
            {
                sb.Append(@"\ul");
                _IsUnderline = true;
            }
            if (_IsItalic)
            {
                if (!Font.Italic)
                {
                    sb.Append(@"\i0");
                    _IsItalic = false;
                }
            }
            else if (Font.Italic)
            {
                sb.Append(@"\i");
                _IsItalic = true;
            }
            if (_IsStrikeThrough)
            {
                if (!Font.Strikeout)
                {
                    sb.Append(@"\strike0");
                    _IsStrikeThrough = false;
                }
            }
            else if (Font.Strikeout)
            {
                sb.Append(@"\strike");
                _IsStrikeThrough = true;
            }

            // Wave underline is switched off whenever it is on, because the control's Font has no
            // such style.
            if (_IsWaveUnderline)
            {
                sb.Append(@"\ulwave0");
                _IsWaveUnderline = false;
            }
            // The space ends the last control word, so the text that follows is not read as part
            // of it. RTF consumes this space as a delimiter, so it does not show in the text.
            sb.Append(' ');
        }

        /// <summary>
        /// Switches the RTF to an element font with the same change-only toggling as
        /// SetDefaultSettings. A null font only appends the delimiting space, leaving the current
        /// format in place.
        /// </summary>
        private void SetElementFont(StringBuilder sb, ElementFont elementFont)
        {
            if (elementFont != null)
            {
                sb.Append(_RtfHeaderBuilder.GetColorSetText(elementFont.ForeColor));
                sb.Append(_RtfHeaderBuilder.GetFontSetText(elementFont.FontFamilyName));
                sb.Append(_RtfHeaderBuilder.GetFontSizeSetText(elementFont.Size));

                if (elementFont.IsBold)
                {
                    if (!_IsBold)
                    {
                        sb.Append(@"\b");
                        _IsBold = true;
                    }
                }
                else if (_IsBold)
                {
                    sb.Append(@"\b0");
                    _IsBold = false;
                }
                if (elementFont.IsUnderline)
                {
                    if (!_IsUnderline)
                    {
                        sb.Append(@"\ul");
                        _IsUnderline = true;
                    }
                }
                else if (_IsUnderline)
                {
                    sb.Append(@"\ul0");
                    _IsUnderline = false;
                }
                if (elementFont.IsItalic)
                {
                    if (!_IsItalic)
                    {
                        sb.Append(@"\i");
                        _IsItalic = true;
                    }
                }
                else if (_IsItalic)
                {
                    sb.Append(@"\i0");
                    _IsItalic = false;
                }
                if (elementFont.IsStrikeThrough)
                {
                    if (!_IsStrikeThrough)
                    {
                        sb.Append(@"\strike");
                        _IsStrikeThrough = true;
                    }
                }
                else if (_IsStrikeThrough)
                {
                    sb.Append(@"\strike0");
                    _IsStrikeThrough = false;
                }

                if (elementFont.IsWaveUnderline)
                {
                    if (!_IsWaveUnderline)
                    {
                        sb.Append(@"\ulwave");
                        _IsWaveUnderline = true;
                    }
                }
                else if (_IsWaveUnderline)
                {
                    sb.Append(@"\ulwave0");
                    _IsWaveUnderline = false;
                }
            }
            // Ends the last control word, as in SetDefaultSettings.
            sb.Append(' ');
        }
        #endregion

        #region ICanUndoRedo Members

        /// <summary>
        /// Gets a bool value indicating whether the user can undo the last operation on the control.
        /// </summary>
        [Description("Whether or not a user can undo the previous operation the control.")]
        [Category("Behavior")]
        public bool CanUndo
        {
            get
            {
                // Counts stored snapshots. Edits made before the first parse are not recorded,
                // since recording happens in ParseText.
                return _UndoList.Count > 0;
            }
        }
        /// <summary>
        /// Gets a bool value indicating whether there are actions that have occurred within the control that can be reapplied
        /// </summary>
        [Description("Whether or not there are actions that have occurred within the control that can be reapplied")]
        [Category("Behavior")]
        public bool CanRedo
        {
            get
            {
                return _RedoStack.Count > 0;
            }
        }
        /// <summary>
        /// Gets or sets the maximum amount of undo items you wish to have in the undo history.
        /// </summary>
        [Description("The maximum number of items in the undo history.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public int MaxUndoHistoryItems
        {
            get
            {
                return _MaxUndoHistoryItems;
            }
            set
            {
                // Only stores the value; a smaller cap trims the undo list the next time an entry
                // is added.
                _MaxUndoHistoryItems = value;
            }
        }

        private void EnsureMaxUndoHistoryItems()
        {
            // Drops entries from the tail, where the oldest are, until the count fits. For
            // example, with a cap of 250 and 251 entries, the entry at index 250 is removed.
            while (_UndoList.Count > _MaxUndoHistoryItems)
            {
                _UndoList.RemoveAt(_MaxUndoHistoryItems);
            }
        }

        /// <summary>
        /// Undoes the last operation on this control and adds the changes to the Redo queue if the operation is undone.
        /// </summary>
        public void Undo()
        {
            // Pushes the current text, scroll and caret onto the redo stack, then restores the
            // newest undo entry. _LatestState is set to the restored state, so the next edit is
            // compared against it.
            if (!CanUndo) return;

            // Set before SetEditorState, whose parses would otherwise record the restored text as
            // a new edit and clear the redo stack just pushed.
            _IsUndoOrRedoing = true;

            _RedoStack.Push(new EditorStateInfo(Text, InteropForms.GetScrollPosition(this), SelectionStart));

            EditorStateInfo state = _UndoList[0];
            _UndoList.RemoveAt(0);
            SetEditorState(state);
            _LatestState = state;

            _IsUndoOrRedoing = false;
        }

        /// <summary>
        /// Redoes the last undo operation on this control and adds the changes to the Undo queue if the operation is redone.
        /// </summary>
        public void Redo()
        {
            // Mirrors Undo: the current state goes to the front of the undo list, which is then
            // trimmed to the cap, and the most recently undone state is restored.
            if (!CanRedo) return;

            _IsUndoOrRedoing = true;

            _UndoList.Insert(0, new EditorStateInfo(Text, InteropForms.GetScrollPosition(this), SelectionStart));

            EnsureMaxUndoHistoryItems();

            EditorStateInfo state = _RedoStack.Pop();
            SetEditorState(state);
            _LatestState = state;

            _IsUndoOrRedoing = false;
        }

        /// <summary>
        /// Assigning Text already reparses through OnTextChanged. The caret is then set and
        /// ParseText runs again, and that parse keeps the restored caret. The scroll position is
        /// applied last because each parse puts back the scroll it captured.
        /// </summary>
        private void SetEditorState(EditorStateInfo state)
        {
            Text = state.Text;
            SelectionStart = state.CursorLocation;
            ParseText();

            InteropForms.SetScrollPosition(this, state.ScrollPosition);
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Deletes the selected text from the editor.
        /// </summary>
        public void DeleteSelectedText()
        {
            // Rebuilding Text reparses and records an undo entry like any edit. The caret is put
            // back at the start of the removed range.
            var selectionStart = this.SelectionStart;
            Text = Text.Remove(this.SelectionStart, this.SelectedText.Length);
            this.SelectionStart = selectionStart;
        }
        #endregion

        #region Intellisense
        /// <summary>
        /// Ctrl+Space handler. It closes the popup and does nothing more when the caret is at or
        /// after an unclosed string. Otherwise it completes the word at the caret when exactly one
        /// item starts with it, ignoring case, and opens the popup when none or several do.
        /// </summary>
        private void CompleteWord()
        {
            HideIntellisense();

            if (!DoubleQuotesAreLiteralStrings ||
                _UncompletedStringStart < 0 ||
                SelectionStart < _UncompletedStringStart)
            {
                int wordStart;
                string word = GetCurrentWord(out wordStart);
                string upperCaseWord = word.ToUpper();
                string wordToComplete = null;

                if (_IntellisenseItems == null)
                {
                    BuildIntellisenseItems();
                }

                // Stops at the second match. For example, the word "pr" with items Print and
                // Private leaves no single completion and opens the popup, while with only Print
                // it becomes "Print". An empty word matches every item.
                foreach (IntellisenseItem item in _IntellisenseItems)
                {
                    if (item.Text.ToUpper().StartsWith(upperCaseWord))
                    {
                        if (wordToComplete == null)
                        {
                            wordToComplete = item.Text;
                        }
                        else
                        {
                            wordToComplete = null;
                            break;
                        }
                    }
                }

                if (wordToComplete == null)
                {
                    ShowIntellisense();
                    return;
                }

                // When the word already equals the completion, nothing is replaced. Otherwise the
                // whole word, including any characters after the caret, is selected and
                // overwritten.
                if (wordToComplete != word)
                {
                    SelectionStart = Math.Max(0, wordStart);
                    SelectionLength = Math.Max(0, word.Length);

                    SelectedText = wordToComplete;
                    SelectionStart += SelectionLength;
                    SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Returns false without changes when the control is disposed or no item is selected;
        /// WndProc and OnKeyPress use the result to decide whether the key was used. On success the
        /// popup is closed and the word at the caret is replaced by the selected item. While hiding
        /// is suspended the popup stays visible.
        /// </summary>
        private bool AcceptIntellisenseItem()
        {
            if (this.IsDisposed)
                return false;

            if (string.IsNullOrEmpty(_IntellisenseItemsControl.SelectedItem))
                return false;

            HideIntellisense();

            int wordStart;
            string word = GetCurrentWord(out wordStart);

            SelectionStart = Math.Max(wordStart, 0);
            SelectionLength = Math.Max(0, word.Length);

            // Replacing the selected text triggers a text change and so a reparse. The caret is
            // then placed after the inserted text with nothing selected.
            SelectedText = _IntellisenseItemsControl.SelectedItem;
            SelectionStart += SelectionLength;
            SelectionLength = 0;

            return true;
        }

        /// <summary>
        /// Keeps the current selection if it still starts with the word, ignoring case. Otherwise
        /// it scores items by how many leading characters agree and selects the best one. For
        /// example, with the word "PRI" and items Pa, Pro and Prim, Pa scores 1 at its first
        /// mismatch and Prim matches all 3 characters, so Prim is selected.
        /// </summary>
        private void SetBestSelectedIntellisenseItem()
        {
            int wordStart; 
            string currentWord = GetCurrentWord(out wordStart).ToUpper();
            if (_IntellisenseItemsControl.SelectedItem != null
                && _IntellisenseItemsControl.SelectedItem.ToUpper().StartsWith(currentWord))
            {
                return;
            }

            int bestStartMatch = -1;

            string bestMatch = null;
            foreach (string item in _IntellisenseItemsControl.GetTextItems())
            {
                bool match = true;
                for (int i = 0; i < Math.Min(item.Length, currentWord.Length); i++)
                {
                    if (char.ToUpper(item[i]) != char.ToUpper(currentWord[i]))
                    {
                        match = false;
                        if ((i - 1) > bestStartMatch)
                        {
                            bestStartMatch = i;
                            bestMatch = item;
                            break;
                        }
                    }
                }

                // An item that agrees over the whole shorter length scores that length, so an item
                // "P" scores 1 against "PRI". A later item must score strictly higher to replace
                // the current best.
                if (match)
                {
                    if (Math.Min(item.Length, currentWord.Length) > bestStartMatch)
                    {
                        bestStartMatch = Math.Min(item.Length, currentWord.Length);
                        bestMatch = item;
                    }
                }
            }

            if (bestMatch != null)
            {
                _IntellisenseItemsControl.SelectedIndex =
                    _IntellisenseItemsControl.GetIndexOfItem(bestMatch);
            }
        }

        /// <summary>
        /// Refreshes the popup list for the word at the caret and returns whether the popup should
        /// stay open. Not focused means close and return false; a nested call returns true without
        /// work. An exact, case-sensitive match of the word to an item, or an empty result, also
        /// closes the popup and returns false.
        /// </summary>
        private bool SetIntellisenseItems()
        {
            bool success = true;

            // Do not bother if we are not focused...
            if (!Focused)
            {
                HideIntellisense();
                return false;
            }

            if (_IsFilteringIntellisense)
            {
                return true;
            }

            string currentWord = string.Empty,
                   upperCaseWord = string.Empty;

            bool wordExists = false;
            int wordStart = -1;

            // Only filter while typing if the option is set
            if (_FilterIntellisenseAsTyping)
            {
                currentWord = GetCurrentWord(out wordStart);
            }

            _IsFilteringIntellisense = true;

            // Layout is suspended while the list changes and resumed before returning, so the host
            // lays out once.
            _IntellisenseControlHost.SuspendLayout();

            // Runs before the cached list is read or rebuilt, with an empty word and -1 when
            // filtering is off.
            UpdateElements(currentWord, wordStart);

            if (currentWord != null)
            {
                upperCaseWord = currentWord.ToUpper();
            }

            if (_IntellisenseItems == null)
            {
                BuildIntellisenseItems();
            }

            foreach (IntellisenseItem item in _IntellisenseItems)
            {
                if (item.Text == currentWord)
                {
                    wordExists = true;
                    break;
                }
            }

            if (!wordExists)
            {
                List<IntellisenseItem> items = null;

                // With no word, the full list is pushed only when the popup's count differs from
                // it; otherwise items stays null.
                if (string.IsNullOrEmpty(upperCaseWord))
                {
                    if (_IntellisenseItemsControl.ItemCount != _IntellisenseItems.Count)
                    {
                        items = _IntellisenseItems;
                    }
                }
                else
                {
                    foreach (IntellisenseItem item in _IntellisenseItems)
                    {
                        // Keeps items whose first characters equal the word, ignoring case. For
                        // example, "pr" keeps Print and Private but not Return. items stays null
                        // when nothing matches.
                        if (item.Text.Length >= currentWord.Length &&
                            string.Compare(currentWord, item.Text.Substring(0, currentWord.Length), StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            if (items == null)
                            {
                                items = new List<IntellisenseItem>();
                            }
                            items.Add(item);
                        }
                    }
                }
                _IntellisenseItemsControl.SetIntellisenseItems(items);
            }

            if (wordExists || _IntellisenseItemsControl.ItemCount <= 0)
            {
                HideIntellisense();
                success = false;
            }

            _IntellisenseControlHost.ResumeLayout();

            _IsFilteringIntellisense = false;

            return success;
        }

        /// <summary>
        /// Hook for derived classes, called before each popup refresh with the word being completed
        /// and its start index. The word is empty and the index -1 when filtering is off. The
        /// default does nothing.
        /// </summary>
        protected virtual void UpdateElements(string filterString, int startIndex)
        {
        }

        /// <summary>
        /// Finds the word around the caret: back to the nearest separator before it and forward to
        /// the next separator at or after it. For example, with separators ' ' and '.', Text "a
        /// foo.bar" and the caret at 5, the start is 2 and the end is 5, giving "foo". Right after
        /// a separator the length is zero, so an empty word is returned with the start set to the
        /// caret.
        /// </summary>
        private string GetCurrentWord(out int startIndex)
        {
            char[] seperators = WordSeperators.ToArray();

            // The backward search starts at the character before the caret, clamped to the last
            // character. A caret at 0 gives -1, which is raised to 0 for the search.
            int startIndexStart = Math.Min(SelectionStart - 1, Text.Length - 1);

            startIndex = Text.LastIndexOfAny(seperators, (startIndexStart < 0) ? 0 : startIndexStart) + 1;
            int endIndex = Text.IndexOfAny(seperators, SelectionStart);
            if (endIndex == -1)
            {
                endIndex = Text.Length;
            }

            int length = endIndex - startIndex;
            if (length <= 0)
            {
                startIndex = SelectionStart;
                return string.Empty;
            }

            return Text.Substring(startIndex, Math.Max(0, length));
        }

        /// <summary>
        /// Takes only items flagged for completion in classifications that allow it. Each item
        /// carries its classification's image and font, and the list is ordered by
        /// IntellisenseItem's own comparison.
        /// </summary>
        private void BuildIntellisenseItems()
        {
            _IntellisenseItems = new List<IntellisenseItem>();

            foreach (ElementClassification classification in _ElementClassifications)
            {
                if (classification.AllowAutoComplete)
                {
                    foreach (ElementItem item in classification.Items)
                    {
                        if (item.UseForAutoComplete)
                        {
                            _IntellisenseItems.Add(new IntellisenseItem(
                                classification.Image, item, classification.ElementFont));
                        }
                    }
                }
            }

            _IntellisenseItems.Sort();
        }

        private void SetIntellisenseSize()
        {
            // One row per item plus 4 pixels, with at least one row; for example, 3 items of
            // height 16 give 52. A positive maximum height on the host caps the result.
            int height = Math.Max(_IntellisenseItemsControl.ItemCount, 1) * _IntellisenseItemsControl.ItemHeight + 4;
            Size constraint = _IntellisenseControlHost.MaximumSize;
            if (constraint.Height > 0)
            {
                _IntellisenseControlHost.Height = Math.Min(height, _IntellisenseControlHost.MaximumSize.Height);
            }
            else
            {
                _IntellisenseControlHost.Height = height;
            }
        }

        /// <summary>
        /// Places the popup just below the caret in screen coordinates: 2 pixels left of it, and
        /// twice the font's point size minus 2 lower. For example, a caret at screen (100, 200)
        /// with a 10-point font gives (98, 218). It is kept inside the screen horizontally and
        /// moved above the caret line if it would pass the screen's bottom.
        /// </summary>
        private void SetIntellisenseLocation(bool moveHorizontally)
        {
            Point cursorPosition = GetPositionFromCharIndex(SelectionStart);
            Screen controlScreen = Screen.FromControl(this);

            Point point = new Point(PointToScreen(cursorPosition).X - 2, (int)(PointToScreen(cursorPosition).Y + (Font.Size * 2) - 2));
            Rectangle rectangle = new Rectangle(point, _IntellisenseControlHost.Size);
            rectangle.Width = _IntellisenseItemsControl.DesiredWidth;
            if (rectangle.Left < controlScreen.Bounds.Left)
            {
                rectangle.X = controlScreen.Bounds.Left;
            }
            if (rectangle.Right > controlScreen.Bounds.Right)
            {
                rectangle.X -= rectangle.Right - controlScreen.Bounds.Right;
            }

            if (rectangle.Bottom > controlScreen.Bounds.Bottom)
            {
                // Moves the popup above the caret by its own height plus the font height and 2
                // pixels, so it does not cover the line.
                rectangle.Y = rectangle.Y - Font.Height - 2 - rectangle.Height;
            }

            // When only refreshing, the popup keeps its current left edge, which overrides the
            // horizontal clamping above.
            if (!moveHorizontally)
            {
                rectangle.X = _IntellisenseControlHost.Left;
            }

            _IntellisenseControlHost.Bounds = rectangle;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows the intellisense dialog.
        /// </summary>
        /// <seealso cref="IsIntellisenseOpen"/>
        /// <seealso cref="HideIntellisense"/>
        public void ShowIntellisense()
        {
            // Opens only with focus and with the caret before any unclosed string. The list must
            // be refreshed successfully and non-empty; every other path ends in HideIntellisense.
            if (Focused && 
                (!DoubleQuotesAreLiteralStrings ||
                 _UncompletedStringStart < 0 ||
                 SelectionStart < _UncompletedStringStart))
            {
                if (SetIntellisenseItems())
                {
                    if (_IntellisenseItemsControl.ItemCount > 0)
                    {
                        // Hiding is suspended while the popup appears and focus moves back,
                        // because those steps can raise focus events whose handlers call
                        // HideIntellisense. The finally block ends the suspension even if
                        // placement throws.
                        _SuspendHidingIntellisense = true;

                        try
                        {
                            SetIntellisenseSize();
                            SetIntellisenseLocation(true);

                            _IntellisenseControlHost.Visible = true;
                            SetBestSelectedIntellisenseItem();

                            if (_FocusCheckTimer != null)
                            {
                                _FocusCheckTimer.Start();
                            }

                            // Leave me here so that it gets focus
                            Focus();
                        }
                        finally
                        {
                            _SuspendHidingIntellisense = false;
                        }

                        // Skips the trailing HideIntellisense, which is reached only when the
                        // popup could not be opened.
                        return;
                    }
                }
            }

            HideIntellisense();
        }

        /// <summary>
        /// Hides the intellisense dialog.
        /// </summary>
        /// <seealso cref="IsIntellisenseOpen"/>
        /// <seealso cref="ShowIntellisense"/>
        public void HideIntellisense()
        {
            // While hiding is suspended this does nothing and the timer keeps running.
            if (!_SuspendHidingIntellisense)
            {
                _IntellisenseControlHost.Visible = false;
                if (_FocusCheckTimer != null)
                {
                    _FocusCheckTimer.Stop();
                }
            }
        }
        #endregion

        #region ContextMenuStrip Items
        private void _SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Focus is taken first so the selection is visible right after the menu closes.
            Focus();
            SelectAll();
        }
        private void _CutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cut();
        }
        private void _CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy();
        }
        private void _PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Need to call the base method so that the pasted text does not have the
            // default contextual format
            base.Paste();
        }
        /// <summary>
        /// Goes through DeleteSelectedText, so the deletion is reparsed and recorded as an undo
        /// step.
        /// </summary>
        private void _DeleteToolStripMenuIem_Click(object sender, EventArgs e)
        {
            DeleteSelectedText();
        }
        private void _UndoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Go back one in the stack
            Undo();
        }
        private void _RedoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Go forward one in the stack
            Redo();
        }
        /// <summary>
        /// Select All needs text, Paste needs text on the clipboard, and Undo and Redo follow this
        /// control's own history.
        /// </summary>
        private void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            _SelectAllToolStripMenuItem.Enabled = Text.Length > 0;
            _PasteToolStripMenuItem.Enabled = System.Windows.Forms.Clipboard.ContainsText();
            _RedoToolStripMenuItem.Enabled = CanRedo;
            _UndoToolStripMenuItem.Enabled = CanUndo;
        }
        #endregion

        /// <summary>
        /// Returns the first recorded token whose range holds the position, counting the position
        /// just past its last character. For example, a token at 10 with length 3 matches positions
        /// 10 to 13, so a caret at the end of a word still finds it. Returns null when none
        /// matches.
        /// </summary>
        public ElementItemSelection GetElementItemSelection(int position)
        {
            foreach (ElementItemSelection item in _ElementItemSelections)
            {
                if (position >= item.TextBoxStartPosition && position <= (item.TextBoxStartPosition + item.Length))
                {
                    return item;
                }
            }
            return null;
        }
        public ElementItemSelection GetElementItemSelectionFromMouse()
        {
            // After the pointer leaves the text the hover position is -1, which no entry's range
            // holds, so null is returned.
            return GetElementItemSelection(_HoverOverPosition);
        }
        public ElementItemSelection GetElementItemSelectionFromCurrentCharacter()
        {
            return GetElementItemSelection(SelectionStart);
        }

        /// <summary>
        /// Character index under the pointer as last handled by OnMouseMove, or -1 when the pointer
        /// is off the text.
        /// </summary>
        private int _HoverOverPosition = -1;
        /// <summary>
        /// Error ranges in absolute offsets into Text, kept in the order added. Edits do not shift
        /// them; ClearErrors removes them all.
        /// </summary>
        private List<ElementError> _Errors = new List<ElementError>();

        /// <summary>
        /// One error range with its message. The range covers StartPosition up to but not including
        /// StartPosition plus Length.
        /// </summary>
        private class ElementError : IComparable<ElementError>
        {
            public readonly int StartPosition;
            public readonly int Length;
            public readonly string ErrorText;

            public ElementError(int startPosition, int length, string errorText)
            {
                this.StartPosition = startPosition;
                this.Length = length;
                this.ErrorText = errorText;
            }

            public bool IsPositionInRange(int position)
            {
                // Half-open range: start 5 and length 3 cover positions 5, 6 and 7.
                return position >= StartPosition && position < (StartPosition + Length);
            }

            /// <summary>
            /// Returns 0 only when start, length and text all match, and -1 otherwise; SetError
            /// uses it as an equality test.
            /// </summary>
            public int CompareTo(ElementError other)
            {
                if (other.StartPosition != this.StartPosition ||
                    other.Length != this.Length ||
                    other.ErrorText != this.ErrorText)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Reports the first error, in the order added, that holds the position, along with that
        /// error's full length. Otherwise it returns false with a length of 0.
        /// </summary>
        private bool IsErrorText(int position, out int length)
        {
            foreach (ElementError error in _Errors)
            {
                if (error.IsPositionInRange(position))
                {
                    length = error.Length;
                    return true;
                }
            }

            length = 0;
            return false;
        }

        /// <summary>
        /// Scans each position in the half-open range and returns the first one held by any error,
        /// or false with -1.
        /// </summary>
        private bool IsErrorRange(int startPosition, int length, out int errorPosition)
        {
            errorPosition = -1;
            for (int i = startPosition; i < (startPosition + length); i++)
            {
                foreach (ElementError error in _Errors)
                {
                    if (error.IsPositionInRange(i))
                    {
                        errorPosition = i;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reparses only when errors were removed, so the error font disappears from the text.
        /// </summary>
        public void ClearErrors()
        {
            if (_Errors.Count > 0)
            {
                _Errors.Clear();
                ParseText();
            }
        }

        /// <summary>
        /// Ranges of zero or negative length are ignored, as is an error identical to one already
        /// stored. A new error triggers a reparse so it is drawn. Overlapping but different errors
        /// are both kept, and lookups find the one added first.
        /// </summary>
        public void SetError(int startPosition, int length, string errorText)
        {
            if (length <= 0) return;

            ElementError newError = new ElementError(startPosition, length, errorText);

            bool addError = true;
            foreach (ElementError error in _Errors)
            {
                if (error.CompareTo(newError) == 0)
                {
                    addError = false;
                    break;
                }
            }

            if (addError)
            {
                _Errors.Add(newError);
                ParseText();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, the tooltips and the focus timer, so all of them
            // are released here when disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorRichTextBox));
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._UndoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RedoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DeleteToolStripMenuIem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ErrorToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._UndoToolStripMenuItem,
            this._RedoToolStripMenuItem,
            this._ToolStripSeparator1,
            this._CutToolStripMenuItem,
            this._CopyToolStripMenuItem,
            this._PasteToolStripMenuItem,
            this._DeleteToolStripMenuIem,
            this._ToolStripSeparator2,
            this._SelectAllToolStripMenuItem});
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            resources.ApplyResources(this._ContextMenuStrip, "_ContextMenuStrip");
            this._ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._ContextMenuStrip_Opening);
            // 
            // _UndoToolStripMenuItem
            // 
            resources.ApplyResources(this._UndoToolStripMenuItem, "_UndoToolStripMenuItem");
            this._UndoToolStripMenuItem.Name = "_UndoToolStripMenuItem";
            this._UndoToolStripMenuItem.Click += new System.EventHandler(this._UndoToolStripMenuItem_Click);
            // 
            // _RedoToolStripMenuItem
            // 
            resources.ApplyResources(this._RedoToolStripMenuItem, "_RedoToolStripMenuItem");
            this._RedoToolStripMenuItem.Name = "_RedoToolStripMenuItem";
            this._RedoToolStripMenuItem.Click += new System.EventHandler(this._RedoToolStripMenuItem_Click);
            // 
            // _ToolStripSeparator1
            // 
            this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
            resources.ApplyResources(this._ToolStripSeparator1, "_ToolStripSeparator1");
            // 
            // _CutToolStripMenuItem
            // 
            resources.ApplyResources(this._CutToolStripMenuItem, "_CutToolStripMenuItem");
            this._CutToolStripMenuItem.Name = "_CutToolStripMenuItem";
            this._CutToolStripMenuItem.Click += new System.EventHandler(this._CutToolStripMenuItem_Click);
            // 
            // _CopyToolStripMenuItem
            // 
            resources.ApplyResources(this._CopyToolStripMenuItem, "_CopyToolStripMenuItem");
            this._CopyToolStripMenuItem.Name = "_CopyToolStripMenuItem";
            this._CopyToolStripMenuItem.Click += new System.EventHandler(this._CopyToolStripMenuItem_Click);
            // 
            // _PasteToolStripMenuItem
            // 
            resources.ApplyResources(this._PasteToolStripMenuItem, "_PasteToolStripMenuItem");
            this._PasteToolStripMenuItem.Name = "_PasteToolStripMenuItem";
            this._PasteToolStripMenuItem.Click += new System.EventHandler(this._PasteToolStripMenuItem_Click);
            // 
            // _DeleteToolStripMenuIem
            // 
            resources.ApplyResources(this._DeleteToolStripMenuIem, "_DeleteToolStripMenuIem");
            this._DeleteToolStripMenuIem.Name = "_DeleteToolStripMenuIem";
            this._DeleteToolStripMenuIem.Click += new System.EventHandler(this._DeleteToolStripMenuIem_Click);
            // 
            // _ToolStripSeparator2
            // 
            this._ToolStripSeparator2.Name = "_ToolStripSeparator2";
            resources.ApplyResources(this._ToolStripSeparator2, "_ToolStripSeparator2");
            // 
            // _SelectAllToolStripMenuItem
            // 
            resources.ApplyResources(this._SelectAllToolStripMenuItem, "_SelectAllToolStripMenuItem");
            this._SelectAllToolStripMenuItem.Name = "_SelectAllToolStripMenuItem";
            this._SelectAllToolStripMenuItem.Click += new System.EventHandler(this._SelectAllToolStripMenuItem_Click);
            // 
            // _ToolTip
            // 
            this._ToolTip.AutomaticDelay = 0;
            // 
            // EditorRichTextBox
            // 
            this.AcceptsTab = true;
            this.ContextMenuStrip = this._ContextMenuStrip;
            this.EnableAutoDragDrop = true;
            this._ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
