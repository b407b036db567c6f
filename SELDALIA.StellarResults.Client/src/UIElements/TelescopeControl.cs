/*
 * Draws a circular telescope view of the sky for one observatory: a gradient disc sized to the
 * shorter side of the control, an optional grid, the simulation's astronomical objects placed by
 * AstronomicalCalculations and ViewOffset, a green horizon band, and a gray mask outside the disc.
 * Painting uses both Simulation and Observatory, and when the observatory tracks an object, it is
 * first moved toward that object. Each paint records the drawn object rectangles and the horizon
 * rectangle, which OnMouseMove then reads to pick a tooltip. Repaints follow changes to the
 * current time, the grid settings, the observatory's view angle or tracked object, and the object
 * list while no simulation runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PELMEDEX;
using System.Drawing.Drawing2D;
using SELDALIA.StellarResults.Drawing;

namespace SELDALIA.StellarResults.Client.UIElements
{
	public class TelescopeControl : UserControl
	{
		#region Fields (4)

		private bool m_ShowGrid = true;
		private IContainer components;
		private int m_GridDivisions = 10;
		/// <summary>
		/// Screen rectangle of each object drawn in the last paint; it is rebuilt on every paint
		/// and used for tooltip hit testing.
		/// </summary>
		private Dictionary<AstronomicalObject, Rectangle> m_ObjectLocations = new Dictionary<AstronomicalObject, Rectangle>();
		private Rectangle m_HorizonLocation = new Rectangle();


		#endregion Fields

		#region Constructors (2)

		public TelescopeControl()
		{
			InitializeComponent();
			// All geometry depends on the control size, so every resize needs a full repaint.
			this.ResizeRedraw = true;
		}

		/// <summary>
		/// Allows component to be dropped on form.
		/// </summary>
		/// <param name="container"></param>
		public TelescopeControl(IContainer container)
			: this()
		{
			// Registering with the container makes the container dispose this control along with
			// its other components.
			container.Add(this);
		}

		#endregion Constructors

		#region Methods (6)

		// Public Methods (2) 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Detaches from the observatory, which outlives this control.
			if (disposing)
			{
				// Going through the setter rather than the field is what removes both observatory
				// event handlers.
				Observatory = null;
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
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// TelescopeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(20, 20);
			this.Name = "TelescopeControl";
			this.Size = new System.Drawing.Size(360, 319);
			this.ResumeLayout(false);

		}


		// Protected Methods (1) 

		/// <summary>
		/// Paints the circle and objects in the sky onto the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Pen blackPen = new Pen(Color.Black, 1);
			Pen grayPen = new Pen(Color.LightGray, 1);

			// The view is a square of the shorter side; for the default 360 by 319 size this is
			// 319.
			int size = (Width < Height) ? Width : Height;

			Rectangle backgroundRect = new Rectangle(1, 1, size - 3, size - 3);
			LinearGradientBrush brush = new LinearGradientBrush(backgroundRect, Color.White, Color.AliceBlue, 30.0f);
			// The sky disc is inset 4 pixels with diameter size - 9, for example 310 when size is
			// 319.
			g.FillEllipse(brush, 4, 4, size - 9, size - 9);

			if (m_ShowGrid)
			{
				g.DrawRectangles(grayPen, DrawingUtilities.GetGridPoints(size, m_GridDivisions));
			}

			if (m_Simulation != null)
			{
				// Tracking is applied before objects are drawn, so they are placed for the
				// observatory's new pointing.
				CheckIfNeedToMoveObservatory();

				m_ObjectLocations.Clear();
				foreach (AstronomicalObject astronomicalObject in m_Simulation.AstronomicalObjects)
				{
					DrawAstronomicalObject(g, astronomicalObject, size);
				}
			}

			// Display the horizon
			if (m_Observatory != null && (m_Observatory.ViewAngle - m_Observatory.Altazimuth.Altitude) > 0)
			{
				// The band height above the bottom is half the size minus half the size scaled by
				// sin(altitude)/sin(view angle). For size 320, altitude 30 and view angle 60, the
				// ratio is about 0.577, so 160 - 92 = 68 and the band starts at y 252; at altitude
				// 0 it starts at the centre.
				int height = (size / 2) - (int) ((size / 2) * Math.Sin(m_Observatory.Altazimuth.Altitude * Math.PI / 180.0) / Math.Sin(m_Observatory.ViewAngle * Math.PI / 180.0));
				m_HorizonLocation = new Rectangle(0, size - height, size, size);
				g.FillRectangle(Brushes.DarkGreen, m_HorizonLocation);
			}
			else
			{
				m_HorizonLocation = new Rectangle();
			}

			// Black out the area outside the circle
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(4, 4, size - 9, size - 9);
			// Excluding the disc makes the gray fill cover only the ring between the disc and
			// backgroundRect, hiding horizon and object pixels that fall outside the disc.
			g.SetClip(path, CombineMode.Exclude);
			g.FillRectangle(Brushes.DarkGray, backgroundRect);

			g.SetClip(new Rectangle(0, 0, size, size));

			g.DrawEllipse(blackPen, backgroundRect);
			g.DrawEllipse(blackPen, 4, 4, size - 9, size - 9);

			// Apply a circular clip region so only what is drawn inside the circle appears
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddEllipse(0, 0, size - 1, size - 1);
			// The control's region becomes a circle, so the corners of the square are no longer
			// part of the control.
			this.Region = new Region(graphicsPath);

			blackPen.Dispose();
			grayPen.Dispose();
			brush.Dispose();
			base.OnPaint(e);
		}

		// Private Methods (3) 
		private void CheckIfNeedToMoveObservatory()
		{
			// Nothing moves when no object is tracked or when the tracked ID is not in the
			// simulation's list.
			if (!string.IsNullOrEmpty(m_Observatory.AstronomicalObjectBeingTracked))
			{
				AstronomicalObject ao = m_Simulation.AstronomicalObjects.Find((AstronomicalObject x) => { return x.ID == m_Observatory.AstronomicalObjectBeingTracked; });
				if (ao != null)
				{
					Altazimuth newAltitudeAzimuth = AstronomicalCalculations.ComputeAzimuthAngle(ao, m_Observatory, m_Simulation.ObservationType, m_CurrentDateTimeUTC, m_Simulation.StartDateTime);
					// The observatory moves only while the object is above the horizon; otherwise
					// it keeps its last position.
					if (newAltitudeAzimuth.Altitude > 0)
					{
						m_Observatory.ChangePosition(newAltitudeAzimuth);
					}
				}
			}
		}


		private void DrawAstronomicalObject(Graphics g, AstronomicalObject astronomicalObject, int size)
		{
			Pen pen;
			Brush brush;
			try
			{
				// A color lookup that throws falls back to black for both pen and brush.
				Color color = Color.FromName(astronomicalObject.RepresentationColor);
				brush = new SolidBrush(color);
				pen = new Pen(color);
			}
			catch (Exception e)
			{
				pen = new Pen(Color.Black, 1);
				brush = new SolidBrush(Color.Black);
			}

			// This is where we do the math to figure out HOW to do the math!!
			Altazimuth altitudeAzimuth = AstronomicalCalculations.ComputeAzimuthAngle(
				astronomicalObject,
				m_Observatory,
				m_Simulation.ObservationType,
				m_CurrentDateTimeUTC,
				m_Simulation.StartDateTime);

			ViewOffset offset = new ViewOffset();
			offset.ComputeOffset(altitudeAzimuth, m_Observatory, size);
			
			if (offset.Visible)
			{
				// ViewOffset gives pixels from the centre with Y pointing up, so Y is subtracted
				// to get screen coordinates. For size 320, offset (50, 30) and a 10-pixel
				// diameter, the box starts at (205, 125).
				Rectangle bounds = new Rectangle((size/2) + offset.X - (astronomicalObject.DiameterInPixels)/2,
				                                 (size/2) - offset.Y - (astronomicalObject.DiameterInPixels)/2,
				                                 astronomicalObject.DiameterInPixels, astronomicalObject.DiameterInPixels);
				g.FillEllipse(brush, bounds);
				// Only visible objects are recorded, so hidden ones never produce tooltips.
				m_ObjectLocations.Add(astronomicalObject, bounds);
			}

			if (pen != null) pen.Dispose();
			if (brush != null) brush.Dispose();
		}

		protected virtual void OnCurrentDateTimeChanged()
		{
			this.Refresh();
		}


		private void m_TrackedAstronomicalObjects_Modified(object sender, EventArgs e)
		{
			// While the simulation runs, list changes trigger no repaint from here.
			if (!m_Simulation.IsSimulationRunning)
			{
				this.Refresh();
			}
		}


		private void OnSimulationChanged()
		{
			if (m_Simulation != null)
			{
				m_Simulation.AstronomicalObjects.Modified += new EventHandler(m_TrackedAstronomicalObjects_Modified);
			}
		}

		private void m_Observatory_AstronomicalObjectBeingTrackedChanged(object sender, EventArgs<string> e)
		{
			this.Refresh();
		}

		private void m_Observatory_ObservatoryViewAngleChanged(object sender, EventArgs<double> e)
		{
			this.Refresh();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Point mousePoint = new Point(e.X, e.Y);

			// The horizon takes priority over objects, and m_ToolTipText caches the shown text so
			// SetToolTip is called only when the text changes.
			if (m_HorizonLocation.Contains(mousePoint))
			{
				if (m_ToolTipText != Properties.Resources.HorizonName)
				{
					m_ToolTip.SetToolTip(this, Properties.Resources.HorizonName);
					m_ToolTipText = Properties.Resources.HorizonName;	
				}
			}
			else
			{
				foreach (AstronomicalObject ao in m_ObjectLocations.Keys)
				{
					// The first rectangle containing the pointer wins; when none does, the tooltip
					// is cleared.
					if (m_ObjectLocations[ao].Contains(mousePoint))
					{
						if (m_ToolTipText != ao.Name)
						{
							m_ToolTip.SetToolTip(this, ao.Name);
							m_ToolTipText = ao.Name;	
						}
						return;
					}
				}
				m_ToolTip.SetToolTip(this, null);
				m_ToolTipText = null;
			}
		}

		#endregion Methods

		#region Observers (15)

		protected virtual void OnObservatoryChanged()
		{
			// Nothing is subscribed when Observatory is assigned null.
			if (m_Observatory == null) return;
			// The setter has already removed these handlers from the previous observatory, so they
			// do not stack up across assignments.
			m_Observatory.ObservatoryViewAngleChanged += new EventHandler<EventArgs<double>>(m_Observatory_ObservatoryViewAngleChanged);
			m_Observatory.AstronomicalObjectBeingTrackedChanged += new EventHandler<EventArgs<string>>(m_Observatory_AstronomicalObjectBeingTrackedChanged);
		}
		#endregion Observers
		#region Properties (7)

		public DateTime CurrentDateTimeUTC
		{
			get { return m_CurrentDateTimeUTC; }
			set
			{
				if (m_CurrentDateTimeUTC != value)
				{
					m_CurrentDateTimeUTC = value;
					// Refresh repaints at once, so objects are redrawn for the new time before the
					// setter returns.
					OnCurrentDateTimeChanged();
				}
			}
		}

		private Simulation m_Simulation;
		[Browsable(false)]
		public Simulation Simulation
		{
			get { return m_Simulation; }
			set
			{
				if (m_Simulation != value)
				{
					m_Simulation = value;
					OnSimulationChanged();
				}
			}
		}

		private Observatory m_Observatory;
		public Observatory Observatory
		{
			get { return m_Observatory; }
			set
			{
				if (m_Observatory != value)
				{
					if (m_Observatory != null)
					{
						m_Observatory.ObservatoryViewAngleChanged -= new EventHandler<EventArgs<double>>(m_Observatory_ObservatoryViewAngleChanged);
						m_Observatory.AstronomicalObjectBeingTrackedChanged -= new EventHandler<EventArgs<string>>(m_Observatory_AstronomicalObjectBeingTrackedChanged);
					}
					m_Observatory = value;
					OnObservatoryChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to show the grid in the control.
		/// </summary>
		public bool ShowGrid
		{
			get { return m_ShowGrid; }
			set
			{
				if (m_ShowGrid != value)
				{
					m_ShowGrid = value;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Specified how many squares the control should splint the grid into.
		/// </summary>
		public int GridDivisions
		{
			get { return m_GridDivisions; }
			set
			{
				if (m_GridDivisions != value)
				{
					m_GridDivisions = value;
					// The division count has no effect while the grid is hidden, so no repaint is
					// needed then.
					if (m_ShowGrid) this.Refresh();
				}
			}
		}

		private DateTime m_CurrentDateTimeUTC;
		private string m_ToolTipText;
		private ToolTip m_ToolTip;

		#endregion Properties
	}
}
