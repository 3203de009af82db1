/*
 * Holds one order row for the browse dialog, with order number, name and client number, plus a
 * placeholder that implements IBrowseOrder as well as IBrowseEmpty. Real rows get their values
 * through setters. The placeholder has getters only, which return empty strings and a null client
 * number, so all placeholder instances look the same. Matching DisplayName captions on both types
 * give the same column headers.
 */
using System.ComponentModel;

using Torderel.Framework.PlugInModel;

using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;

namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    /// <summary>
    /// Puffer für BrowseOrder.
    /// W: 17.12.2014
    /// F: 10.02.2015
    /// </summary>
    public class BrowseOrder : IBrowseOrder
    {

        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// (G) Number.
        /// </summary>
        [DisplayName("Auftragsnummer")]
        public string Number { get; set; }

        /// <summary>
        /// (G) Name.
        /// </summary>
        [DisplayName("Auftragsbezeichnung")]
        public string Name { get; set; }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber { get; set; }
    }

    /// <summary>
    /// Puffer für EmptyBrowseOrder.
    /// W: 17.12.2014
    /// F: 12.02.2015
    /// </summary>
    public class EmptyBrowseOrder : IBrowseEmpty, IBrowseOrder
    {
        /// <summary>
        /// (G) Id.
        /// </summary>
        public string Id
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) Number.
        /// </summary>
        [DisplayName("Auftragsnummer")]
        public string Number
        {
            // The order number is string.Empty and never null, as are the Id and the name.
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) Name.
        /// </summary>
        [DisplayName("Auftragsbezeichnung")]
        public string Name
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// (G) ClientNumber.
        /// </summary>
        [DisplayName("Mandantennummer")]
        public int? ClientNumber
        {
            // Returning null leaves the client column empty, since ClientNumber is an int?.
            get { return null; }
        }
    }

}
