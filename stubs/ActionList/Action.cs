// Stand-in for the third-party ActionList component (outside code that can't be had here): one
// command whose text, image, state and tooltip show on every target bound to it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELMEDEX.ThirdParty.ActionList
{
    /// <summary>
    /// A command shown by menu items and buttons; clicking an enabled one raises Execute.
    /// </summary>
    public class Action : Component
    {
        #region Private Members
        private ActionList m_ActionList;
        private List<object> m_Targets = new List<object>();
        private string m_Text = string.Empty;
        private string m_Tooltip;
        private bool m_Checked;
        private bool m_Enabled = true;
        private bool m_Visible = true;
        private int m_ImageIndex = -1;
        private Shortcut m_Shortcut = Shortcut.None;
        #endregion Private Members

        #region Constructors
        public Action(IContainer container)
        {
            container.Add(this);
        }
        #endregion Constructors

        #region Events
        /// <summary>
        /// Raised when an enabled target of this action is clicked.
        /// </summary>
        public event EventHandler Execute;
        #endregion Events

        #region Public Properties
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; UpdateTargets(); }
        }

        public string Tooltip
        {
            get { return m_Tooltip; }
            set { m_Tooltip = value; UpdateTargets(); }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; UpdateTargets(); }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; UpdateTargets(); }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; UpdateTargets(); }
        }

        /// <summary>
        /// The index of the action's image in its ActionList's ImageList; -1 for none.
        /// </summary>
        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set { m_ImageIndex = value; UpdateTargets(); }
        }

        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; UpdateTargets(); }
        }

        public string Hint { get; set; }
        public Icon Icon { get; set; }
        public string InternalName { get; set; }
        public string Permission { get; set; }
        public object Tag { get; set; }
        #endregion Public Properties

        #region Internal Methods
        internal void Bind(ActionList actionList, object target)
        {
            m_ActionList = actionList;
            m_Targets.Add(target);
            if (target is ToolStripItem)
            {
                ((ToolStripItem)target).Click += new EventHandler(Target_Click);
            }
            else
            {
                ((Control)target).Click += new EventHandler(Target_Click);
            }
            UpdateTarget(target);
        }

        internal void UpdateTargets()
        {
            foreach (object target in m_Targets)
            {
                UpdateTarget(target);
            }
        }
        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// Gives the target the action's state. A target keeps its own text and image while the
        /// action has none.
        /// </summary>
        private void UpdateTarget(object target)
        {
            Image image = null;
            if (m_ActionList.ImageList != null && m_ImageIndex >= 0 && m_ImageIndex < m_ActionList.ImageList.Images.Count)
            {
                image = m_ActionList.ImageList.Images[m_ImageIndex];
            }

            ToolStripItem item = target as ToolStripItem;
            if (item != null)
            {
                item.Enabled = m_Enabled;
                item.Visible = m_Visible;
                if (!string.IsNullOrEmpty(m_Text))
                    item.Text = m_Text;
                if (m_Tooltip != null)
                    item.ToolTipText = m_Tooltip;
                if (image != null)
                    item.Image = image;
                if (item is ToolStripMenuItem)
                {
                    ((ToolStripMenuItem)item).Checked = m_Checked;
                    if (m_Shortcut != Shortcut.None)
                        ((ToolStripMenuItem)item).ShortcutKeys = (Keys)m_Shortcut;
                }
                if (item is ToolStripButton)
                    ((ToolStripButton)item).Checked = m_Checked;
                return;
            }

            Control control = (Control)target;
            control.Enabled = m_Enabled;
            control.Visible = m_Visible;
            if (!string.IsNullOrEmpty(m_Text))
                control.Text = m_Text;
            if (image != null && control is ButtonBase)
                ((ButtonBase)control).Image = image;
        }

        private void Target_Click(object sender, EventArgs e)
        {
            if (m_Enabled && Execute != null)
            {
                Execute(this, EventArgs.Empty);
            }
        }
        #endregion Private Methods
    }
}
