/*
 * Holds one cost unit row for the browse dialog, plus an unchangeable placeholder for the same
 * IBrowseCompanyCostUnit interface, so a single list can mix real rows and the placeholder. The
 * real record is filled through public setters. The placeholder also implements IBrowseEmpty and
 * only has getters, which return empty strings and a null client number. The DisplayName captions
 * are the same on both classes, so a grid built from either type shows the same column headers.
 */
using System.ComponentModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;

using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Puffer für BrowseCompanyCostUnit.
    /// W: 19.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class BrowseCompanyCostUnit : IBrowseCompanyCostUnit
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// (G) CompanyCostUnitNumber.
        /// </summary>
        [DisplayName("Kostenstelle-Nummer")]
        public string CompanyCostUnitNumber { get; set; }

        /// <summary>
        /// (G) CompanyCostUnitShortName.
        /// </summary>
        [DisplayName("Kostenstelle Kürzel")]
        public string CompanyCostUnitShortName { get; set; }

        /// <summary>
        /// (G) CompanyCostUnitLongName.
        /// </summary>
        [DisplayName("Kostenstelle Bezeichnung")]
        public string CompanyCostUnitLongName { get; set; }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber { get; set; }
    }

    /// <summary>
    /// Puffer für EmptyBrowseCompanyCostUnit.
    /// W: 19.12.2014
    /// F: 02.02.2015
    /// </summary>
    public class EmptyBrowseCompanyCostUnit : IBrowseEmpty, IBrowseCompanyCostUnit
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id
        {
            // Every text getter of the placeholder returns string.Empty and never null, so callers
            // reading these values get an empty string rather than a null reference.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyCostUnitNumber.
        /// </summary>
        [DisplayName("Kostenstelle-Nummer")]
        public string CompanyCostUnitNumber
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyCostUnitShortName.
        /// </summary>
        [DisplayName("Kostenstelle Kürzel")]
        public string CompanyCostUnitShortName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyCostUnitLongName.
        /// </summary>
        [DisplayName("Kostenstelle Bezeichnung")]
        public string CompanyCostUnitLongName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber
        {
            // This null is the placeholder's only nullable value. A real row's ClientNumber may
            // also be null, since its setter accepts an int?.
            get { return null; }
        }
    }
}
