/*
 * Declares the trace codes for the LegacyFormatter module. A private factory gives every code the
 * same legacy domain, the same two fixed numbers and this module's byte, so only the number passed
 * to each field separates the entries here.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyFormatterModule : SharedLayerComponent
    {
        private const SharedLayerComponent.Module MODULE = SharedLayerComponent.Module.LegacyFormatter;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Legacy, 9, 2, (byte)MODULE, code, tags);
        public static readonly OPCode CFormatterConstructor = Create(1);
        public static readonly OPCode m_objBasicTools = Create(2);
        public static readonly OPCode Missing = Create(3);
        public static readonly OPCode FormatValue = Create(4);
        public static readonly OPCode CheckFORMATREGEL = Create(5);
    }
}
