/*
 * Supplies two fixed OPCodes under the LegacyOtherTypes module: 1 for the constructor of the
 * CDokument record type and 2 for SaveChangesEx. Both are built once by the private Create helper.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyOtherTypesModule : SharedLayerComponent
    {
        // Tiefe: 2 für Legacy Framework Klassen
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyOtherTypes;

        /// <summary>
        /// Only the number varies; the domain, both layer values and the module are fixed, and both
        /// fields pass OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Features, (int)SharedLayerComponent.Layer.CommonTorderel, (int)SharedLayerComponent.Layer.Module, (int)SharedLayerComponent.Module.LegacyOtherTypes, code, tags);
        }

        /// <summary>
        /// [CDokumentConstructor]: Konstruktor des CDokument-Satztyps.
        /// </summary>
        public static readonly OPCode CDokumentConstructor = Create(1, OPCodeTags.None);

        /// <summary>
        /// [SaveChangesEx]: Speichert Felder explizit, die nicht im Filter des Dokumententyps enthalten sind.
        /// </summary>
        public static readonly OPCode SaveChangesEx = Create(2, OPCodeTags.None);
    }

}
