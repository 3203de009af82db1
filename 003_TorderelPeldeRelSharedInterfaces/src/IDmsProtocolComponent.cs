namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    /// <summary>
    /// Universal protocol component capable of writing its protocol to different targets (listeners)
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsProtocolComponent : IDisposable
    {
        /// <summary>
        /// Initializes the protocol.
        /// Note: no protocol listener will be initialized on the application's behalf
        /// </summary>
        /// <param name="applicationName">The application name</param>
        /// <param name="version">Version, to be written into file name</param>
        /// <param name="componentId">Component Id, to be written into file name</param>
        /// <param name="protocolFileName">Explicit protocol file name, overrides the default name (<value>AppName_Version_ComponentId.txt</value>)</param>
        /// <param name="suppressHeader">If set to true, no header is written to the beginning of the file. Otherwise a header is written containing the date and time.</param>
        /// <param name="append">Whether to append to an existing file if present or create a new instance</param>
        /// <version>1.0</version>
        void InitializeProtocol(string applicationName, string version = null, string componentId = null, string protocolFileName = null, bool suppressHeader = false, bool append = false);
        
        /// <summary>
        /// Configures the protocol, check protocol configuration to determine the targeted protocol listener
        /// </summary>
        /// <param name="listener">Specifies the needed target</param>
        /// <param name="protocolListener">The listener instance to be configured. Note: in case of <value>DmsProtocolListener.Custom</value>, a protocol listener instance must be provided, so it can be configured within this method.</param>
        /// <version>1.0</version>
        void ConfigureProtocol(DmsProtocolListener listener, IDmsProtocolListener protocolListener = null);
        
        /// <summary>
        /// Writes a line of text to the protocol
        /// </summary>
        /// <param name="text">The text to write</param>
        /// <param name="precedingNewLines">Specifies how many lines break tags should be inserted before the actual text content</param>
        /// <param name="prefixWithTimeStamp">Should a timestamp be inserted before msessage content?</param>
        /// <version>1.0</version>
        void WriteLine(string text, int precedingNewLines = 0, bool prefixWithTimeStamp = true);

        /// <summary>
        /// Writes an information header into the protocol indicating application and component, and the current date and time
        /// </summary>
        /// <version>1.0</version>
        void WriteHeader();

        /// <summary>
        /// Extracts the information regarding where the protocol text file is stored.
        /// </summary>
        /// <returns>The information' object holding the data.</returns>
        /// <version>1.0</version>
        IDmsProtocolStoreInfo GetProtocolStoreInformation();
    }
}
