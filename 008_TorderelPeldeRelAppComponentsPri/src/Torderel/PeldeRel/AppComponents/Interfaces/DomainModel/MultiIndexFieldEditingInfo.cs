/*
 * The editing state of one multi-index field: the field and the list of values offered for it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Data;

    public class MultiIndexFieldEditingInfo
    {
        public MultiIndexField Field { get; set; }

        public DataSet ListOfValues { get; set; }

        public string DisplayMember { get; set; }

        public bool ListSet { get; set; }
    }
}
