/*
 * The trace categories of the application components.
 */
namespace Torderel.PeldeRel.AppComponents.Business
{
    public static class TraceCategory
    {
        public const string Microparts = "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts";
    }
}
