namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    /// <summary>
    /// Interface to be implemented by writers of concrete protocol listeners
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsProtocolListener : IDisposable
    {
        /// <summary>
        /// Initializes a protocol listener using application, version, and component
        /// </summary>
        /// <param name="applicationName">Name of the calling application</param>
        /// <param name="version">The application version</param>
        /// <param name="componentId">The component's id</param>
        /// <param name="append">Whether to append to an existing instance or create a new one</param>
        /// <version>1.0</version>
        void InitializeListener(string applicationName, string version, string componentId, bool append = false);

        /// <summary>
        /// Initializes a protocol listener using a physical file name
        /// </summary>
        /// <param name="physicalFileName">The file name including a fully qualified path</param>
        /// <param name="append">Whether to append to an existing instance or create a new one</param>
        /// <version>1.0</version>
        void InitializeListener(string physicalFileName, bool append = false);

        /// <summary>
        /// Writes a line of text to the protocol
        /// </summary>
        /// <param name="text">The text to write into the protocol</param>
        /// <param name="precedingNewLines">Specifies how many lines break should be inserted before the content</param>
        /// <version>1.0</version>
        void WriteLine(string text, int precedingNewLines = 0);

        /// <summary>
        /// Extracts the information regarding where the protocol text file is stored.
        /// </summary>
        /// <returns>The information's object holding the data.</returns>
        /// <version>1.0</version>
        IDmsProtocolStoreInfo GetProtocolStoreInformation();
    }
}
