#region Using Directives

using System.Windows.Forms;

#endregion

namespace PELMEDEX.Windows.Forms
{
	#region CollapsedEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="TransitionPanel.Collapsed"/>
	/// event of a <see cref="TransitionPanel"/> control.
	/// </summary>
	public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);

	#endregion

	#region CollapsingEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="TransitionPanel.Collapsing"/>
	/// event of a <see cref="TransitionPanel"/> control.
	/// </summary>
	public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);

	#endregion

	#region ExpandedEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="TransitionPanel.Expanded"/>
	/// event of a <see cref="TransitionPanel"/> control.
	/// </summary>
	public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);

	#endregion

	#region ExpandingEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="TransitionPanel.Expanding"/>
	/// event of a <see cref="TransitionPanel"/> control.
	/// </summary>
	public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);

	#endregion
}
