#region Using Directives


#endregion

namespace PELMEDEX.Windows.Forms
{
	/// <summary>
	/// Specifies the animation speed used when transitioning between states.
	/// </summary>
	public enum AnimationSpeed
	{
		/// <summary>
		/// No animation occurs. State changes are instant.
		/// </summary>
		NoAnimation,

		/// <summary>
		/// Animation occurs quickly.
		/// </summary>
		Fast,

		/// <summary>
		/// Animation occurs at a moderate speed.
		/// </summary>
		Medium,

		/// <summary>
		/// Animations are performed in seconds.
		/// </summary>
		Slow
	}
}
