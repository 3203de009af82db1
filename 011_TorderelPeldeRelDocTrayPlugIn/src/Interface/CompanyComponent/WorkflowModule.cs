/*
 * Names the traced steps of the document-tray plug-in (CompanyComponent, WorkflowModule): the company mask: index data and filing.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.CompanyComponent
{
    public static class WorkflowModule
    {
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PeldeRel, 11, 3, 2, code);
        }

        public static readonly OPCode ShowCompanyMask = Create(1);
        public static readonly OPCode CreateNewIndexData = Create(2);
        public static readonly OPCode StoreIndexData = Create(3);
        public static readonly OPCode RestoreIndexData = Create(4);
        public static readonly OPCode ArchiveDocument = Create(5);
    }
}
