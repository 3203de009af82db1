/*
 * The editing state of one multi-index field: the field, the list of values offered for it (with
 * the column shown) or a tree of values with its grouping per level.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;

    public class MultiIndexFieldEditingInfo
    {
        public MultiIndexField Field { get; set; }

        public DataSet ListOfValues { get; set; }

        public string DisplayMember { get; set; }

        public bool ListSet { get; set; }

        public IBindingList HierarchyOfValues { get; set; }

        public bool HierarchySet { get; set; }

        public IDictionary<int, string[]> GroupingInfos { get; } = new Dictionary<int, string[]>();
    }
}
