/*
 * Describes one installed configuration component by id, version and install time, all stored as
 * plain strings.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public sealed class DmsConfigComponent
    {
        #region Properties
        public string ComponentId { get; set; }

        public string ComponentVersion { get; set; }

        public string InstallTime { get; set; }
        #endregion
    }
}
