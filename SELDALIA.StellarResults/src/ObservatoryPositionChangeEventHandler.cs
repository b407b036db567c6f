namespace SELDALIA.StellarResults
{
    /// <summary>
    /// Represents the method that will handle the observatory position change event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A observatory position change event arguments that contains the event data.</param>
    public delegate void ObservatoryPositionChangeEventHandler(object sender, ObservatoryPositionChangeEventArgs e);
}
