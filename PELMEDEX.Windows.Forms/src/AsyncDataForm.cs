/*
 * Runs a dialog's load and save work off the form's thread and returns to the form's thread for
 * every UI change. On Load, LoadData runs PerformDataRetrievalSequence through a MethodInvoker's
 * BeginInvoke. LoadDataCompleted then hides the spinner and status label, reveals the controls
 * panel and calls UpdateUI. OK and Apply both go through DoAsyncDataStorage, which calls
 * RetrieveDataFromUI and PerformSynchronousDataValidation on the form's thread, then runs
 * StoreData in the background with the current IsDirty value. StoreDataCompleted resets the cursor
 * and, for OK only, closes with DialogResult.OK. Derived forms supply the virtual steps and may
 * override the error texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PELMEDEX.Windows.Forms;
using TracerHelper;

namespace PELMEDEX.Windows.Forms
{
    public partial class AsyncDataForm : Form
    {
        /// <summary>
        /// Pixels the spinner is lifted above the vertical middle of the controls panel when
        /// AsyncDataForm_Resize places it.
        /// </summary>
        private static readonly int LOADER_YPOS_OFFSET = 30;
        /// <summary>
        /// Each flag records the last value passed to its property's setter. The constructors do
        /// not push these defaults onto the controls; HasLoadingVeil is also read by
        /// AsyncDataForm_Load.
        /// </summary>
        private bool _HasApplyButton = true;
        private bool _HasOKButton = true;
        private bool _HasCancelButton = true;
        private bool _HasStatusStrip = true;
        private bool _HasLoadingVeil = true;
        /// <summary>
        /// Read on the form's thread in DoAsyncDataStorage and handed by value to StoreData, so a
        /// change made after a save starts does not affect that save.
        /// </summary>
        private bool _IsDirty;

        /// <summary>
        /// Every handler and background step below writes to this tracer, including those running
        /// on thread-pool threads.
        /// </summary>
        private TopicTracer _Tracer;

        public AsyncDataForm()
        {
            InitializeComponent();

            // Set the picture for the loader.
            _LoaderPictureBox.Image = global::PELMEDEX.Windows.Forms.Properties.Resources.ProgressSpinner_Large;

            // With this constructor, tracing goes to the shared PELMEDEXWindowsForms topic.
            _Tracer = TraceTopics.PELMEDEXWindowsForms;
        }

        /// <summary>
        /// The tracer is stored as given, with no null check, and the Load handler and both save
        /// paths call it before anything else, so a null tracer fails there.
        /// </summary>
        public AsyncDataForm(TopicTracer tracer)
        {
            InitializeComponent();

            // Set the picture for the loader.
            _LoaderPictureBox.Image = global::PELMEDEX.Windows.Forms.Properties.Resources.ProgressSpinner_Large;

            _Tracer = tracer;
        }

        #region Public Properties

        /// <summary>
        /// Also read by AsyncDataForm_Load to decide whether the spinner and the loading label are
        /// shown while data loads.
        /// </summary>
        public bool HasLoadingVeil
        {
            get { return _HasLoadingVeil;  }
            set
            {
                // Make sure we run the control updates on the Form's thread.
                if (this.InvokeRequired)
                {
                    // BeginInvoke queues the update and returns at once, so a read of this
                    // property from the calling thread may still see the old value until the
                    // form's thread runs the delegate.
                    this.BeginInvoke(new MethodInvoker(delegate { _HasLoadingVeil = value; _LoaderPictureBox.Visible = _HasLoadingVeil;  }));
                    return;
                }

                _HasLoadingVeil = value;
                _LoaderPictureBox.Visible = _HasLoadingVeil;
            }
        }

        /// <summary>
        /// Follows the same thread rule as HasLoadingVeil; the Apply button's Enabled state is
        /// driven separately by IsDirty.
        /// </summary>
        public bool HasApplyButton
        {
            get { return _HasApplyButton; }
            set
            {
                // Make sure we run the control updates on the Form's thread.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(delegate { _ApplyButton.Visible = value; _HasApplyButton = value; }));
                    return;
                }

                _ApplyButton.Visible = value;
                _HasApplyButton = value;
            }
        }

        public bool HasOKButton
        {
            get { return _HasOKButton; }
            set
            {
                // Make sure we run the control updates on the Form's thread.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(delegate { _OkButton.Visible = value; _HasOKButton = value; }));
                    return;
                }

                _OkButton.Visible = value;
                _HasOKButton = value;
            }
        }

        public bool HasCancelButton
        {
            get { return _HasCancelButton; }
            set
            {
                // Make sure we run the control updates on the Form's thread.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(delegate { _CancelButton.Visible = value; _HasCancelButton = value; }));
                    return;
                }

                _CancelButton.Visible = value;
                _HasCancelButton = value;
            }
        }

        /// <summary>
        /// Unlike the other switches, this setter does not marshal, so it must be called on the
        /// form's thread.
        /// </summary>
        public bool HasStatusStrip
        {
            get { return _HasStatusStrip; }
            set
            {
                _MainStatusStrip.Visible = value;
                _HasStatusStrip = value;
            }
        }
        #endregion

        #region Localization Overridables
        /// <summary>
        /// Derived forms override these to supply their own texts; the defaults come from this
        /// library's resources and feed every error box shown below.
        /// </summary>
        protected virtual string ErrorCaptionError
        {
            get { return global::PELMEDEX.Windows.Forms.Properties.Resources.ErrorCaptionError; }
        }

        protected virtual string ErrorCaptionAlert
        {
            get { return global::PELMEDEX.Windows.Forms.Properties.Resources.ErrorCaptionAlert; }
        }

        protected virtual string ErrorMessageSavingData
        {
            get { return global::PELMEDEX.Windows.Forms.Properties.Resources.ErrorMessageSavingData; }
        }

        protected virtual string ErrorMessageLoadingData
        {
            get { return global::PELMEDEX.Windows.Forms.Properties.Resources.ErrorMessageLoadingData; }
        }

        protected virtual string ErrorMessageRetrievingDataFromUI
        {
            get { return global::PELMEDEX.Windows.Forms.Properties.Resources.ErrorMessageRetrievingDataFromUI; }
        }

        protected virtual string ErrorMessageValidatingData
        {
            get { return global::PELMEDEX.Windows.Forms.Properties.Resources.ErrorMessageValidatingData; }
        }
        #endregion

        #region Overidable Methods
        /// <summary>
        /// Update the UI of the child form.
        /// </summary>
        protected virtual void UpdateUI()
        {
        }

        /// <summary>
        /// Derived classes should override this method to do something in the UI activate the data to be retrieved.
        /// </summary>
        /// <returns></returns>
        protected virtual bool RetrieveDataFromUI()
        {
            // Runs on the form's thread at the start of every OK or Apply; returning false stops
            // the save and shows ErrorMessageRetrievingDataFromUI.
            return true;
        }

        /// <summary>
        /// Derived classes should override this method to validate the data from the UI.
        /// </summary>
        /// <returns></returns>
        protected virtual bool PerformSynchronousDataValidation()
        {
            // Runs on the form's thread after RetrieveDataFromUI succeeds; returning false shows
            // ErrorMessageValidatingData, and nothing is stored or closed.
            return true;
        }

        /// <summary>
        /// Derived classes should override this method to perform the retrieval sequence.
        /// </summary>
        /// <returns></returns>
        protected virtual bool PerformDataRetrievalSequence()
        {
            // Runs on a thread-pool thread from LoadData, so an override must not touch controls.
            // An exception is traced and reported, after which loading still completes and the
            // panel is shown.
            return true;
        }

        /// <summary>
        /// Derived classes should override this method to perform the storage sequence.
        /// </summary>
        /// <returns></returns>
        protected virtual bool PerformDataStorageSequence()
        {
            // Runs on a thread-pool thread from StoreData, and only when IsDirty was true as the
            // save started. An exception keeps the form open and shows ErrorMessageSavingData.
            return true;
        }

        /// <summary>
        /// The Apply button is enabled exactly while this is true. A save with it false skips
        /// PerformDataStorageSequence but still closes on OK. Set it on the form's thread, since it
        /// touches the button directly.
        /// </summary>
        protected bool IsDirty
        {
            get { return _IsDirty; }
            set
            {
                _IsDirty = value;
                _ApplyButton.Enabled = _IsDirty;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This operation is performed on a background thread, so be aware of the fact that it cannot manipulate UI elements of the form.
        /// </summary>
        /// <param name="formDirty">If the form is dirty, save the data off.</param>
        private void StoreData(bool formDirty)
        {
            // Exceptions from the storage sequence are traced here and rethrown, so EndInvoke in
            // StoreDataCompleted reports them on the form's thread.
            using (ScopeTrace scope = _Tracer.scope())
            {
                // formDirty is the IsDirty snapshot. When it is false, only a status line is
                // traced and the call finishes normally, so StoreDataCompleted treats it as a
                // successful save.
                if (formDirty)
                {
                    _Tracer.status("Data has changed.  Saving data changes.");

                    // Save the data off.
                    try { PerformDataStorageSequence(); }
                    catch (Exception ex)
                    {
                        _Tracer.exception(ex, "Caught an exception while trying to save the data.");
                        throw;
                    }
                }
                else
                {
                    _Tracer.status("Data has NOT changed.  NOT saving data changes.");
                }
            }
        }

        /// <summary>
        /// Matches StoreData's signature so the save can be started with the delegate's BeginInvoke
        /// and finished with EndInvoke.
        /// </summary>
        delegate void StoreDataDelegate(bool formDirty);

        /// <summary>
        /// This helper is used to pass the Async result and and bool for the form close options.
        /// </summary>
        class StoreDataDelegateHelper
        {
            /// <summary>
            /// Travels as the AsyncState. Del is the same delegate instance that began the call,
            /// which EndInvoke needs; CloseForm is true for OK and false for Apply.
            /// </summary>
            public StoreDataDelegate Del;
            public bool CloseForm;

            public StoreDataDelegateHelper(StoreDataDelegate del, bool closeForm)
            {
                Del = del;
                CloseForm = closeForm;
            }
        }

        /// <summary>
        /// Invoked on the thread-pool thread when StoreData finishes, so every UI change is
        /// marshalled with BeginInvoke. This happens only while the handle exists, since
        /// BeginInvoke on a form without a handle throws.
        /// </summary>
        private void StoreDataCompleted(IAsyncResult result)
        {
            using (ScopeTrace scope = _Tracer.scope())
            {
                StoreDataDelegateHelper helper = result.AsyncState as StoreDataDelegateHelper;

                if (helper != null)
                {
                    if (helper.Del != null)
                    {
                        _Tracer.status("Calling EndInvoke on StoreDataDelegate.");
                        // EndInvoke rethrows any exception that escaped StoreData. On failure the
                        // cursor is reset and the error shown, and the form stays open whichever
                        // button started the save.
                        try { helper.Del.EndInvoke(result); }
                        catch (Exception)
                        {
                            if (this.IsHandleCreated)
                            {
                                this.BeginInvoke(new MethodInvoker(delegate
                                {
                                    this.Cursor = Cursors.Default;
                                    LocalizedMessageBox.Show(this, ErrorMessageSavingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }));
                            }
                            return;
                        }

                        _Tracer.status("Asynchronous storage of data completed successfully.  Closing this form.");
                        // Switch back to the main thread to make UI calls.
                        if (this.IsHandleCreated)
                        {
                            this.BeginInvoke(new MethodInvoker(delegate
                            {
                                this.Cursor = Cursors.Default;
                                // Apply leaves the form open with its data; OK ends the dialog
                                // with DialogResult.OK.
                                if (helper.CloseForm)
                                {
                                    DialogResult = DialogResult.OK;
                                    Close();
                                }
                            }));
                        }
                    }
                }
                else
                {
                    // Reached only if the AsyncState is not a helper. The save's outcome is then
                    // unknown, so the error is shown and the form is left open.
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(delegate
                        {
                            this.Cursor = Cursors.Default;
                            _Tracer.error("StoreDataDelegateHelper was null while trying to store the data.");
                            LocalizedMessageBox.Show(this, ErrorMessageSavingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// This operation is performed on a background thread, so be aware of the fact that it cannot manipulate UI elements of the form.  It does clear the data grid because this operation cannot 
        /// handle the child controls.
        /// </summary>
        private void LoadData()
        {
            // Retrieval exceptions are caught here rather than left for EndInvoke, so
            // LoadDataCompleted sees a normal finish for a failed retrieval too and reveals the
            // panel after the message.
            using (ScopeTrace scope = _Tracer.scope())
            {
                try
                {
                    _Tracer.status("Calling PerformDataRetrievalSequence().");
                    PerformDataRetrievalSequence();
                }
                catch (Exception ex)
                {
                    _Tracer.exception(ex, "Caught an exception while trying to load the data.");
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(delegate
                        {
                            LocalizedMessageBox.Show(this, ErrorMessageLoadingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }));
                    }
                }
            }
        }

        private void LoadDataCompleted(IAsyncResult result)
        {
            using (ScopeTrace scope = _Tracer.scope())
            {
                // This is the invoker that AsyncDataForm_Load passed as AsyncState; EndInvoke must
                // be called on that same instance.
                MethodInvoker mi = result.AsyncState as MethodInvoker;

                if (mi != null)
                {
                    _Tracer.status("Calling EndInvoke on MethodInvoker.");
                    mi.EndInvoke(result);

                    _Tracer.status("Asynchronous retrieval of data completed successfully.  Form loading will continue.");
                    // Switch back to the main thread to make UI calls.
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(delegate
                        {
                            this.Cursor = Cursors.Default;
                            _LoaderPictureBox.Visible = false;
                            _LoadingDataToolStripStatusLabel.Visible = false;
                            // Layout is held while the panel appears and UpdateUI fills it, so the
                            // form lays out once with its final contents instead of after each
                            // change.
                            this.SuspendLayout();
                            _FormControlsPanel.Visible = true;
                            UpdateUI();
                            this.ResumeLayout();
                        }));
                    }
                }
                else
                {
                    // If AsyncState is not a MethodInvoker, EndInvoke is not called, but the form
                    // is still unveiled so the user is not left behind the spinner.
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(delegate
                        {
                            this.Cursor = Cursors.Default;
                            _LoaderPictureBox.Visible = false;
                            _LoadingDataToolStripStatusLabel.Visible = false;
                            _FormControlsPanel.Visible = true;
                            _Tracer.error("LoadDataDelegate was null while trying to load the data.");
                            LocalizedMessageBox.Show(this, ErrorMessageLoadingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }));
                    }
                }
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs on the form's thread as the form loads; the wait cursor set here is reset later by
        /// LoadDataCompleted on the form's thread.
        /// </summary>
        private void AsyncDataForm_Load(object sender, EventArgs e)
        {
            using (ScopeTrace scope = _Tracer.scope())
            {
                // Show the spinner by setting the cursor to the wait cursor.
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    _LoaderPictureBox.Visible = HasLoadingVeil;
                    _LoadingDataToolStripStatusLabel.Visible = HasLoadingVeil;

                    // Perform the initial loading of the UI.
                    if (this.IsHandleCreated)
                    {
                        // The invoker is also passed as the AsyncState, which is how
                        // LoadDataCompleted finds it to call EndInvoke.
                        MethodInvoker mi = new MethodInvoker(LoadData);
                        mi.BeginInvoke(new AsyncCallback(LoadDataCompleted), mi);
                    }
                }
                catch (Exception ex)
                {
                    // Reached only if starting the background load fails, not if the retrieval
                    // itself fails; the form is then unveiled and closed with DialogResult.Abort.
                    _Tracer.exception(ex, "Caught an exception during the background execution of LoadData().");
                    LocalizedMessageBox.Show(this, ErrorMessageLoadingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.Cursor = Cursors.Default;
                    _LoaderPictureBox.Visible = false;
                    _LoadingDataToolStripStatusLabel.Visible = false;
                    _FormControlsPanel.Visible = true;
                    DialogResult = DialogResult.Abort;
                    Close();
                }
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel closes without calling any of the data steps.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            // Apply saves without closing the form; OkButton_Click passes true so that a
            // successful save also closes it.
            DoAsyncDataStorage(false);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            DoAsyncDataStorage(true);
        }

        /// <summary>
        /// Order matters: the UI is read, then validated, both synchronously on the form's thread,
        /// and only then is storage started in the background. The wait cursor set here is reset by
        /// StoreDataCompleted.
        /// </summary>
        private void DoAsyncDataStorage(bool closeForm)
        {
            using (ScopeTrace scope = _Tracer.scope())
            {
                // Call the local data store method.
                if (RetrieveDataFromUI())
                {
                    _Tracer.status("RetrieveDataFromUI() returned true.");
                    if (!PerformSynchronousDataValidation())
                    {
                        _Tracer.status("PerformSynchronousDataValidation() returned false.");
                        LocalizedMessageBox.Show(this, ErrorMessageValidatingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    _Tracer.status("PerformSynchronousDataValidation() returned true.");

                    try
                    {
                        this.Cursor = Cursors.WaitCursor;

                        if (this.IsHandleCreated)
                        {
                            StoreDataDelegate dlg = new StoreDataDelegate(StoreData);
                            StoreDataDelegateHelper helper = new StoreDataDelegateHelper(dlg, closeForm);

                            _Tracer.status("Invoking StoreDataCompleted delegate.");

                            // IsDirty is evaluated here, on the form's thread, and passed by value
                            // to StoreData.
                            dlg.BeginInvoke(IsDirty, new AsyncCallback(StoreDataCompleted), helper);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch sees only failures in starting the background call;
                        // exceptions from the storage itself arrive in StoreDataCompleted. For OK
                        // the dialog closes with DialogResult.Abort; for Apply it stays open.
                        _Tracer.exception(ex, "Caught an exception during the background execution of StoreData().");
                        LocalizedMessageBox.Show(this, ErrorMessageSavingData, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        if (closeForm)
                        {
                            this.Cursor = Cursors.Default;
                            DialogResult = DialogResult.Abort;
                            Close();
                        }
                    }
                }
                else
                {
                    _Tracer.status("RetrieveDataFromUI() returned false.");
                    LocalizedMessageBox.Show(this, ErrorMessageRetrievingDataFromUI, ErrorCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Keeps the spinner centred across the form and a little above the middle of the controls
        /// panel, never closer to the top or left edge than one spinner size.
        /// </summary>
        private void AsyncDataForm_Resize(object sender, EventArgs e)
        {
            // Info on setting the middle...
            // make sure we look in the "Remarks" section here: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/vbcon98/html/vaconlocatingelementonform.asp

            int leftOffset = Math.Max(this.Width / 2 - _LoaderPictureBox.Width / 2, _LoaderPictureBox.Width);
            // Example with a 32-pixel spinner: a 300-pixel panel gives 150 - 16 - 30 = 104, while
            // a 100-pixel panel gives 4, which Math.Max raises to 32. A 400-pixel form gives a
            // left offset of 200 - 16 = 184.
            int topOffset = Math.Max(_FormControlsPanel.Height / 2 - _LoaderPictureBox.Height /2 - LOADER_YPOS_OFFSET, _LoaderPictureBox.Height);

            _LoaderPictureBox.Location = new Point(leftOffset, topOffset);
        }
        #endregion
    }
}
