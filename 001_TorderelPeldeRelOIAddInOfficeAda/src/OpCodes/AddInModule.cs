/*
 * Defines the trace operation codes of the add-in entry (Connect, OutlookConnect), one per traced operation, built like those of
 * AdapterInfrastructureModule from the vendor domain, the office-integration component, this
 * module and a code number.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// The OpCodes of the add-in entry (Connect, OutlookConnect).
    /// </summary>
    public sealed class AddInModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// Module.AddIn is 6. Being a const, it is ready before the static fields below are built.
        /// </summary>
        private const Module MODULE = OfficeIntegrationComponent.Module.AddIn;

        /// <summary>
        /// Every field here calls this with a code number alone, so all of these codes carry
        /// OPCodeTags.None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Example: Connect = Create(5) yields new OPCode(OPDomain.Vendor, 9, 23, 6, 5,
            // OPCodeTags.None).
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Codes 1 to 40 follow the alphabetical order of the names without gaps. Each number must
        /// stay unique within this module, or two operations would record the same code.
        /// </summary>
        public static readonly OPCode AddToDoc = Create(1);
        public static readonly OPCode Archive = Create(2);
        public static readonly OPCode ArchiveNew = Create(3);
        public static readonly OPCode CallBackOnLoad = Create(4);
        /// <summary>
        /// Connect (5) and OutlookConnect (24) are distinct codes, so a recorded code tells which
        /// entry point ran.
        /// </summary>
        public static readonly OPCode Connect = Create(5);
        public static readonly OPCode GetApplicationAdapter = Create(6);
        public static readonly OPCode GetCustomUi = Create(7);
        public static readonly OPCode GetSuperTip = Create(8);
        public static readonly OPCode InitializeExceptionHandlers = Create(9);
        public static readonly OPCode InitializeTracing = Create(10);
        /// <summary>
        /// InsertLink and Nar reuse names from AdaptersModule, where they are 25 and 26. The module
        /// numbers 6 and 2 keep the codes apart.
        /// </summary>
        public static readonly OPCode InsertLink = Create(11);
        public static readonly OPCode LoadImage = Create(12);
        public static readonly OPCode Nar = Create(13);
        public static readonly OPCode OnAddInsUpdate = Create(14);
        public static readonly OPCode OnBeginShutdown = Create(15);
        public static readonly OPCode OnConnection = Create(16);
        public static readonly OPCode OnDisconnection = Create(17);
        public static readonly OPCode OnStartupComplete = Create(18);
        /// <summary>
        /// Each Outlook entry mirrors one for the other hosts, for example OutlookAddToDoc 19
        /// beside AddToDoc 1. The host therefore shows in the recorded code as well as in the name.
        /// </summary>
        public static readonly OPCode OutlookAddToDoc = Create(19);
        public static readonly OPCode OutlookAddToDocFromExpl = Create(20);
        public static readonly OPCode OutlookArchiveFromExpl = Create(21);
        public static readonly OPCode OutlookArchiveNew = Create(22);
        public static readonly OPCode OutlookCallBackOnLoad = Create(23);
        public static readonly OPCode OutlookConnect = Create(24);
        public static readonly OPCode OutlookGetApplicationAdapter = Create(25);
        public static readonly OPCode OutlookGetCustomUi = Create(26);
        public static readonly OPCode OutlookGetLabelTb = Create(27);
        public static readonly OPCode OutlookGetSuperTip = Create(28);
        public static readonly OPCode OutlookInsert = Create(29);
        public static readonly OPCode OutlookLoadImage = Create(30);
        public static readonly OPCode OutlookOnActionTb = Create(31);
        public static readonly OPCode OutlookOnAddInsUpdate = Create(32);
        public static readonly OPCode OutlookOnBeginShutdown = Create(33);
        public static readonly OPCode OutlookOnConnection = Create(34);
        public static readonly OPCode OutlookOnDisconnection = Create(35);
        public static readonly OPCode OutlookOnStartupComplete = Create(36);
        public static readonly OPCode OutlookQuery = Create(37);
        public static readonly OPCode Query = Create(38);
        public static readonly OPCode StartUpString = Create(39);
        /// <summary>
        /// This is the highest code. A new operation gets 41 rather than a place by name, which
        /// would renumber every code after it.
        /// </summary>
        public static readonly OPCode TerminateExceptionHandlers = Create(40);
    }
}
