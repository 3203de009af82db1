/*
 * Image handle returned by IDocument.Bitmap, exposing only an integer compression code.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IBitmap
    {
        int Compression { get; }
    }
}
