/*
 * Holds a read-only client id, number, name and group as strings, plus settable company, branch
 * and functional-area values, each given as an id, a number or short name, and a name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface IClientLegacyInformation
    {
        string ID { get; }

        string Number { get; }

        string Name { get; }

        string Group { get; }

        string CompanyId { get; set; }

        string CompanyNumber { get; set; }

        string CompanyName { get; set; }

        string BranchId { get; set; }

        string BranchNumber { get; set; }

        string BranchName { get; set; }

        string FunctionalAreaId { get; set; }

        string FunctionalAreaShortName { get; set; }

        string FunctionalAreaName { get; set; }
    }
}
