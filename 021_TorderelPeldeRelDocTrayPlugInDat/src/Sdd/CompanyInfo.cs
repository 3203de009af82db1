/*
 * Settable company record with an id, an optional number, a name and a ClientOfCompanyId Guid.
 */
using Torderel.Sdd.Data.ClientInterfaces;
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    internal sealed class CompanyInfo : ICompanyInfo
    {
        public Guid ID { get; set; }

        /// <summary>
        /// Nullable, as EmptyCompanyInfo returns null here.
        /// </summary>
        public ulong? Number { get; set; }

        public string Name { get; set; }

        public Guid ClientOfCompanyId { get; set; }
    }
} // namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
