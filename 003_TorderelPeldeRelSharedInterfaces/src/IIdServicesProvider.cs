namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Provides the functionality of generating sysDocIds, sysVersionIds.
    /// </summary>
    /// <version>1.0</version>
    public interface IIdServicesProvider
    {
        /// <summary>
        /// Gets a a new sysRowId which can be used, for example, when importing documents.
        /// </summary>
        /// <returns>A new sysRowId</returns>
        /// <version>1.0</version>
        string GetNewSysRowId();
    }
}
