namespace SELDALIA.StellarResults
{
    /// <summary>An altazimuth container interface</summary>
    public interface IAltazimuthContainer
	{
		/// <summary>Gets or sets the altazimuth.</summary>
		Altazimuth Altazimuth { get; set; }

		/// <summary>Gets or sets a value indicating whether this IAltazimuthContainer is positionable.</summary>
		bool IsPositionable { get; set; }

		/// <summary>Gets or sets the altitude move per second.</summary>
		int AltitudeMovePerSecond { get; set; }

		/// <summary>Gets or sets the azimuth move per second.</summary>
		int AzimuthMovePerSecond { get; set; }

        /// <summary>Changes the position</summary>
        /// <param name="altazimuth">The altazimuth.</param>
        void ChangePosition(Altazimuth altazimuth);
	}
}
