/*
 * Holds one employee row for browse lists and builds its texts on each read. Name joins surname
 * and first name, DisplayName puts the number before that Name, and Clone copies the row and flags
 * the copy.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    using System;
    using System.Text;

    internal sealed class BrowseEmployee : IBrowseEmployee, ICloneable
    {
        #region IBrowseEmployee Members

        public Guid Id { get; set; }

        public int SortPosition { get; set; }

        public uint? Number { get; set; }

        public string Vorname { get; set; }

        public string Nachname { get; set; }

        public string Responsibility { get; set; }

        /// <summary>
        /// "Muster" and "Max" give "Muster, Max"; if only one is set it stands alone with no comma,
        /// and if neither is set the result is empty.
        /// </summary>
        public string Name
        {
            get
            {
                var sb = new StringBuilder();
                if (!String.IsNullOrEmpty(Nachname))
                {
                    sb.Append(Nachname);

                    if (!String.IsNullOrEmpty(Vorname))
                    {
                        sb.Append(", ");
                    }
                }
                if (!String.IsNullOrEmpty(Vorname))
                {
                    sb.Append(Vorname);
                }

                return sb.ToString();
            }
        }

        public string DisplayName
        {
            get
            {
                var sb = new StringBuilder();

                // With Number null the result is just Name; 42 with "Muster, Max" gives
                // "42 - Muster, Max".
                if (Number != null)
                {
                    sb.Append(Number);
                }

                if (sb.Length > 0 && !String.IsNullOrEmpty(Name))
                {
                    sb.Append(" - ");
                }

                if (!String.IsNullOrEmpty(Name))
                {
                    sb.Append(Name);
                }

                return sb.ToString();
            }
        }

        public bool Cloned { get; set; }

        public object Clone()
        {
            // Copies every property value, including Id.
            var clone = (BrowseEmployee)MemberwiseClone();
            // Only the copy is flagged.
            clone.Cloned = true;
            return clone;
        }

        #endregion
    }
}
