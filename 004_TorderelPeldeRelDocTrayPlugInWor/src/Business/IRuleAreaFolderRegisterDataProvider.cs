/*
 * An index mask as the rules engine reads and fills its area, folder and register.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IRuleAreaFolderRegisterDataProvider : IRuleDataProvider
    {
    }
}
