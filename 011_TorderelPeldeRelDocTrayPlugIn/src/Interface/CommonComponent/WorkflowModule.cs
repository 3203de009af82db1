/*
 * Names the traced steps of the document-tray plug-in (CommonComponent, WorkflowModule): switching between tray documents and reading ZUGFeRD invoices.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent
{
    public static class WorkflowModule
    {
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PeldeRel, 11, 1, 2, code);
        }

        public static readonly OPCode SelectDocument = Create(1);
        public static readonly OPCode HandlePreviousDocument = Create(2);
        public static readonly OPCode HandleNewDocument = Create(3);
        public static readonly OPCode HandleZUGFeRD = Create(4);
        public static readonly OPCode ShowIndex = Create(5);
    }
}
