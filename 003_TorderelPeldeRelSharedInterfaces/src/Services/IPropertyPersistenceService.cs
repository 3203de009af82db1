/*
 * Reads and writes the name/value properties of the DMS data model (u_dms_eigenschaften).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IPropertyPersistenceService
    {
        IProperty GetPropertyByName(string name);

        int GetProperty(string name, int defaultValue, bool forceValue);

        void SetProperty(string name, string value);

        void SetPropertyDateTimeNow(string name);
    }
}
