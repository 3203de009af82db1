namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// This service interface is intended to be used in customer based custom actions in order to determine
    /// the existence or the location of physical directories which may be needed as an action parameter
    /// for various actions.
    /// </summary>
    /// <version>1.0</version>
    public interface ISystemInformationProvider
    {
        /// <summary>
        /// Gets the path to the users windows directory.
        /// </summary>
        /// <version>1.0</version>
        string WindowsDirectory { get; }

        /// <summary>
        /// Gets the path to the users system directory.
        /// </summary>
        /// <version>1.0</version>
        string SystemDirectory { get; }
    }
}
