/*
 * Defines operation codes for the value conversion paths, one per converter kind, all under module
 * TypeConverter, member 11 of the shared-layer module list.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class TypeConverterModule : SharedLayerComponent
    {
        const SharedLayerComponent.Module MODULE = Module.TypeConverter;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None) {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        /// <summary>
        /// Each conversion route has its own number from 1 to 5, so a trace shows which converter
        /// handled a value.
        /// </summary>
        public static readonly OPCode ConvertWithTypeConverter = Create(1);
        public static readonly OPCode ConvertWithStandardConverter = Create(2);
        public static readonly OPCode ConvertFromStringToBool = Create(3);
        public static readonly OPCode ConvertWithEnumConverter = Create(4);
        public static readonly OPCode ConvertWithNullableConverter = Create(5);
    }
}
