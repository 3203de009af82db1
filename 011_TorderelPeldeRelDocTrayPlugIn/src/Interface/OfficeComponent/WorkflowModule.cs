/*
 * Names the traced steps of the document-tray plug-in (OfficeComponent, WorkflowModule): the tax-consultancy mask: index data, analyser data, clients, assignments and filing.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent
{
    /// <summary>
    /// Names the traced steps of the tax-consultancy mask's workflow as trace operation codes. Each
    /// code is built once, when the class is first used, and is then shared by every caller.
    /// </summary>
    public static class WorkflowModule
    {
        /// <summary>
        /// Every code of this class gets the same first four arguments, so only the step number
        /// tells the codes apart. A new step needs a number not yet used here.
        /// </summary>
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PeldeRel, 11, 2, 2, code);
        }

        /// <summary>
        /// The step numbers run from 1 to 14 in declaration order. Renumbering a field changes the
        /// code recorded for that step.
        /// </summary>
        public static readonly OPCode CreateNewIndexData = Create(1);
        public static readonly OPCode CreateNewIndexDataOfExtenders = Create(2);
        public static readonly OPCode CreateNewIndexDataProperties = Create(3);
        public static readonly OPCode StoreIndexData = Create(4);
        public static readonly OPCode RestoreIndexData = Create(5);
        public static readonly OPCode SetIndexData = Create(6);
        public static readonly OPCode ShowAnalyserData = Create(7);
        public static readonly OPCode DeserializeAnalyserData = Create(8);
        public static readonly OPCode FilterClients = Create(9);
        public static readonly OPCode RefreshAssignments = Create(10);
        public static readonly OPCode SetSelectedTopicRule = Create(11);
        public static readonly OPCode ArchiveDocument = Create(12);
        public static readonly OPCode AddNewDocumentToSaperion = Create(13);
        public static readonly OPCode ShowCompanyMask = Create(14);
    }
}
