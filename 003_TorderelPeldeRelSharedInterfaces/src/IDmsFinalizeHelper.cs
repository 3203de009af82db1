namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// This interface provides helper methods that are useful to be run during the end of a process to ensure
    /// the DMS-Classic client is closed and it's resources are released.
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsFinalizeHelper
    {
        /// <summary>
        /// Triggers GC by calling GC.Collect() and GC.Collect() within the .net framework
        /// </summary>
        void TriggerGarbageCollection();

        /// <summary>
        /// Shuts down the DMS-Classic client triggering all instances to terminate
        /// </summary>
        void ShutdownApplication();
    }
}
