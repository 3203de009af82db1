/*
 * Supplies the component constant and module numbering for the classes derived from it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class SharedLayerExtsComponent : DmsApplication
    {
        protected const Component COMPONENT = Component.SharedLayerExts;

        /// <summary>
        /// Members take values in order from 0, so LegacyStammdaten is 1. Appending new members
        /// keeps the existing values.
        /// </summary>
        protected enum Module : int
        {
            None = 0,

            LegacyStammdaten,
        }
    }
}
