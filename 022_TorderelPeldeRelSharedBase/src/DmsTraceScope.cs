namespace Torderel.PeldeRel.Shared.Base
{
  using System;
  using Torderel.PeldeRel.Shared.Interfaces;

  /// <summary>
  /// All-in-one Trace-Scope (support for IDisposable-pattern).
  /// </summary>
  public struct DmsTraceScope : IDmsTraceScope
  {
    /// <summary>
    /// IDisposable impl for IDmsTraceScope.
    /// </summary>
    public void Dispose()
    {
    }

  }
}
