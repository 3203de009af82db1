/*
 * Common read-only shape of DMS field entries, with an id, a number, a description and MandantNr.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    /// <summary>
    /// Interface as a parent for all dms field entities
    /// </summary>
    public interface IDmsBaseField
    {
        #region Properties

        /// <summary>
        /// ID which is used for saving the dms field [readonly].
        /// </summary>
        string ID { get; }

        /// <summary>
        /// The attribute shows Number first in drop-down lists, sorts by it first and matches typed
        /// text against its start.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith)]
        string Number { get; }

        /// <summary>
        /// Description is shown second, sorted second, and matched anywhere in its text.
        /// </summary>
        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        string Description { get; }

        string MandantNr { get; }
        #endregion Properties
    }
}
