/*
 * Hands out the access to the table of a DTO interface in the DMS database.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    [DmsService(typeof(IDmsDataModelAccessService))]
    public sealed class DmsDataModelAccessService : IDmsDataModelAccessService
    {
        public IDmsDataModelAccess<TDto> AsDataModelAccess<TDto>(string context = null) where TDto : class
        {
            return new DmsDataModelAccess<TDto>();
        }
    }
}
