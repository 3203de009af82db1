/*
 * Supplies a trace category string taken from this class's own namespace, for tagging diagnostic
 * output.
 */
using System;
/// <summary>
/// Provides a utility class.
/// </summary>
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// Tiny utility class
    /// </summary>
    internal sealed class Namespace
    {
        /// <summary>
        /// Set once when the type initializes; the field is not readonly, so any caller can
        /// reassign it.
        /// </summary>
        public static String TraceCategory = typeof(Namespace).Namespace;
    }
}
