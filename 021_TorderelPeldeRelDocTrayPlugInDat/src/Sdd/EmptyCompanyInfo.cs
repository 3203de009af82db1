/*
 * Read-only placeholder ICompanyInfo that always returns blanks: Guid.Empty for both ids, a null
 * number and an empty name.
 */
using Torderel.Sdd.Data.ClientInterfaces;
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    internal sealed class EmptyCompanyInfo : ICompanyInfo
    {
        public Guid ID { get { return Guid.Empty; } }

        public ulong? Number { get { return null; } }

        public string Name { get { return string.Empty; } }

        public Guid ClientOfCompanyId { get { return Guid.Empty; } }
    }
}
