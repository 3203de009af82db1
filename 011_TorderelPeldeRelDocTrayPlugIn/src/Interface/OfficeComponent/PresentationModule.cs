/*
 * Names the traced steps of the document-tray plug-in (OfficeComponent, PresentationModule): the tax-consultancy mask's views.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent
{
    public static class PresentationModule
    {
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PeldeRel, 11, 2, 3, code);
        }

        public static readonly OPCode PeaPerfAnalyzerInteraction = Create(1);
    }
}
