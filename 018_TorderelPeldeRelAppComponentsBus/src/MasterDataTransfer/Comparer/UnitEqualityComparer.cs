/*
 * Tells whether a DMS Unit and one from the master-data source differ in transferred data.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public sealed class UnitEqualityComparer : DtoEqualityComparer<IUnit>
    {
    }
}
