/*
 * Archive mode with the choices copy or link; None is the zero default.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public enum MultiIndexArchiveType
    {
        None,
        Copy,
        Link,
        CreateCopy = Copy,
        CreateLink = Link
    }
}
