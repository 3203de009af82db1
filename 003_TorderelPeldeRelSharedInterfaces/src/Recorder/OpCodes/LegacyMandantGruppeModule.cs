/*
 * Lists the trace codes for the LegacyMandantGruppe module, numbered 1 to 6. Each one is produced
 * by the module's private factory with this module's byte and no tags.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyMandantGruppeModule : SharedLayerComponent
    {
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyMandantGruppe;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Legacy, 9, 2, (byte)MODULE, code, tags);
        public static readonly OPCode CN_MANDANT_GRUPPEConstructor = Create(1);
        public static readonly OPCode m_strTableName = Create(2);
        public static readonly OPCode m_strMANDANT_GRUPPE_ACL = Create(3);
        public static readonly OPCode m_strMANDANT_GRUPPE = Create(4);
        public static readonly OPCode m_strSYSTIMESTAMP = Create(5);
        /// <summary>
        /// Clear takes the next free number, 6. Reusing any of 1 to 5 would give two fields
        /// identical constructor arguments.
        /// </summary>
        public static readonly OPCode Clear = Create(6);
    }
}
