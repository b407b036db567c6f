/*
 * Shows one legend item per astronomical object in a watched list, rebuilding its child controls
 * whenever the list is replaced or raises Modified. An empty list is held from the start. The
 * constructor subscribes to it, and the property setter moves that subscription to each new list.
 * Both paths end in the same full rebuild.
 */
using PELMEDEX.Collections;

namespace SELDALIA.StellarResults.Client.UIElements.AstronomicalObjectsLegend {
    public class AstronomicalObjectsLegendControl : System.Windows.Forms.FlowLayoutPanel {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip m_ToolTip;
        /// <summary>
        /// Disposing the components container also disposes the tooltip it owns; the base call then
        /// releases the panel itself.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AstronomicalObjectsLegendControl));
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Hidden from the designer's property grid, so the list is only set from code.
        /// </summary>
        [System.ComponentModel.Browsable( false )]
        public NotifyingList<AstronomicalObject> AstronomicalObjects {
            get {
                return m_AstronomicalObjects;
            }
            set {
                // Reference comparison: assigning the list already held does nothing, so no
                // rebuild happens.
                if ( m_AstronomicalObjects != value ) {
                    if ( m_AstronomicalObjects != null ) {
                        // Detach from the old list so its later changes no longer rebuild this
                        // legend.
                        m_AstronomicalObjects.Modified -= new System.EventHandler( m_AstronomicalObjects_Modified );
                    }
                    m_AstronomicalObjects = value;
                    // In design mode the new list is not watched, but the legend below is still
                    // rebuilt once.
                    if ( m_AstronomicalObjects != null && !DesignMode ) {
                        m_AstronomicalObjects.Modified += new System.EventHandler( m_AstronomicalObjects_Modified );
                    }
                    OnAstronomicalObjectsChanged();
                }
            }
        }

        /// <summary>
        /// Starting with an empty list lets the getter and the first rebuild work before any
        /// assignment.
        /// </summary>
        private NotifyingList<AstronomicalObject> m_AstronomicalObjects = new NotifyingList<AstronomicalObject>();

        public AstronomicalObjectsLegendControl()
            : base() {

            InitializeComponent();
            // Watches the initial list; later lists are attached by the setter instead.
            if ( !DesignMode ) {
                m_AstronomicalObjects.Modified += new System.EventHandler( m_AstronomicalObjects_Modified );
            }
        }

        public AstronomicalObjectsLegendControl( System.ComponentModel.IContainer container )
            : this() {

            // Registering here lets the container dispose this control along with its other
            // components.
            container.Add( this );
        }

        /// <summary>
        /// Sender and arguments are ignored; any change triggers a full rebuild.
        /// </summary>
        void m_AstronomicalObjects_Modified( object sender, System.EventArgs e ) {
            OnAstronomicalObjectsChanged();
        }

        /// <summary>
        /// Rebuilds from scratch: every change discards all items and adds one per object, in list
        /// order.
        /// </summary>
        private void OnAstronomicalObjectsChanged() {
            // Clearing before the null check means assigning null leaves the legend empty.
            this.Controls.Clear();
            if ( m_AstronomicalObjects == null ) {
                return;
            }
            foreach ( AstronomicalObject item in m_AstronomicalObjects ) {
                this.Controls.Add( new AstronomicalObjectLegendItem( item ) );
            }
        }
    }
}
