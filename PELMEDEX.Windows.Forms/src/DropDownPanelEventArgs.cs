using System;
using System.Drawing;

namespace PELMEDEX.Windows.Forms
{
	/// <summary>
	/// Provides limited event information for the <see cref="DropDownPanel.DropDownClosed"/> event.
	/// </summary>
	public class DropDownPanelEventArgs : EventArgs
	{
		#region Private Variables

		/// <summary>
		/// Backing fields are never reassigned after the constructor, which keeps the event data
		/// fixed for all handlers.
		/// </summary>
		private bool _IsExpanded;
		private Point _Location;
		private Size _Size;
		private string _Name;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the <see cref="DropDownPanelEventArgs"/> object.
		/// </summary>
		public DropDownPanelEventArgs(bool expanded, Point location, Size size, string name)
		{
			// The values are captured once here; every property is read-only, so a handler always
			// sees the state passed at construction.
			_IsExpanded = expanded;
			_Location = location;
			_Size = size;
			// The name is stored as given, so it may be null or empty if the caller passes that.
			_Name = name;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets whether or not the <see cref="DropDownPanel"/> is expanded or unexpanded.
		/// </summary>
		public bool Expanded
		{
			get { return _IsExpanded; }
		}

		/// <summary>
		/// Gets the geomoetric location of the <see cref="DropDownPanel.ControlToDisplayInDropDownPanel"/> control when window's frame is expanded.
		/// </summary>
		public Point Location
		{
			get { return _Location; }
		}

		/// <summary>
		/// Gets the geomoetric size of the <see cref="DropDownPanel.ControlToDisplayInDropDownPanel"/> control when window's frame is expanded.
		/// </summary>
		public Size Size
		{
			get { return _Size; }
		}

		/// <summary>
		/// Gets the name of the <see cref="DropDownPanel.ControlToDisplayInDropDownPanel"/> control that caused the <see cref="DropDownPanel.DropDownClosed"/> event to fire.
		/// </summary>
		public string Name
		{
			get { return _Name; }
		}

		#endregion
	}
}
