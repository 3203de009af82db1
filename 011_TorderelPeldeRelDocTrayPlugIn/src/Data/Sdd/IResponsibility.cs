/*
 * A responsibility with its short name, name, type and an employee number and name; only Sort is
 * settable.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface IResponsibility
    {
        string ShortName { get; }

        string Name { get; }

        string Type { get; }

        int EmployeeNumber { get; }

        string EmployeeName { get; }

        int Sort { get; set; }
    }
}
