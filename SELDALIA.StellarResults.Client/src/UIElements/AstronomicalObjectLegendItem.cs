/*
 * Shows one astronomical object as a legend row: a small disc in the object's representation
 * color, next to a label bound to the object's name. Assigning AstronomicalObject rebinds the
 * label and rebuilds the tooltip and the context-menu caption. Assigning Simulation lets the
 * single menu command point every positionable observatory at this object. Mouse enter and leave
 * on the control, the label, the menu and its item all drive one highlight. A flag set while the
 * context menu is open keeps the row highlighted when the pointer moves onto the menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELDALIA.StellarResults.Client.Properties;
using System.Drawing.Drawing2D;
using PELMEDEX;

namespace SELDALIA.StellarResults.Client.UIElements
{
	public class AstronomicalObjectLegendItem : UserControl
	{
		#region Fields (4)

		private IContainer components;
		private Label m_AstronomicalObjectName;
		private BindingSource m_AstronomicalObjectBindingSource;
		private ToolTip m_ToolTip;
		private ContextMenuStrip m_ContextMenuStrip;
		private ToolStripMenuItem m_TrackAtAllToolStripMenuItem;


		#endregion Fields

		#region Constructors (3)

		public AstronomicalObjectLegendItem()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains through the parameterless constructor so the binding source, tooltip and menu
		/// item exist before the AstronomicalObject setter writes to them.
		/// </summary>
		public AstronomicalObjectLegendItem(AstronomicalObject astronomicalObject)
			: this()
		{
			AstronomicalObject = astronomicalObject;
		}

		public AstronomicalObjectLegendItem(AstronomicalObject astronomicalObject, Simulation simulation)
			: this(astronomicalObject)
		{
			Simulation = simulation;
		}

		#endregion Constructors

		#region Methods (5)

		// Public Methods (1) 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// The container owns the binding source, tooltip and context menu created in
				// InitializeComponent, so disposing it releases all three.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AstronomicalObjectLegendItem));
			this.m_AstronomicalObjectName = new System.Windows.Forms.Label();
			this.m_AstronomicalObjectBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_TrackAtAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.m_AstronomicalObjectBindingSource)).BeginInit();
			this.m_ContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_AstronomicalObjectName
			// 
			this.m_AstronomicalObjectName.AutoEllipsis = true;
			this.m_AstronomicalObjectName.BackColor = System.Drawing.Color.Transparent;
			this.m_AstronomicalObjectName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_AstronomicalObjectBindingSource, "Name", true));
			resources.ApplyResources(this.m_AstronomicalObjectName, "m_AstronomicalObjectName");
			this.m_AstronomicalObjectName.Name = "m_AstronomicalObjectName";
			this.m_AstronomicalObjectName.MouseLeave += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseLeave);
			this.m_AstronomicalObjectName.MouseEnter += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseEnter);
			// 
			// m_AstronomicalObjectBindingSource
			// 
			this.m_AstronomicalObjectBindingSource.DataSource = typeof(AstronomicalObject);
			// 
			// m_ContextMenuStrip
			// 
			this.m_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_TrackAtAllToolStripMenuItem});
			this.m_ContextMenuStrip.Name = "m_ContextMenuStrip";
			resources.ApplyResources(this.m_ContextMenuStrip, "m_ContextMenuStrip");
			this.m_ContextMenuStrip.Opened += new System.EventHandler(this.m_ContextMenuStrip_Opened);
			this.m_ContextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.m_ContextMenuStrip_Closed);
			this.m_ContextMenuStrip.MouseEnter += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseEnter);
			this.m_ContextMenuStrip.MouseLeave += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseLeave);
			// 
			// m_TrackAtAllToolStripMenuItem
			// 
			this.m_TrackAtAllToolStripMenuItem.Name = "m_TrackAtAllToolStripMenuItem";
			resources.ApplyResources(this.m_TrackAtAllToolStripMenuItem, "m_TrackAtAllToolStripMenuItem");
			this.m_TrackAtAllToolStripMenuItem.MouseLeave += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseLeave);
			this.m_TrackAtAllToolStripMenuItem.MouseEnter += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseEnter);
			this.m_TrackAtAllToolStripMenuItem.Click += new System.EventHandler(this.m_TrackAtAllToolStripMenuItem_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.ContextMenuStrip = this.m_ContextMenuStrip;
			this.Controls.Add(this.m_AstronomicalObjectName);
			this.DoubleBuffered = true;
			this.Name = "AstronomicalObjectLegendItem";
			this.MouseLeave += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseLeave);
			this.MouseEnter += new System.EventHandler(this.AstronomicalObjectLegendItem_MouseEnter);
			((System.ComponentModel.ISupportInitialize)(this.m_AstronomicalObjectBindingSource)).EndInit();
			this.m_ContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		// Protected Methods (1) 

		/// <summary>
		/// Paint the icon onto the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Pen blackPen = new Pen(Color.Black);
			Color color = Color.Black;
			try
			{
				// If the color lookup throws, the swatch falls back to black.
				color = Color.FromName(m_AstronomicalObject.RepresentationColor);
			}
			catch (Exception exception)
			{
				color = Color.Black;
			}

			Brush brush = new SolidBrush(color);
			// An 11-pixel disc inset one pixel from the corner, filled first and then outlined in
			// black.
			g.FillEllipse(brush, 1, 1, 11, 11);
			g.DrawEllipse(blackPen, 1, 1, 11, 11);
			brush.Dispose();
			blackPen.Dispose();

			base.OnPaint(e);
		}

		// Private Methods (5) 

		private void HighlightControl(bool highlight)
		{
			if (highlight)
			{
				this.BackColor = SystemColors.GradientActiveCaption;
			}
			else
			{
				this.BackColor = Color.Transparent;
			}
		}


		/// <summary>
		/// Set all observatories to track the Astronomical Object referenced by this instance of the legend item.
		/// </summary>
		private void SetAllObservatoriesToTrack(string astronomicalObjectID)
		{
			Guard.ArgumentNotNullOrEmptyString(astronomicalObjectID, "astronomicalObjectID");
			// Without a simulation the command does nothing; non-positionable observatories keep
			// their current target.
			if (m_Simulation != null)
			{
				foreach (Observatory observatory in m_Simulation.Observatories)
				{
					if (observatory.IsPositionable)
					{
						observatory.AstronomicalObjectBeingTracked = astronomicalObjectID;
					}
				}
			}
		}

		private void m_TrackAtAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_AstronomicalObject != null)
			{
				SetAllObservatoriesToTrack(m_AstronomicalObject.ID);
			}
		}

		private void AstronomicalObjectLegendItem_MouseEnter(object sender, EventArgs e)
		{
			HighlightControl(true);
		}

		private void AstronomicalObjectLegendItem_MouseLeave(object sender, EventArgs e)
		{
			// The pointer leaves the row when it moves onto the open context menu, so the flag
			// keeps the highlight for as long as the menu is showing.
			if (!m_ContextMenuOpened)
			{
				HighlightControl(false);
			}
		}

		private void m_ContextMenuStrip_Opened(object sender, EventArgs e)
		{
			m_ContextMenuOpened = true;
			HighlightControl(true);
		}

		private void m_ContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			m_ContextMenuOpened = false;
			Rectangle bounds = new Rectangle(Location, Size);
			// Once the menu closes, the highlight is cleared only if Control.MousePosition lies
			// outside the rectangle built from Location and Size.
			if (!bounds.Contains(Control.MousePosition))
			{
				HighlightControl(false);
			}
		}

		#endregion Methods

		#region Properties (2)

		private Simulation m_Simulation;
		/// <summary>
		/// Sets the simulation so that the tracking functionality can be turned on.
		/// </summary>
		[Browsable(false)]
		public Simulation Simulation
		{
			get
			{
				return m_Simulation;
			}
			set
			{
				if (m_Simulation != value)
				{
					m_Simulation = value;
				}
			}
		}

		private AstronomicalObject m_AstronomicalObject;
		/// <summary>
		/// Sets/gets the Astronomical Object represented by the legend item.
		/// </summary>
		[Browsable(false)]
		public AstronomicalObject AstronomicalObject
		{
			get
			{
				return m_AstronomicalObject;
			}
			set
			{
				if (m_AstronomicalObject != value)
				{
					m_AstronomicalObject = value;
					// Rebinding makes the label's Text follow the new object's Name.
					m_AstronomicalObjectBindingSource.DataSource = value;
					m_TrackAtAllToolStripMenuItem.Text = string.Format(Resources.TrackObjectAtAllObservatories, m_AstronomicalObject.Name);
					// The tooltip format receives PositionType, a line break, the object type
					// split from Pascal case, and Description.
					string toolTipText = string.Format(Resources.AstronomicalObjectLegendItemToolTip, m_AstronomicalObject.PositionType, Environment.NewLine, StringUtilities.ParsePascalCase(m_AstronomicalObject.AstronomicalObjectType.ToString()), m_AstronomicalObject.Description);
					m_ToolTip.SetToolTip(this, toolTipText);
					// Also set on the label, which sits over the control; hovering the label shows
					// only the label's own tooltip.
					m_ToolTip.SetToolTip(m_AstronomicalObjectName, toolTipText);
				}
			}
		}

		/// <summary>
		/// True between the context menu's Opened and Closed events, and read by the MouseLeave
		/// handler.
		/// </summary>
		private bool m_ContextMenuOpened;

		#endregion Properties
	}
}
