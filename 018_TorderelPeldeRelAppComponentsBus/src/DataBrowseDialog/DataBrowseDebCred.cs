/*
 * Holds one debtor or creditor row for the browse dialog, with number, name and client number,
 * plus a placeholder for the same IBrowseDebCred interface that also implements IBrowseEmpty. The
 * real row is filled through setters. The placeholder has getters only, which return empty strings
 * and a null client number, so it cannot be altered. Both types carry the same DisplayName
 * captions, so their columns show the same headers.
 */
using System.ComponentModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;

using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Puffer für BrowseDebCred.
    /// W: 20.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class BrowseDebCred : IBrowseDebCred
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// (G) DebCredNumber.
        /// </summary>
        [DisplayName("Debitor/Kreditor Nummmer")]
        public string DebCredNumber { get; set; }

        /// <summary>
        /// (G) DebCredName.
        /// </summary>
        [DisplayName("Debitor/Kreditor Name")]
        public string DebCredName { get; set; }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber { get; set; }
    }

    /// <summary>
    /// Puffer für DataBrowseDebCred.
    /// W: 20.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class EmptyBrowseDebCred : IBrowseEmpty, IBrowseDebCred
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) DebCredNumber.
        /// </summary>
        [DisplayName("Debitor/Kreditor Nummmer")]
        public string DebCredNumber
        {
            // The placeholder number, like its Id and name, is string.Empty rather than null.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) DebCredName.
        /// </summary>
        [DisplayName("Debitor/Kreditor Name")]
        public string DebCredName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber
        {
            // The placeholder's client number is null. A real row can hold null too, since its
            // setter takes an int?.
            get { return null; }
        }
    }
}
