using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Displays configuration pages for the application.
    /// </summary>
    public partial class ConfigurationForm : Form, IPropertyContainer
    {
        /// <summary>
        /// Initializes a new instance of the PELMEDEX.Windows.Forms.ConfigurationForm class.
        /// </summary>
        public ConfigurationForm()
        {
            InitializeComponent();

            _Pages = new Collection<PropertyPage>();
        }

        /// <summary>
        /// Occurs after the form is loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Only the first root is expanded; the other roots stay collapsed.
            if (m_TreeView.Nodes.Count > 0 )
            {
                m_TreeView.Nodes[0].Expand();
            }

            base.OnLoad (e);
        }

        /// <summary>
        /// This is called when a user has accepted the new settings.  This will validate
        /// any changes if possible and show an error if there's a problem.
        /// </summary>
        private void _ButtonOk_Click(object sender, EventArgs e)
        {
            // Verify all fields are valid

            foreach( TreeNode node in AllNodes( m_TreeView.Nodes ) )
            {
                // Every node is visited, child nodes added by AddNode included, each one after its
                // parent.
                if ( node.Tag is IPropertyPageValidator )
                {
                    // Stops at the first invalid page. Earlier pages have already committed, later
                    // ones have not, and the dialog stays open on the invalid page.
                    if ( ((IPropertyPageValidator)node.Tag).PropertySettingsValid() == false )
                    {
                        m_TreeView.SelectedNode = node;
                        return;
                    }
                }

                // A Tag that is not an IPropertyProvider (a page given to AddPage that keeps no
                // settings) has nothing to commit.
                IPropertyProvider provider = node.Tag as IPropertyProvider;

                if (provider != null)
                {
                    provider.CommitChanges();
                }
            }

            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> AllNodes( TreeNodeCollection nodes )
        {
            foreach ( TreeNode node in nodes )
            {
                yield return node;
                foreach ( TreeNode child in AllNodes( node.Nodes ) )
                    yield return child;
            }
        }

         /// <summary>
        /// When the cancel button is clicked this window will close with a result
        /// of DialogResult.Cancel.
        /// </summary>
        private void _ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private Collection<PropertyPage> _Pages;

        /// <summary>
        /// Adds a root node, named by the page's Text, that shows the page. A page that is also an
        /// IPropertyProvider is validated and committed like the registered ones.
        /// </summary>
        public void AddPage( PropertyPage page )
        {
            _Pages.Add( page );
            TreeNode node = new TreeNode( page.Text );
            node.Tag = page;
            m_TreeView.Nodes.Add( node );
        }

        private PropertyPage _SelectedPage;

        private void AddNode(TreeNode node, IPropertyProvider provider)
        {
            TreeNode newNode = new TreeNode(provider.Name);
            newNode.Tag = provider;

            if (provider.Image != null)
            {
                // Images are appended and never reused, so the new image's index is always the
                // last one.
                m_TreeView.ImageList.Images.Add(provider.Image);
                newNode.ImageIndex = m_TreeView.ImageList.Images.Count - 1;
                newNode.SelectedImageIndex = newNode.ImageIndex;
            }
            node.Nodes.Add(newNode);

            foreach (IPropertyProvider child in provider.Children)
            {
                AddNode(newNode, child);
            }
        }

        public void Register( IPropertyProvider provider )
        {
            this.SuspendLayout();

            TreeNode node = new TreeNode( provider.Name );
            node.Tag = provider;

            if ( provider.Image != null )
            {
                m_TreeView.ImageList.Images.Add( provider.Image );
                node.ImageIndex = m_TreeView.ImageList.Images.Count - 1;
                node.SelectedImageIndex = node.ImageIndex;
            }

            m_TreeView.Nodes.Add( node );

            foreach ( IPropertyProvider childProvider in provider.Children )
            {
                AddNode( node, childProvider );
            }

            // Sort reorders all nodes by their text, so registration order does not decide display
            // order.
            m_TreeView.Sort();

            this.ResumeLayout( true );
        }

        /// <summary>
        /// When the selected node changes then the actual settings node selected
        /// will be updated.
        /// </summary>
        private void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A page given to AddPage is its node's Tag itself.
            PropertyPage page = e.Node.Tag is IPropertyProvider ? ((IPropertyProvider)(e.Node.Tag)).Page : (PropertyPage)e.Node.Tag;

            if ( page == null )
            {
                return;
            }

            // The page is swapped only when a different one is requested. Reselecting the node
            // that is already shown leaves the current page alone.
            if ( m_Panel.Controls.Count == 0 )
            {
                ChangePage( page );
            }
            else if ( (PropertyPage)m_Panel.Controls[0] != page )
            {
                ChangePage( page );
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (_SelectedPage != null)
                _SelectedPage.OnHelp();

            base.OnHelpRequested (hevent);
            // Set after the base call so any HelpRequested handlers still run, and the request is
            // then marked as consumed.
            hevent.Handled = true;
        }

        /// <summary>
        /// This will change the page which is currently displayed in the property
        /// settings area.
        /// </summary>
        private void ChangePage( PropertyPage page )
        {
            _SelectedPage = page;

            this.SuspendLayout();

            // Clear removes the previous page without disposing it, so a provider's page can be
            // shown again later.
            m_Panel.Controls.Clear();
            m_Panel.Controls.Add(page);
            page.Show();

            this.ResumeLayout();
        }

        /// <summary>
        /// This is the little etched in line between the panel and the buttons.
        /// </summary>
        private void _LabelEtchedLine_Paint(object sender, PaintEventArgs e)
        {
            // A dark line at y 0 and a light line at y 1 make the etched look. Both run the width
            // of the form, in the label's coordinates.
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, this.Width, 0);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, this.Width, 1);
        }
    }
}
