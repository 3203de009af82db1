// Stand-in for Torderel.Framework (error handling): the namespace that the OCR engine starter
// (017) imports; none of its types is called, so it holds no public type.
namespace Torderel.Framework.ErrorHandling
{
    internal static class ErrorHandlingNamespace
    {
    }
}
