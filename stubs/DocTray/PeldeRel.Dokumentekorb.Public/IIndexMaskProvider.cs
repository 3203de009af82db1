// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): a plug-in's index mask, which
// the tray shows in its workspace, points at the selected document and asks to save on close.
using System.Collections.Generic;
using Torderel.Framework.PresentationModel.Workspaces;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IIndexMaskProvider
    {
        void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData);

        void ShowIndex(ITrayDocument document);

        IList<ITrayDocument> SaveOnClose();
    }
}
