/*
 * Holds trace codes for service lookup, plug-in loading, temp path and file handling, and
 * application shutdown. Create uses 2 and 29 as its middle arguments, and codes 3, 4 and 9 are not
 * assigned.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class NetServicesCollectionModule : SharedLayerComponent
    {
        private const Module MODULE = Module.NetServicesCollection;
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsRs, 9, 2, 29, code, tags);
        }

        public static readonly OPCode TriggerGarbageCollection = Create(1);
        public static readonly OPCode ShutdownApplication = Create(2);
        public static readonly OPCode GetService = Create(5);
        public static readonly OPCode LoadPlugIn = Create(6);
        public static readonly OPCode GuardSecurityPlugin = Create(7);
        public static readonly OPCode GuardComponentPlugIn = Create(8);
        public static readonly OPCode TempPath = Create(10);
        public static readonly OPCode Exists = Create(11);
        /// <summary>
        /// Named with a trailing underscore because a field may not share its name with the Create
        /// method in the same class.
        /// </summary>
        public static readonly OPCode Create_ = Create(12);
        public static readonly OPCode CreateIfNotExists = Create(13);
    }
}
