// Stand-in for Torderel.Framework (micro kernel): the document-tray workflow imports this namespace
// but calls none of its members; this empty contract only lets that import resolve.
namespace Torderel.Framework.MicroKernel
{
    public interface IMicroKernel
    {
    }
}
