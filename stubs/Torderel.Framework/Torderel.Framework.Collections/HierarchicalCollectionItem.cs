// Stand-in for Torderel.Framework (collections): one entry of a selector list: its data
// object and how it is presented.
using System;
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.Collections
{
    public class HierarchicalCollectionItem : ICloneable
    {
        public HierarchicalCollectionItem(HierarchicalCollectionItem parent)
        {
            Parent = parent;
        }

        public HierarchicalCollectionItem Parent { get; private set; }

        public object Data { get; set; }

        public IPresentation Presentation { get; set; }

        public object Clone()
        {
            return new HierarchicalCollectionItem(Parent) { Data = Data, Presentation = Presentation == null ? null : (IPresentation)((Presentation as ICloneable)?.Clone() ?? Presentation) };
        }
    }
}
