using System;

namespace SELDALIA.StellarResults.Client
{
  /// <summary>
  /// Interface for tab controls with <see cref="Simulation"/> objects.
  /// </summary>
  public interface ISimulationViewTabControl:
    System.ComponentModel.IComponent,
    IDisposable
  {
    /// <summary>
    /// Object component.
    /// </summary>
    Simulation Simulation
    {
      get;
      // Implementers must accept a new simulation after the tab is created.
      set;
    }
  }
}
