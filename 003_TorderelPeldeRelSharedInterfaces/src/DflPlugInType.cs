/*
 * Kind of plug-in passed to LoadPlugIn, with None as the default zero.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum DflPlugInType
    {
        None,
        AssemblyPlugIn,
        ComponentPlugIn
    }
}
