/*
 * Trace levels numbered from None (0) up to Verbose (4), used by IDmsTraceComponent.Trace.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Enumeration of DMS trace levels
    /// </summary>
    public enum DmsTraceLevel
    {
        None        = 0,
        Error       = 1,
        Warning     = 2,
        Information = 3,
        Verbose     = 4
    }
}
