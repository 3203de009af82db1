/*
 * Lets an object expose the PresentationProvider it owns.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public interface IPresentationProviderOwner
    {
        PresentationProvider PresentationProvider { get; }
    }
}
