/*
 * Fixes trace codes 1 to 6 for the collection operations: constructor, indexed item access, add,
 * count, remove and enumeration. Create always passes 2 and 39 as its third and fourth arguments,
 * so these codes stay apart from other modules' codes with the same final number.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class LegacyVbaCollectionModule : SharedLayerComponent
    {
        private const Module MODULE = Module.LegacyVbaCollection;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 39, code, tags);
        }

        public static readonly OPCode CollectionClassConstructor = Create(1);
        public static readonly OPCode Item = Create(2);
        public static readonly OPCode Add = Create(3);
        public static readonly OPCode Count = Create(4);
        public static readonly OPCode Remove = Create(5);
        public static readonly OPCode GetEnumerator = Create(6);
    }
}
