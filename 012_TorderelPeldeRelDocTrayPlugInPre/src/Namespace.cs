/*
 * Exposes this namespace's name as the category for the tracing calls.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  internal sealed class Namespace
  {
    public static string TraceCategory = typeof(Namespace).Namespace;
  }
}
