/*
 * What a data browse dialog is asked for (the kind of data, a pre-filter, whether several rows may
 * be chosen, from how many rows the user must narrow the search first) and what it hands back (the
 * chosen data object).
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public class BrowseDialogContextInfo
    {
        public AllowedContexts SearchContext { get; set; }

        public bool AllowMultiSelect { get; set; }

        public int CountThreshold { get; set; }

        public IDmsBaseDto FilterDto { get; set; }

        public object ResultDto { get; set; }
    }
}
