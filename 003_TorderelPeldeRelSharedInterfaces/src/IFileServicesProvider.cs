namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Provides methods to handle files.
    /// </summary>
    /// <version>1.0</version>
    public interface IFileServicesProvider
    {
        /// <summary>
        /// Determines whether the file exists.
        /// </summary>
        /// <param name="filename">Accepts a relative or absolute path to the targeted file to be checked for existens.</param>
        /// <returns>
        /// true if the file exists; otherwise, false.
        /// </returns>
        /// <version>1.0</version>
        bool Exists(string filename);

        /// <summary>
        /// Determines whether the first file is newer or not.
        /// </summary>
        /// <param name="firstFilePath">the first files path</param>
        /// <param name="secondFilePath">the second files path</param>
        /// <returns>
        /// true if the first file is newer; otherwise, false.
        /// </returns>
        /// <version>1.0</version>
        bool IsFirstFileNewer(string firstFilePath, string secondFilePath);

        /// <summary>
        /// Creates a cache file.
        /// </summary>
        /// <param name="fileName">the files path</param>
        /// <param name="cacheFolder">the cache folder</param>
        /// <returns>
        /// the path to the created cached file
        /// </returns>
        /// <version>1.0</version>
        string CreateCacheFile(string fileName, string cacheFolder);


        /// <summary>
        /// Delete all files in the cache folder with a file age older than fileAgeInDays (e.g. the created date of file is older than fileAgeInDays)
        /// </summary>
        /// <param name="path">the path of the cache folder</param>
        /// <param name="fileAgeInDays">files older than this value will be deleted</param>
        /// <version>1.0</version>
        bool DeleteFiles(string path, int fileAgeInDays);
    }
}
