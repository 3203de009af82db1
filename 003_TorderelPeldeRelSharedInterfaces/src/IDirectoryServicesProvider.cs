namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// This service interface is intended to be used in customer based custom actions in order to determine
    /// the existence or the location of physical directories which may be needed as an action parameter
    /// for various actions.
    /// </summary>
    /// <version>1.0</version>
    public interface IDirectoryServicesProvider
    {
        /// <summary>
        /// Gets the path to the user's temporary folder.
        /// </summary>
        string TempPath { get; }

        /// <summary>
        /// Determines whether the given given path refers to an existing directory on disk.
        /// </summary>
        /// <param name="directoryName">Accepts a relative or absolute path to the targeted directory.</param>
        /// <returns>true if path refers to an existing directory; false if the directory does not exist or an error occurs when trying to determine if the specified directory exists.</returns>
        /// <version>1.0</version>
        bool Exists(string directoryName);

        /// <summary>
        /// Creates a new folder on disk.
        /// </summary>
        /// <param name="directoryName">the new folder's absolute local path, including the new folder name</param>
        /// <returns>True in case a new folder was created, False if an error occured.</returns>
        /// <version>1.0</version>
        bool Create(string directoryName);

        /// <summary>
        /// Determines whether the given given path refers to an existing directory on disk.
        /// </summary>
        /// <param name="directoryName">Accepts a relative or absolute path to the targeted directory.</param>
        /// <returns>
        /// true in case the directory existed already or was created successfully;
        /// false if the directory does not exist and could not not be created due to unknown reason.
        /// </returns>
        /// <version>1.0</version>
        bool CreateIfNotExists(string directoryName);
    }
}
