/*
 * Supplies row objects for a case file browse list. There is a settable row carrying ID, number,
 * name, client number and order number, and a placeholder row that returns empty text and a null
 * client number. Both types use the same DisplayName captions, and Id has none.
 */
namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    using AppComponents.PrivateInterface.Business.DataBrowseDialog;

    /// <summary>
    /// 	Klasse für die Browse View.
    /// </summary>
    public class BrowseCasefile : IBrowseCasefile
    {
        /// <summary>
        /// 	Ruft die ID der Akte ab oder legt sie fest.
        /// </summary>
        public string Id
        {
            // Auto-implemented, so Id starts as null until set, unlike the placeholder's Id, which
            // is always empty.
            get;
            set;
        }

        /// <summary>
        /// 	Ruft die Nummer der Akte ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Aktennummer")]
        public string Number
        {
            get;
            set;
        }

        /// <summary>
        /// 	Ruft den Name der Akte ab oder legt ihn fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Aktenbezeichnung")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 	Ruft die Mandantennummer der Akte ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantennummer")]
        public int? ClientNumber
        {
            // Nullable, so a case file with no client number can hold null, which is also its
            // default.
            get;
            set;
        }

        /// <summary>
        /// 	Ruft die Auftragsnummer der Akte ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Auftragsnummer")]
        public string OrderNumber
        {
            // Kept as a string, so an order number is stored as given rather than parsed.
            get;
            set;
        }
    }

    /// <summary>
    /// 	Klasse für die Leere Browse Zeile View.
    /// </summary>
    public class EmptyBrowseCasefile : IBrowseEmpty, IBrowseCasefile
    {
        #region IBrowseCasefiles Member

        /// <summary>
        /// 	Ruft die ID der Akte ab.
        /// </summary>
        public string Id
        {
            // The placeholder has no setters. IBrowseCasefile therefore declares only getters, and
            // every instance of this class reads the same.
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft die Nummer der Akte ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Aktennummer")]
        public string Number
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft den Name der Akte ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Aktenbezeichnung")]
        public string Name
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft die Mandantennummer der Akte ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantennummer")]
        public int? ClientNumber
        {
            // Null rather than 0, so the placeholder names no client.
            get { return null; }
        }

        /// <summary>
        /// 	Ruft die Auftragsnummer der Akte ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Auftragsnummer")]
        public string OrderNumber
        {
            // Empty like the other texts, so every string column of the placeholder is blank.
            get { return string.Empty; }
        }

        #endregion
    }
}
