/*
 * A document whose custom (user) properties can be removed.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeDocumentCustomPropertiesProvider
    {
        void RemoveProperty(string propertyKey);
    }
}
