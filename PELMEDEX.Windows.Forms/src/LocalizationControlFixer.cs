#region Begin PELMEDEX.Windows.Forms.LocalizationControlFixer class

#region Using Clauses...

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

#endregion Using Clauses...


namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// <para>
    /// Used to correct some common Right to Left language problems.
    /// </para>
    /// </summary>
    public class LocalizationControlFixer : Component
    {
        #region "Class Variable Declarations"

        /// <summary>
        /// Maps each tracked label to its Right edge as recorded when positions were last saved;
        /// LabelResize shifts the label back to this edge.
        /// </summary>
        private readonly Dictionary<Label, int> _labelPosition;
        private Control _target;

        #endregion "Class Variable Declarations"

        #region Constructors & Destructors...

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public LocalizationControlFixer()
        {
            _labelPosition = new Dictionary<Label, int>();
        }

        #endregion Constructors & Destructors...

        #region Public Properties...

        /// <summary>
        /// <para>
        /// The target of the localization fixes.
        /// </para>
        /// </summary>
        [Category("Behavior")]
        [Description("The target of the localization fixes.")]
        [Browsable(true)]
        public Control Target
        {
            get { return _target; }
            set
            {
                _target = value;
                OnTargetChanged(EventArgs.Empty);
            }
        }

        #endregion Public Properties...

        #region Events...

        /// <summary>
        /// <para>
        /// Raised when the Target property is changed.
        /// </para>
        /// </summary>
        public event EventHandler TargetChanged;

        #endregion Events...

        #region Protected Methods...

        /// <summary>
        /// <para>
        /// Raises the <see cref="LocalizationControlFixer.TargetChanged"/> even.
        /// </para>
        /// </summary>
        /// <param name="e">
        /// <para>
        /// Standar <see cref="EventArgs"/>.
        /// </para>
        /// </param>
        protected virtual void OnTargetChanged(EventArgs e)
        {
            // With a right-to-left target, positions are saved now. Otherwise the handler is
            // attached so they are saved once RightToLeft changes. The handler is only attached in
            // that case, and nothing here detaches it when Target changes again.
            if (ShouldSaveLabel())
                SaveLabelPosition();
            else if (Target != null)
                Target.RightToLeftChanged += TargetRightToLeftChanged;

            EventsHelper.Raise(TargetChanged, this, e);
        }

        /// <summary>
        /// <para>
        /// Raised when the <see cref="LocalizationControlFixer.Target"/>'s right to left value is changed.
        /// </para>
        /// </summary>
        /// <param name="sender">
        /// <para>
        /// The object raising the event.
        /// </para>
        /// </param>
        /// <param name="e">
        /// <para>
        /// Standar <see cref="EventArgs"/>.
        /// </para>
        /// </param>
        private void TargetRightToLeftChanged(object sender, EventArgs e)
        {
            SaveLabelPosition();
        }

        #endregion Protected Methods...

        #region Private Methods...

        /// <summary>
        /// <see cref="IDisposable.Dispose()"/>
        /// </summary>
        /// <param name="disposing">
        ///  <para>
        /// Whether or not the Dispose method should be called.
        /// </para>
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detach the resize handler from every label we hooked so the labels no longer
                // call back into a disposed component.
                foreach (Label label in _labelPosition.Keys)
                    label.Resize -= LabelResize;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// <para>
        /// Saves the current position of all the child controls in the target form.
        /// </para>
        /// </summary>
        private void SaveLabelPosition()
        {
            if (ShouldSaveLabel())
            {
                TraceTopics.PELMEDEXWindowsForms.verbose("Saving the label positions for resizing purposes.");
                // Clearing first matters because FindLabels uses Dictionary.Add, which throws on a
                // label that is already a key.
                _labelPosition.Clear();
                if (Target != null)
                    foreach (Control control in Target.Controls)
                        FindLabels(control);
            }
        }

        /// <summary>
        /// <para>
        /// Checks to see if the label should be saved.
        /// </para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// Returns <see langword="true"/> if the child controls position should be saved.
        /// </para>
        /// </remarks>
        private bool ShouldSaveLabel()
        {
            // RightToLeft.Inherit counts as false here, so a target that only inherits
            // right-to-left from its parent never has its labels tracked.
            return Target != null && Target.RightToLeft == RightToLeft.Yes;
        }

        /// <summary>
        /// <para>
        /// Recursively finds all child <see cref="Label"/> controls and attaches some event hooks.
        /// </para>
        /// </summary>
        /// <param name="control">
        /// <para>
        /// A child control in the <see cref="LocalizationControlFixer.Target"/>.
        /// </para>
        /// </param>
        private void FindLabels(Control control)
        {
            Label label = control as Label;

            // A label sitting directly on a Form is skipped. Only the else branch recurses, so a
            // Label's own child controls are never searched.
            if (label != null && !(label.Parent is Form))
            {
                label.Resize += LabelResize;
                // Stores the Right edge, not Left, so the label's right side stays put when its
                // width changes. For example, a label with Left 100 and Width 50 stores 150.
                _labelPosition.Add(label, label.Right);
            }
            else
                foreach (Control child in control.Controls)
                    FindLabels(child);
        }

        /// <summary>
        /// <para>
        /// Used to relocate labels properly if the form is resized.
        /// </para>
        /// </summary>
        /// <param name="sender">
        /// <para>
        /// The object raising the event, the <see cref="Label"/> in this case.
        /// </para>
        /// </param>
        /// <param name="e">
        /// <para>
        /// Standar <see cref="EventArgs"/>
        /// </para>
        /// </param>
        private void LabelResize(object sender, EventArgs e)
        {
            using (ScopeTrace trace = TraceTopics.PELMEDEXWindowsForms.scope())
            {
                Label label = sender as Label;

                if (label != null)
                {
                    int rightPosition;
                    if (_labelPosition.TryGetValue(label, out rightPosition))
                    {
                        // Moves the label so its Right edge returns to the saved value. Continuing
                        // the example, if the width grows to 80, Right becomes 180, and Left drops
                        // by 30 to 70.
                        label.Left -= (label.Right - rightPosition);
                    }
                    else
                    {
                        // Reached when the handler fires for a label that is no longer in the
                        // dictionary, for example after a later save cleared it.
                        TraceTopics.PELMEDEXWindowsForms.warning("Unable to resize the control {}", label);
                    }
                }
            }
        }

        #endregion Private Methods...
    }

}
#endregion End PELMEDEX.Windows.Forms.LocalizationControlFixer class
