/*
 * Reaches the extended form of a data-model access, or null where the access has none.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions
{
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    public static class DmsDataModelAccessExtensions
    {
        public static IDmsDataModelExtendedAccess<TDto> AsExtendedAccess<TDto>(this IDmsDataModelAccess<TDto> dataModelAccess) where TDto : class
        {
            return dataModelAccess as IDmsDataModelExtendedAccess<TDto>;
        }
    }
}
