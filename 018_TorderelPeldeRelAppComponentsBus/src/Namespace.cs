/*
 * Exposes this namespace's name as a trace category.
 */
namespace Torderel.PeldeRel.AppComponents.Business
{
    internal sealed class Namespace
    {
        /// <summary>
        /// Follows the namespace automatically if it is renamed.
        /// </summary>
        public static string TraceCategory = typeof(Namespace).Namespace;
    }
}
