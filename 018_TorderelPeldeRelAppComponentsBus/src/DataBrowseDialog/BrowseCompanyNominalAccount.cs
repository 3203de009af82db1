/*
 * Holds one nominal account row for the browse dialog, with number, name and client number, plus a
 * placeholder for the same IBrowseCompanyNominalAccount interface. The real row is filled by its
 * setters. The placeholder also implements IBrowseEmpty, and its getters return fixed values, so
 * it cannot be changed. Both classes carry the same DisplayName captions, which gives matching
 * column headers when either one is bound.
 */
using System.ComponentModel;

using Torderel.Framework.PlugInModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Puffer für BrowseCompanyNominalAccount.
    /// W: 20.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class BrowseCompanyNominalAccount : IBrowseCompanyNominalAccount
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// (G) CompanyNominalAccountNumber.
        /// </summary>
        [DisplayName("Sachkonto-Nummer")]
        public string CompanyNominalAccountNumber { get; set; }

        /// <summary>
        /// (G) CompanyNominalAccountName.
        /// </summary>
        [DisplayName("Sachkonto Bezeichnung")]
        public string CompanyNominalAccountName { get; set; }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber { get; set; }
    }

    /// <summary>
    /// Puffer für EmptyBrowseNominalAccount.
    /// W: 20.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class EmptyBrowseNominalAccount : IBrowseEmpty, IBrowseCompanyNominalAccount
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyNominalAccountNumber.
        /// </summary>
        [DisplayName("Sachkonto-Nummer")]
        public string CompanyNominalAccountNumber
        {
            // Like all placeholder text values, the number is string.Empty rather than null.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) CompanyNominalAccountName.
        /// </summary>
        [DisplayName("Sachkonto Bezeichnung")]
        public string CompanyNominalAccountName
        {
            // The name getter follows the same rule, so the placeholder shows as a row of blank
            // text cells.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber
        {
            // The placeholder has no client number: it returns null, where a real row holds the
            // client as an int?.
            get { return null; }
        }
    }
}
