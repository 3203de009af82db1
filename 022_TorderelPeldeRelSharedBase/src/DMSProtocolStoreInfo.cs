using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Base
{
  /// <summary>
  /// Holds detailed information about a protocols store.
  /// </summary>
  internal sealed class DmsProtocolStoreInfo : IDmsProtocolStoreInfo
  {
    #region Implementation of IDmsProtocolStoreInfo

    /// <summary>
    /// Location of protocol-store.
    /// </summary>
    public string Location { get; internal set; }

    /// <summary>
    /// Name of protocol-store.
    /// </summary>
    public string Name { get; internal set; }

    #endregion
  }
}
