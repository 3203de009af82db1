/*
 * Supplies a trace category string taken from this class's own namespace, for tagging diagnostic
 * output of the plug-in's common parts.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    internal sealed class Namespace
    {
        public static String TraceCategory = typeof(Namespace).Namespace;
    }
}
