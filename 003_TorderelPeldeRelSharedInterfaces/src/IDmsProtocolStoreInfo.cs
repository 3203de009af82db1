namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Encapsulates information of a protocol file name and location
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsProtocolStoreInfo
    {
        /// <summary>
        /// Directory where protocol is stored
        /// </summary>
        string Location { get; }

        /// <summary>
        /// Name of the protocol
        /// </summary>
        string Name { get; }
    }
}
