// Stand-in for the document-tray host (PeldeRel.Dokumentekorb.Public): the new index-mask behaviour.
using System;

namespace PeldeRel.Dokumentekorb.Public
{
    public class IndexMaskBehaviorDataChangedEventArgs : EventArgs
    {
        public IndexMaskBehaviorDataChangedEventArgs(IndexMaskBehaviorData indexMaskBehaviorData)
        {
            IndexMaskBehaviorData = indexMaskBehaviorData;
        }

        public IndexMaskBehaviorData IndexMaskBehaviorData { get; private set; }
    }
}
