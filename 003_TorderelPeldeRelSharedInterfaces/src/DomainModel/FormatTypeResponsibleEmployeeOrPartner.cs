/*
 * How the responsible employee or partner is written into the data model (SYS_TORDEREL.ORDER_MA).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public enum FormatTypeResponsibleEmployeeOrPartner
    {
        Number = 0,
        Name = 1,
        NumberAndName = 2
    }
}
