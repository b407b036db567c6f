/*
 * A legend entry control that shows an astronomical object's name through a binding source, draws
 * a small colored dot at its top-left corner, and shows the object's position type and description
 * in a tooltip. Assigning the AstronomicalObject property drives both the binding and the tooltip.
 * The paint override reads the object's color on every repaint.
 */
namespace SELDALIA.StellarResults.Client.UIElements.AstronomicalObjectsLegend {
    public class AstronomicalObjectLegendItem : System.Windows.Forms.UserControl {
        private AstronomicalObject m_AstronomicalObject;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_AstronomicalObjectName;
        private System.Windows.Forms.BindingSource m_AstronomicalObjectBindingSource;
        private System.Windows.Forms.ToolTip m_ToolTip;

        [System.ComponentModel.Browsable( false )]
        public AstronomicalObject AstronomicalObject {
            get {
                return m_AstronomicalObject;
            }
            set {
                // Assigning the same reference again is skipped, so the binding source and
                // tooltips are not reset.
                if ( m_AstronomicalObject != value ) {
                    m_AstronomicalObject = value;
                    m_AstronomicalObjectBindingSource.DataSource = value;
                    string toolTipText = string.Format( "Position: {0}{1}{2}",
                                                            m_AstronomicalObject.PositionType,
                                                            System.Environment.NewLine,
                                                            m_AstronomicalObject.Description );
                    m_ToolTip.SetToolTip( this, toolTipText );
                    // A tooltip on a child label does not come from its parent, so the text is set
                    // on both the control and the label.
                    m_ToolTip.SetToolTip( m_AstronomicalObjectName, toolTipText );
                }
            }
        }

        public AstronomicalObjectLegendItem()
            : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the binding source and tooltip exist before
        /// the property setter uses them.
        /// </summary>
        public AstronomicalObjectLegendItem( AstronomicalObject astronomicalObject ) : this() {
            this.AstronomicalObject = astronomicalObject;
        }

        protected override void OnPaint( System.Windows.Forms.PaintEventArgs e ) {
            System.Drawing.Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            System.Drawing.Pen outlinePen = new System.Drawing.Pen( System.Drawing.Color.Black );
            System.Drawing.Color dotColor = System.Drawing.Color.Black;
            try {
                // Any exception while resolving the color name falls back to the black set above.
                dotColor = System.Drawing.Color.FromName( m_AstronomicalObject.RepresentationColor );
            }
            catch ( System.Exception ) {
                dotColor = System.Drawing.Color.Black;
            }
            System.Drawing.Brush dotBrush = new System.Drawing.SolidBrush( dotColor );
            // The dot is 10 by 10 pixels at the origin, and the outline is drawn after the fill so
            // its edge stays visible.
            graphics.FillEllipse( dotBrush, 0, 0, 10, 10 );
            graphics.DrawEllipse( outlinePen, 0, 0, 10, 10 );
            dotBrush.Dispose();
            outlinePen.Dispose();
            base.OnPaint( e );
        }

        protected override void Dispose( bool disposing ) {
            // The container owns the binding source and the tooltip created in
            // InitializeComponent.
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Binds the label's Text to Name with formatting enabled. The type-valued DataSource only
        /// describes the schema until the property setter assigns a real object.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AstronomicalObjectLegendItem));
            this.m_AstronomicalObjectName = new System.Windows.Forms.Label();
            this.m_AstronomicalObjectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)this.m_AstronomicalObjectBindingSource).BeginInit();
            this.SuspendLayout();
            // 
            // m_AstronomicalObjectName
            // 
            this.m_AstronomicalObjectName.AutoEllipsis = true;
            this.m_AstronomicalObjectName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_AstronomicalObjectBindingSource, "Name", true));
            resources.ApplyResources(this.m_AstronomicalObjectName, "m_AstronomicalObjectName");
            this.m_AstronomicalObjectName.Name = "m_AstronomicalObjectName";
            // 
            // m_AstronomicalObjectBindingSource
            // 
            this.m_AstronomicalObjectBindingSource.DataSource = typeof(AstronomicalObject);
            // 
            // AstronomicalObjectLegendItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_AstronomicalObjectName);
            this.DoubleBuffered = true;
            this.Name = "AstronomicalObjectLegendItem";
            ((System.ComponentModel.ISupportInitialize)(this.m_AstronomicalObjectBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
