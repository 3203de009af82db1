/*
 * Supplies row objects for a client browse list. There is a settable row with ID, client number,
 * name and tax number, and a placeholder row that returns empty text and a null number. Here
 * Number is the nullable client number itself, while the employee and case file rows keep their
 * own number as a string.
 */
namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    using AppComponents.PrivateInterface.Business.DataBrowseDialog;

    /// <summary>
    /// 	Klasse für die Browse View.
    /// </summary>
    public class BrowseClient : IBrowseClient
    {
        /// <summary>
        /// 	Ruft die ID des Mandanten ab oder legt sie fest.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 	Ruft die Nummer des Mandanten ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantennummer")]
        public int? Number { get; set; }

        /// <summary>
        /// 	Ruft den Name des Mandanten ab oder legt ihn fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantenname")]
        public string Name { get; set; }

        /// <summary>
        /// 	Ruft die Steuernummer des Mandanten ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Steuernummer")]
        public string TaxNumber { get; set; }
    }

    /// <summary>
    /// 	Klasse für die Leere Browse Zeile View.
    /// </summary>
    public class EmptyBrowseClient : IBrowseClient, IBrowseEmpty
    {
        /// <summary>
        /// 	Ruft die ID des Mandanten ab.
        /// </summary>
        public string Id
        {
            // Getter only. Because this class implements IBrowseClient with it, that interface
            // needs only get accessors.
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft die Nummer des Mandanten ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantennummer")]
        public int? Number
        {
            // Null rather than 0, so the placeholder carries no client number.
            get { return null; }
        }

        /// <summary>
        /// 	Ruft den Name des Mandanten ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantenname")]
        public string Name
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft die Steuernummer des Mandanten ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Steuernummer")]
        public string TaxNumber
        {
            // Empty, matching the other texts, so a tax number column stays blank for the
            // placeholder.
            get { return string.Empty; }
        }
    }
}
