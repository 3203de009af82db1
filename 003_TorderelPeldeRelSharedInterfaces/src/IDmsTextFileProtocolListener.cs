namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;
    using System.IO;

    /// <summary>
    /// Interface implemented by concrete text file protocol listeners
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsTextFileProtocolListener : IDmsProtocolListener, IDisposable
    {
        /// <summary>
        /// The Stream containing text file content
        /// </summary>
        /// <version>1.0</version>
        Stream ProtocolStream { get; set; }
    }
}
