/*
 * Describes a staff member responsible for a client by short name, name, type, employee number and
 * employee name. Sort alone has a public setter, the others internal ones.
 */
using Torderel.Sdd.Data.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    internal sealed class ClientResponsibility : IResponsibility
    {
        public string ShortName { get; internal set; }

        public string Name { get; internal set; }

        public string Type { get; internal set; }

        public int EmployeeNumber { get; internal set; }

        public string EmployeeName { get; internal set; }

        public int Sort { get; set; }
    } // class ClientResponsibility
} // namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
