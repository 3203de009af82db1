/*
 * One entry of a tree of values (e.g. area, folder, register of the filing plan); an entry
 * without an id stands for "no value".
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexHierarchicalDataItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string ElementType { get; set; }

        public string Acl { get; set; }

        public MultiIndexHierarchicalDataItem Parent { get; set; }

        public static bool IsEmptyDataItem(MultiIndexHierarchicalDataItem dataItem)
        {
            return dataItem == null || string.IsNullOrEmpty(dataItem.Id);
        }
    }
}
