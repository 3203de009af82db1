/*
 * Hands out the read access to the rows of one data-model table, typed by its DTO interface.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelAccessService
    {
        IDmsDataModelAccess<TDto> AsDataModelAccess<TDto>(string context = null) where TDto : class;
    }
}
