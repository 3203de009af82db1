// Stand-in for Torderel.Framework (collections): one entry of a selector list or tree: its data
// object, how it is presented and its children.
using System;
using Torderel.Framework.PresentationModel;

namespace Torderel.Framework.Collections
{
    public class HierarchicalCollectionItem : ICloneable
    {
        public HierarchicalCollectionItem(HierarchicalCollection parentCollection)
        {
            ParentCollection = parentCollection;
        }

        public HierarchicalCollection ParentCollection { get; private set; }

        public HierarchicalCollectionItem Parent { get; set; }

        public HierarchicalCollection Children { get; } = new HierarchicalCollection();

        public object Data { get; set; }

        public IPresentation Presentation { get; set; }

        public object Clone()
        {
            return new HierarchicalCollectionItem(ParentCollection) { Data = Data, Presentation = Presentation == null ? null : (IPresentation)((Presentation as ICloneable)?.Clone() ?? Presentation) };
        }
    }
}
