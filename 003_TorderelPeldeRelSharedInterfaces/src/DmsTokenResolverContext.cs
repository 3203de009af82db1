/*
 * Internal token resolver contexts, with zero meaning None.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    internal enum DmsTokenResolverContext
    {
        None         = 0,
        ConfigDb     = 1,
        PhysicalPath = 2
    }
}
