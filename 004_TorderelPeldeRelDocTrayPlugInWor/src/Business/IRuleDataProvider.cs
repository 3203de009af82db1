/*
 * An index mask as the rules engine reads and fills it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IRuleDataProvider
    {
    }
}
