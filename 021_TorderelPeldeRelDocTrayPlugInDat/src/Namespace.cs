/*
 * Keeps the name of this namespace in one static string, TraceCategory.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data
{
    internal sealed class Namespace
    {
        public static string TraceCategory = typeof(Namespace).Namespace;
    } // class Namespace
} // namespace Torderel.PeldeRel.DocTrayPlugIn.Data
