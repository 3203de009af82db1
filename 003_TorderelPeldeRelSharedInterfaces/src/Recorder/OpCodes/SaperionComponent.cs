/*
 * Gives the archive-facing modules a common base: the Saperion component value and the list of
 * module identifiers that each sealed module class casts to int when it builds its operation codes.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class SaperionComponent : DmsApplication
    {
        protected const Component COMPONENT = Component.Saperion;

        protected SaperionComponent()
        { }

        /// <summary>
        /// Each member's position is its code number; new members belong at the end.
        /// </summary>
        protected enum Module
        {
            None,

            SaperionSession,
            SaperionMasks,
            SaperionMaskSemantics,
            SaperionMaskSerialization,
            SaperionServerPool,
            SaperionContextContainer,
            SaperionNativeDocumentComposer,
            SaperionDocumentHandler,
            SaperionAdministration,
            SaperionArchiving,
            SaperionCaches,
            SaperionCollection,
            SaperionConfiguration,
            SaperionCursor,
            SaperionConfigurationHandler,
            SaperionCurrentUserAggregationService,
            SaperionDatastoreManagement,
            SaperionDocumentAccess,
            SaperionDocumentContentWriter,
            SaperionQueries,
            SaperionGui,
            SaperionDocument,
            SaperionDrives,
            SaperionMedia,
            SaperionServer,
            SaperionGlobalPool
        }
    }
}
