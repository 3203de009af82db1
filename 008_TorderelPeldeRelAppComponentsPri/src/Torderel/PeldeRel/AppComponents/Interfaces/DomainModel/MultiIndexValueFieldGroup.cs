/*
 * The fields that change together when one of them is set (e.g. client number and name), with
 * the field the user must edit next.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Collections.Generic;

    public class MultiIndexValueFieldGroup
    {
        public string GroupName { get; set; }

        public IReadOnlyCollection<MultiIndexValueField> ValueFields { get; set; }

        public bool ReplaceExistingGroup { get; set; }

        public MultiIndexValueField MustEditNext { get; set; }
    }
}
