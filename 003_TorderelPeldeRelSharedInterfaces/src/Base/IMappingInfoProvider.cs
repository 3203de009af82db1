/*
 * Hands out the data-model table a DTO is mapped to.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public interface IMappingInfoProvider
    {
        string TableName { get; }
    }
}
