/*
 * Keeps one IndexMaskPresentation in a static field; the first caller's work item builds it, and
 * work items passed later are ignored.
 */
using Torderel.PeldeRel.Interface;
using Torderel.PeldeRel.Interface.Nuko;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask
{
    internal static class IndexMaskFactory
    {
        private static IndexMaskPresentation indexMaskPresentation;

        internal static IndexMaskPresentation GetInstance(WorkItem workItem)
        {
            return indexMaskPresentation ?? (indexMaskPresentation = new IndexMaskPresentation(workItem));
        }
    }
}
