namespace PELMEDEX {
  /// <summary>
  /// Counter used to suppress re-entrant work: while the count is above zero, latched operations
  /// are skipped.
  /// </summary>
  public class Latch {

    private int m_Count;

    public bool IsLatched {
      get {
        return (m_Count > 0);
      }
    }

    public Latch() {
    }

    public void Increment() {
      m_Count++;
    }

    public void Decrement() {
      m_Count--;
    }

    /// <summary>
    /// Raises the count around the handler so latched operations it triggers are ignored.
    /// </summary>
    public void RunInsideLatch(VoidEventHandler handler) {
      Increment();
      try {
        if (handler != null) {
          handler();
        }
      } finally {
        // In a finally block, so the latch is released even if the handler throws.
        Decrement();
      }
    }

    public void RunLatchedOperation(VoidEventHandler handler) {
      // Skips the handler entirely, with no queueing, while any RunInsideLatch call is in
      // progress.
      if (IsLatched) {
        return;
      }
      if (handler != null) {
        handler();
      }      
    }
  }
}
