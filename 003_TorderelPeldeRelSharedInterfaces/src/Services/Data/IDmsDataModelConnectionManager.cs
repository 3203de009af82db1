/*
 * Opens connections to the DMS database.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelConnectionManager
    {
        IDmsDataModelConnectionHandler GetConnectionHandler();
    }
}
