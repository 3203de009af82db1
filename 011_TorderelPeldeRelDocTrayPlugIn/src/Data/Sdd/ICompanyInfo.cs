/*
 * One company row, as returned in lists by ISddDataAccess.ReadCompanyForClient.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface ICompanyInfo
    {
        Guid ID { get; }

        ulong? Number { get; }

        string Name { get; }

        Guid ClientOfCompanyId { get; }
    }
}
