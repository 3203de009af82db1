/*
 * Names the traced steps of the document-tray plug-in (AssociationComponent, WorkflowModule): the association mask: showing, topic rules and filing.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.AssociationComponent
{
    public static class WorkflowModule
    {
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PeldeRel, 11, 4, 2, code);
        }

        public static readonly OPCode ShowIndexMask = Create(1);
        public static readonly OPCode SetSelectedTopicRule = Create(2);
        public static readonly OPCode ArchiveDocument = Create(3);
    }
}
