/*
 * Declares the operation codes for datastore management queries. Each code is built with component
 * Saperion (3) and module SaperionDatastoreManagement, through the same Create pattern as the
 * other module classes.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class DatastoreManagementModule : SaperionComponent
    {
        private const Module MODULE = Module.SaperionDatastoreManagement;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Dms, (int)Application.Dms, (int)Component.Saperion, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Codes 1 to 6 are consecutive. They are unique only together with the module number, so
        /// the same numbers recur in the other Saperion module classes without clashing.
        /// </summary>
        public static readonly OPCode GetArchiveNumbers = Create(1);
        public static readonly OPCode GetSaperionTenantId = Create(2);
        public static readonly OPCode GetArchiveContextName = Create(3);
        public static readonly OPCode GetDocumentNumbers = Create(4);
        public static readonly OPCode GetFieldValues = Create(5);
        public static readonly OPCode GetDatastoreFieldValues = Create(6);
    }
}
