/*
 * Keeps a toolbar combo box of spell-checking languages in step with a remembered selection. The
 * Languages setter rebuilds the item list. It first saves the current real selection, then
 * reselects an equal item, or inserts a placeholder entry with an empty Id at index 0. The
 * _updating flag silences SelectedSpellCheckingLanguageChanged while the list is rebuilt, so only
 * selection changes made outside that rebuild raise it. The combo stays hidden until a non-empty
 * list is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.Html
{
    internal class SpellCheckLanguagePickerControl : HTMLCommandToolStripControl
    {
        private readonly ToolStripComboBox _toolStripComboBox;
        private bool _isDisposed;
        /// <summary>
        /// True only while the Languages setter rebuilds the items; the SelectedIndexChanged
        /// handler checks it to suppress the public event.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Last requested or saved real language. It is kept even while the combo is empty or shows
        /// the placeholder, so a later Languages assignment can reselect it.
        /// </summary>
        private SpellCheckingLanguage _spellCheckingLanguage;

        public event EventHandler SelectedSpellCheckingLanguageChanged;

        public SpellCheckLanguagePickerControl( HtmlEditor htmlEditor, ToolStripComboBox toolStripComboBox )
            : base( htmlEditor, toolStripComboBox, "SpellCheckLanguage", false, false, null )
        {
            Guard.ArgumentNotNull( toolStripComboBox, "toolStripComboBox" );
            _toolStripComboBox = toolStripComboBox;
            _toolStripComboBox.SelectedIndexChanged += OnToolStripComboBoxSelectedIndexChanged;
            // Stays hidden until Languages receives a non-empty list.
            _toolStripComboBox.Visible = false;
        }

        private void OnToolStripComboBoxSelectedIndexChanged( object sender, EventArgs e )
        {
            if( _updating ) { return; }
            // Copied to a local so the null check and the call see the same delegate. Subscribers
            // receive null event args.
            var sslc = SelectedSpellCheckingLanguageChanged;
            if( sslc != null )
            {
                sslc( this, null );
            }
        }

        public override void UpdateState()
        {
        }

        public SpellCheckingLanguage CurrentlySelectedSpellCheckLanguage
        {
            // Can return the placeholder, which is recognisable by its empty Id.
            get { return _toolStripComboBox.SelectedItem as SpellCheckingLanguage; }
            set
            {
                _spellCheckingLanguage = value;
                // With no items the value is only stored; the next Languages assignment applies
                // it.
                if( _toolStripComboBox.Items.Count == 0 ) { return; }

                if( _spellCheckingLanguage != null && _spellCheckingLanguage.Equals( _toolStripComboBox.SelectedItem as SpellCheckingLanguage ) ) { return; }

                if( _spellCheckingLanguage == null )
                {
                    TraceTopics.SpellCheck.verbose( "Attempted to select a null language.  Selecting a dummy instead." );
                    AddDummyLanguage();
                    return;
                }

                // Matching uses Equals, and the combo's own instance is selected rather than
                // value.
                foreach( SpellCheckingLanguage i in _toolStripComboBox.Items )
                {
                    if( value.Equals( i ) )
                    {
                        TraceTopics.SpellCheck.verbose( "We found the language to select in the combo box:({}).  Selecting it.", value );
                        _toolStripComboBox.SelectedItem = i;
                        return;
                    }
                }

                // The placeholder is shown, but _spellCheckingLanguage still holds value, so a
                // later list containing it will reselect it.
                TraceTopics.SpellCheck.verbose( "We didn't find the language we were supposed to select:({}).  Adding a dummy and selecting it instead.", value );
                AddDummyLanguage();
            }
        }

        public override void SafeExecCommand()
        {
        }

        public IList<SpellCheckingLanguage> Languages
        {
            get { return _toolStripComboBox.Items.OfType<SpellCheckingLanguage>().ToList(); }
            set
            {
                try
                {
                    _updating = true;
                    _toolStripComboBox.BeginUpdate();

                    // Must run before Clear, because the selected item is lost once the items are
                    // cleared.
                    SaveSelectedLanguage();

                    _toolStripComboBox.Items.Clear();

                    // A null or empty list hides the combo but leaves the remembered language
                    // untouched.
                    if( value == null || value.Count == 0 )
                    {
                        TraceTopics.SpellCheck.status( "There are no favorite languages specified.  Hiding the combo box." );
                        _toolStripComboBox.Visible = false;
                    }
                    else
                    {
                        _toolStripComboBox.Visible = true;
                        var array = value.ToArray();
                        TraceTopics.SpellCheck.status( "Adding ({}) favorite spell checking languages:({})", array.Length, string.Join( ", ", Array.ConvertAll( array, i => i.ToString() ) ) );
                        _toolStripComboBox.Items.AddRange( array );

                        if( _spellCheckingLanguage == null )
                        {
                            TraceTopics.SpellCheck.verbose( "No previously selected language to re-select.  Adding a dummy item and selecting it." );
                            AddDummyLanguage();
                        }
                        else
                        {
                            foreach( SpellCheckingLanguage i in _toolStripComboBox.Items )
                            {
                                if( i.Equals( _spellCheckingLanguage ) )
                                {
                                    TraceTopics.SpellCheck.verbose( "We found the previously selected language:({}).  Selecting it.", i );
                                    _toolStripComboBox.SelectedItem = i;
                                    // Returning here still runs the finally block, so EndUpdate
                                    // and the _updating reset always happen.
                                    return;
                                }
                            }

                            TraceTopics.SpellCheck.verbose( "We didn't find the previously selected item.  Adding a dummy item and selecting it." );
                            AddDummyLanguage();
                        }
                    }
                }
                catch( Exception ex )
                {
                    // Exceptions are logged and swallowed, so this setter does not throw; the list
                    // may be left partly filled.
                    TraceTopics.SpellCheck.exception( ex, "Exception while trying to set spell checking languages" );
                }
                finally
                {
                    _toolStripComboBox.EndUpdate();
                    _updating = false;
                }
            }
        }

        private void SaveSelectedLanguage()
        {
            var l = _toolStripComboBox.SelectedItem as SpellCheckingLanguage;
            if( l != null )
            {
                // The placeholder has an empty Id and is not saved, so it never overwrites the
                // remembered real language.
                if( !string.IsNullOrEmpty( l.Id ) )
                {
                    TraceTopics.SpellCheck.verbose( "Saving the currently selected item to re-select later:({})", l );
                    _spellCheckingLanguage = l;
                }
                else
                {
                    TraceTopics.SpellCheck.verbose( "The currently selected item is a dummy.  Ignoring." );
                }
            }
        }

        protected override void Dispose( bool disposing )
        {
            // Repeated Dispose calls are ignored. The combo handler is unhooked only on explicit
            // disposal, not from a finalizer.
            if( _isDisposed ) { return; }
            _isDisposed = true;
            if( disposing )
            {
                if( _toolStripComboBox != null )
                {
                    _toolStripComboBox.SelectedIndexChanged -= OnToolStripComboBoxSelectedIndexChanged;
                }
            }
            base.Dispose( disposing );
        }

        private void AddDummyLanguage()
        {
            var items = _toolStripComboBox.Items;
            if( items.Count > 0 )
            {
                // A placeholder is recognised only at index 0 with an empty Id. Reusing it keeps
                // at most one placeholder when the selection setter runs repeatedly.
                var i = items[0] as SpellCheckingLanguage;
                if( i != null )
                {
                    if( string.IsNullOrEmpty( i.Id ) )
                    {
                        TraceTopics.SpellCheck.verbose( "There is already a dummy language.  Just select it." );
                        _toolStripComboBox.SelectedIndex = 0;
                        return;
                    }
                }
            }
            // Inserted at index 0 so the check above finds it next time. The empty Id is the
            // marker that SaveSelectedLanguage and this method rely on.
            _toolStripComboBox.Items.Insert( 0, new SpellCheckingLanguage { Description = Resources.SPELL_CHECK_LANGUAGE, Id = "", SpellChecker = "" } );
            _toolStripComboBox.SelectedIndex = 0;
        }
    }
}
