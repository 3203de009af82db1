/*
 * Two implementations of IBrowseClient. BrowseClient holds settable client data. EmptyBrowseClient
 * is a placeholder whose members return fixed blank values and cannot be set, except SortOrder.
 */
using Torderel.Sdd.Data.ClientInterfaces;
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    internal sealed class BrowseClient : IBrowseClient
    {
        public Guid ID { get; set; }

        public int SortOrder
        {
            get
            {
                return sortOrder;
            }
            set
            {
                sortOrder = value;
            }
        }

        public ulong? Number { get; set; }

        public string Name { get; set; }

        public bool IsCentralClient { get; set; }

        public string TaxNumber { get; set;  }

        public string RelationId { get; set; }

        public DateTime TaxOfficeFromDate { get; set; }

        public DateTime TaxOfficeToDate { get; set; }

        /// <summary>
        /// Joins Number and Name with a space, and a null Number formats as nothing. So client 42
        /// named Meyer shows "42 Meyer", and a client without a number shows " Meyer".
        /// </summary>
        public string DisplayName { get { return string.Format("{0} {1}", Number, Name); } }

        /// <summary>
        /// Backs SortOrder, so a new client sorts at 100 until it is set.
        /// </summary>
        private int sortOrder = 100;
    } // class BrowseClient

    internal sealed class EmptyBrowseClient : IBrowseClient
    {
        public Guid ID { get { return Guid.Empty; } }

        /// <summary>
        /// Only settable member of the placeholder, so it can still be ordered among real clients.
        /// It starts at 0, not 100.
        /// </summary>
        public int SortOrder { get; set; }

        public ulong? Number { get { return null; } }

        public string Name { get { return string.Empty; } }

        public string TaxNumber { get { return string.Empty; } }

        public string RelationId { get { return string.Empty; } }

        /// <summary>
        /// The placeholder's tax office range spans every date, from MinValue here to MaxValue
        /// below.
        /// </summary>
        public DateTime TaxOfficeFromDate { get { return DateTime.MinValue; } }

        public DateTime TaxOfficeToDate { get { return DateTime.MaxValue; } }

        public bool IsCentralClient { get { return false; } }

        public string DisplayName { get { return string.Empty; } }
    } // class EmptyBrowseClient
} // namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
