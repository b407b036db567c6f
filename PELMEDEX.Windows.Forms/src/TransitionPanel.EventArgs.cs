using System;

namespace PELMEDEX.Windows.Forms
{
	#region CollapsedEventArgs

	/// <summary>
	/// Provides data for the <see cref="CollapsedEventHandler"/>.
	/// </summary>
	public class CollapsedEventArgs : EventArgs
	{
	}

	#endregion

	#region CollapsingEventArgs

	/// <summary>
	/// Provides data for the <see cref="CollapsingEventHandler"/>.
	/// </summary>
	public class CollapsingEventArgs : EventArgs
	{
	}

	#endregion

	#region ExpandedEventArgs

	/// <summary>
	/// Provides data for the <see cref="ExpandedEventHandler"/>.
	/// </summary>
	public class ExpandedEventArgs : EventArgs
	{
	}

	#endregion

	#region ExpandingEventArgs

	/// <summary>
	/// Provides data for the <see cref="ExpandingEventHandler"/>.
	/// </summary>
	public class ExpandingEventArgs : EventArgs
	{
	}

	#endregion
}
