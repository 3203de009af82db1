/*
 * The plug-in's installed components as the presentations ask for them.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IDocTrayPlugInComponentManager
    {
        bool IsBuchungsassistentInstalled { get; }
    }
}
