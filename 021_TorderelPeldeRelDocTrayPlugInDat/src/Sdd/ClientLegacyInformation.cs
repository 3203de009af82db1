/*
 * Plain settable record of a client's legacy details. It holds the client's own id, number, name
 * and group, plus id, number and name of its company and branch, and id, short name and name of
 * its functional area. Every value, ids and numbers included, is a string.
 */
using Torderel.Sdd.Data.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    internal sealed class ClientLegacyInformation : IClientLegacyInformation
    {
        public string ID { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public string CompanyId { get; set; }

        public string CompanyNumber { get; set; }

        public string CompanyName { get; set; }

        public string BranchId { get; set; }

        public string BranchNumber { get; set; }

        public string BranchName { get; set; }

        public string FunctionalAreaId { get; set; }

        public string FunctionalAreaShortName { get; set; }

        public string FunctionalAreaName { get; set; }
    } // class ClientLegacyInformation
} // namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
