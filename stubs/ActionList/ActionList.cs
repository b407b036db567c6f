// Stand-in for the third-party ActionList component (outside code that can't be had here): it
// binds each Action to the menu items, tool strip buttons and buttons given to SetAction.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELMEDEX.ThirdParty.ActionList
{
    /// <summary>
    /// Holds a form's actions and binds them to their menu items and buttons.
    /// </summary>
    public class ActionList : Component
    {
        #region Private Members
        private List<Action> m_Actions = new List<Action>();
        private ImageList m_ImageList;
        #endregion Private Members

        #region Constructors
        public ActionList(IContainer container)
        {
            container.Add(this);
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// The actions of the list.
        /// </summary>
        public List<Action> Actions
        {
            get { return m_Actions; }
        }

        /// <summary>
        /// The images that the actions' ImageIndex points into.
        /// </summary>
        public ImageList ImageList
        {
            get { return m_ImageList; }
            set
            {
                m_ImageList = value;
                UpdateTargets();
            }
        }

        /// <summary>
        /// Whether tool strip buttons show the action's text; the forms set their buttons'
        /// DisplayStyle themselves.
        /// </summary>
        public bool ShowTextOnToolBar { get; set; }
        public object Tag { get; set; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Binds the action to a ToolStripItem or a Control: the target takes the action's state,
        /// and clicking it raises the action's Execute.
        /// </summary>
        public void SetAction(object target, Action action)
        {
            action.Bind(this, target);
        }
        #endregion Public Methods

        #region Private Methods
        private void UpdateTargets()
        {
            foreach (Action action in m_Actions)
            {
                action.UpdateTargets();
            }
        }
        #endregion Private Methods
    }
}
