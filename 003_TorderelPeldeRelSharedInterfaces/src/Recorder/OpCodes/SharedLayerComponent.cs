/*
 * Gives the shared-layer modules a common base: a fixed component value and a list of module
 * identifiers. Each sealed module class casts one of these identifiers to short when it builds its
 * operation codes.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class SharedLayerComponent : DmsApplication
    {
        protected const DmsApplication.Component COMPONENT = DmsApplication.Component.SharedLayer;

        protected SharedLayerComponent()
        { }

        /// <summary>
        /// Each member's position is its code number, so None is 0, ServiceProvider 1,
        /// TraceComponent 7 and LegacyNotiz 28. Inserting or reordering members shifts the codes of
        /// every later module, so new members belong at the end.
        /// </summary>
        protected enum Module
        {
            None,

            ServiceProvider,
            AssemblyLoader,
            TokenResolver,
            ConfigDbTokenResolver,
            Builder,
            ProtocolComponent,
            TraceComponent,
            TextFileListener,
            ConfigDb,
            TraceSettings,
            TypeConverter,
            LegacyProtokoll,
            LegacyGlobalVars,
            LegacyMandant,
            LegacyGlobalVars2,
            LegacyMandantGruppe,
            LegacySql,
            LegacyMandantKategorie,
            LegacyArchiv,
            LegacyArchiv2,
            LegacySql2,
            LegacyInfrastructure,
            LegacyMaskControl,
            LegacyFormatter,
            LegacyOtherTypes,
            LegacyTools,
            LegacyDbTables,
            LegacyNotiz,
            NetServicesCollection,
            MaskHandling,
            LegacyReport,
            LegacyStammdaten,
            DflHosts,
            DocumentViewer,
            ContextContainer,
            DomainModel,
            ComDdmaMasterDataTransferService,
            Infrastructure,
            LegacyVbaCollection,
            SystemInfo,
            AssociationMaskControl,
            Base
        }

        /// <summary>
        /// Sub-module part of the legacy SQL codes.
        /// </summary>
        protected enum SubModule
        {
            None,
            DDCore
        }
    }
}
