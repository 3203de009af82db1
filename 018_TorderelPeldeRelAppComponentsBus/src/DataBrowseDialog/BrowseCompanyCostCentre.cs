/*
 * Holds one cost centre row for the browse dialog in settable properties, plus a placeholder whose
 * read-only getters return empty strings and a null client number. Both classes implement
 * IBrowseCompanyCostCentre, so one list can carry real rows and the placeholder side by side. The
 * placeholder also implements IBrowseEmpty. Each DisplayName attribute gives the caption that
 * property-based binding shows for a column. Both classes use the same captions, so their columns
 * line up.
 */
using System.ComponentModel;

using Torderel.Framework.PlugInModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Puffer für BrowseCompanyCostCentre.
    /// W: 19.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class BrowseCompanyCostCentre : IBrowseCompanyCostCentre
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// (G) CompanyCostCentreNumber.
        /// </summary>
        [DisplayName("Kostenträger-Nummer")]
        public string CompanyCostCentreNumber { get; set; }

        /// <summary>
        /// (G) CompanyCostCentreShortName.
        /// </summary>
        [DisplayName("Kostenträger Kürzel")]
        public string CompanyCostCentreShortName { get; set; }

        /// <summary>
        /// (G) CompanyCostCentreLongName.
        /// </summary>
        [DisplayName("Kostenträger Bezeichnung")]
        public string CompanyCostCentreLongName { get; set; }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber { get; set; }
    }

    /// <summary>
    /// Puffer für BrowseCompanyCostCentre.
    /// W: 19.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class EmptyBrowseCompanyCostCentre : IBrowseEmpty, IBrowseCompanyCostCentre
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id
        {
            // The placeholder has no setters, so every instance reads the same and nothing can
            // fill it in. Its Id is an empty string rather than null.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyCostCentreNumber.
        /// </summary>
        [DisplayName("Kostenträger-Nummer")]
        public string CompanyCostCentreNumber
        {
            // Like the Id, the number and both names return string.Empty, never null, so code
            // reading them as text gets no null reference.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyCostCentreShortName.
        /// </summary>
        [DisplayName("Kostenträger Kürzel")]
        public string CompanyCostCentreShortName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyCostCentreLongName.
        /// </summary>
        [DisplayName("Kostenträger Bezeichnung")]
        public string CompanyCostCentreLongName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber
        {
            // ClientNumber is an int?, so the placeholder reports null instead of a number such as
            // 0.
            get { return null; }
        }
    }
}
