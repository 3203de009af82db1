// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): the new index-mask behaviour.
using System;

namespace PeldeRel.Dokumentekorb.Public
{
    public class IndexMaskBehaviorDataChangedEventArgs : EventArgs
    {
        public IndexMaskBehaviorDataChangedEventArgs(IndexMaskBehaviorData indexMaskBehaviorData)
        {
            NewIndexMaskBehaviorData = indexMaskBehaviorData;
        }

        public IndexMaskBehaviorData NewIndexMaskBehaviorData { get; private set; }
    }
}
