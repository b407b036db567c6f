/*
 * Binds a toolbar combo box to the editor's FontName command, fills it from a font-name MRU list
 * and keeps the selection in step with the document. When the user picks a font, it is added to
 * the MRU, applied through the command, and the MRU is saved. UpdateState works the other way,
 * selecting the combo item that matches the font reported by the document. _Interlocked is set
 * while this code changes the selection itself, so those changes do not count as picks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using mshtml;


namespace PELMEDEX.Windows.Forms.Html
{
    internal class FontPickerControl : HTMLCommandToolStripControl
    {
        #region Fields

        private readonly ToolStripComboBox _toolStripComboBox;
        private readonly IMRUList<string> _fontNameMru;

        /// <summary>
        /// True while LoadFonts or UpdateState change the combo box, so the SelectedIndexChanged
        /// handler ignores those changes.
        /// </summary>
        private bool _Interlocked;
        private bool _isDisposed;
        /// <summary>
        /// Set once a font reported by the document has been matched and selected. After that, an
        /// empty body no longer gets the default font.
        /// </summary>
        private bool _onLoadFontSet;

        #endregion
        #region Constructors

        public FontPickerControl(HtmlEditor htmlEditor, ToolStripComboBox toolStripComboBox, IMRUList< string > fontNameMru)
            : base(htmlEditor, toolStripComboBox, "FontName", false, false)
        {
            Guard.ArgumentNotNull(toolStripComboBox, "toolStripComboBox");
            Guard.ArgumentNotNull(fontNameMru, "fontNameMRU");

            _toolStripComboBox = toolStripComboBox;
            _toolStripComboBox.SelectedIndexChanged += _toolStripComboBox_SelectedIndexChanged;
            DefaultFont = new Font(Resources.EmailEditorDefaultFontName, 8.0f);

            _fontNameMru = fontNameMru;
            _fontNameMru.OnListChanged += _fontNameMru_OnListChanged;
            // Load fills the MRU from storage before LoadFonts copies its List into the combo box.
            _fontNameMru.Load();

            LoadFonts();
        }
        #endregion

        private void _fontNameMru_OnListChanged(object sender, EventArgs e)
        {
            LoadFonts();
        }

        private void _toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips changes made while the drop-down is open, so moving through the open list
            // applies nothing until a choice is committed.
            if (!_Interlocked && _toolStripComboBox.SelectedIndex > -1 && !_toolStripComboBox.DroppedDown)
            {
                // With FontNameMRU, Add raises OnListChanged, which reloads the items and selects
                // index 0, the font just added. The combo text that SafeExecCommand uses is
                // therefore still that font.
                _fontNameMru.Add(_toolStripComboBox.Text);
                SafeExecCommand();
                _fontNameMru.Save();
            }
        }

        public override void UpdateState()
        {
            try
            {
                _Interlocked = true;

                IHTMLDocument2 document;
                if (TryGetDocument(out document))
                {
                    if (document.readyState == "complete")
                    {
                        string currentFont;
                        // A body whose innerHTML is null counts as empty, and the default font is
                        // applied to it with execCommand until some font has been matched.
                        if (null == document.body.innerHTML && !_onLoadFontSet)
                        {
                            currentFont = DefaultFont.Name;
                            document.execCommand("FontName", false, currentFont);
                        }
                        else
                        {
                            currentFont = document.queryCommandValue("FontName") as string;
                        }
                        if (!string.IsNullOrEmpty(currentFont))
                        {
                            // Exact, case-insensitive match from index 0; a font that is not in
                            // the list leaves the selection unchanged.
                            int itemIndex = _toolStripComboBox.FindStringExact(currentFont, 0);
                            if (itemIndex != -1)
                            {
                                _toolStripComboBox.SelectedIndex = itemIndex;
                                _onLoadFontSet = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceTopics.HTMLEditor.exception(ex);
            }
            finally
            {
                // Runs on every path, including the early ones and after an exception, before the
                // flag is cleared.
                base.UpdateState();
                _Interlocked = false;
            }
        }

        public string CurrentlySelectedFont
        {
            get
            {
                return _toolStripComboBox.Text;
            }
            set
            {
                _toolStripComboBox.Text = value;
            }
        }


        public Font DefaultFont{get;private set;}

        public override void SafeExecCommand()
        {
            InternalExecCommand(Command, false, _toolStripComboBox.Text, true);
        }

        private void LoadFonts()
        {
            try
            {
                _Interlocked = true;
                _toolStripComboBox.BeginUpdate();
                _toolStripComboBox.Items.Clear();
                _toolStripComboBox.Items.AddRange(new List<string>(_fontNameMru.List).ToArray());
                _toolStripComboBox.EndUpdate();
                // Index 0 is the first MRU entry, or for FontNameMRU the separator when no MRU
                // names exist yet.
                _toolStripComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                TraceTopics.HTMLEditor.exception(ex);
            }
            finally
            {
                _Interlocked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against repeated Dispose calls, so handlers are unhooked and base.Dispose
            // runs only once.
            if (_isDisposed )
            {
                return;
            }

            _isDisposed = true;

            if (disposing)
            {
                if (_toolStripComboBox != null)
                {
                    _toolStripComboBox.SelectedIndexChanged -= _toolStripComboBox_SelectedIndexChanged;
                }
                if (_fontNameMru != null)
                {
                    _fontNameMru.OnListChanged -= _fontNameMru_OnListChanged;
                }
            }
            base.Dispose(disposing);
        }

    }
}
