namespace PELMEDEX.Windows.Forms
{
	/// <summary>
	/// Alignment for buttons in the ButtonPanel
	/// </summary>
	public enum ButtonPanelButtonAlignment
	{
		/// <summary>
		/// OK, Save left of Cancel, Apply is right aligned
		/// </summary>
		Right,
		/// <summary>
		/// OK, Save, Apply buttons are in a line from left to right
		/// </summary>
		Left
	}
}
