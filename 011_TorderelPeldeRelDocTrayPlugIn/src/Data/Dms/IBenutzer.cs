/*
 * Describes a DMS user as returned by ReadBenutzer and ReadBoBenutzer. Only Longname carries
 * drop-down settings.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IBenutzer : IIdentifier
    {
        string ID { get; }

        string Number { get; }

        /// <summary>
        /// Uses SortPosition 2 even though no other member here is sorted, so Longname is the only
        /// sort key declared.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Longname { get; }

        string Shortname { get; }

        string LogInName { get; }

        string AreaID { get; }

        string AreaDescription { get; }
    }
}
