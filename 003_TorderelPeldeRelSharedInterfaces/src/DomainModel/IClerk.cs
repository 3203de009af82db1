/*
 * A clerk (responsible employee or partner) as the master-data source hands it out.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IClerk
    {
        string Guid { get; set; }
        int? Number { get; set; }
        string Name { get; set; }
    }
}
