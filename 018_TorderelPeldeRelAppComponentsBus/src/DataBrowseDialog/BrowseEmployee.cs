/*
 * Supplies row objects for an employee browse list. There is a settable row filled per employee
 * and a read-only placeholder row whose texts are empty and whose client number is null. The
 * DisplayName attributes give the captions; Id has none, so a view reading them through
 * TypeDescriptor shows the property name.
 */
namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    using AppComponents.PrivateInterface.Business.DataBrowseDialog;

    /// <summary>
    /// 	Klasse für die Browse View.
    /// </summary>
    public class BrowseEmployee : IBrowseEmployee
    {
        /// <summary>
        /// 	Ruft die ID der Arbeitnehmer ab oder legt sie fest.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 	Ruft die Nummer der Arbeitnehmer ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Arbeitnehmernummer")]
        public string Number { get; set; }

        /// <summary>
        /// 	Ruft den Name der Arbeitnehmer ab oder legt ihn fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Arbeitnehmername")]
        public string Name { get; set; }

        /// <summary>
        /// 	Ruft die Mandantennummer der Arbeitnehmer ab oder legt sie fest.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantennummer")]
        public int? ClientNumber { get; set; }
    }

    /// <summary>
    /// 	Klasse für die Leere Browse Zeile View.
    /// </summary>
    public class EmptyBrowseEmployee : IBrowseEmpty, IBrowseEmployee
    {
        #region IBrowseEmployees Member

        /// <summary>
        /// 	Ruft die ID der Arbeitnehmer ab.
        /// </summary>
        public string Id
        {
            // Getter only. Because this class implements IBrowseEmployee with these members, that
            // interface asks only for get accessors.
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft die Nummer der Arbeitnehmer ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Arbeitnehmernummer")]
        public string Number
        {
            // Empty rather than null, so code that reads the text of the placeholder gets a usable
            // string.
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft den Name der Arbeitnehmer ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Arbeitnehmername")]
        public string Name
        {
            // The attribute repeats the one on BrowseEmployee, so both types describe this column
            // with the same caption.
            get { return string.Empty; }
        }

        /// <summary>
        /// 	Ruft die Mandantennummer der Arbeitnehmer ab.
        /// </summary>
        [System.ComponentModel.DisplayName(@"Mandantennummer")]
        public int? ClientNumber
        {
            // Null rather than 0, so the empty row claims no client number.
            get { return null; }
        }

        #endregion
    }
}
