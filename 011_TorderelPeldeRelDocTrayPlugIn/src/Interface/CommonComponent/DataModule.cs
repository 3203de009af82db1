/*
 * Names the traced data reads of the document-tray plug-in (common component, data module): the
 * DMS, master-data, employee, assignment, PfB and law-file reads and the DMS deserialisation.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent
{
    public static class DataModule
    {
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PeldeRel, 11, 1, 1, code);
        }

        public static readonly OPCode ReadDms = Create(1);
        public static readonly OPCode DeserializeDms = Create(2);
        public static readonly OPCode ReadSdd = Create(3);
        public static readonly OPCode ReadEmployee = Create(4);
        public static readonly OPCode ReadAssignment = Create(5);
        public static readonly OPCode ReadPfb = Create(6);
        public static readonly OPCode ReadPhantasy = Create(7);
        public static readonly OPCode ReadResponsibilitiesForClient = Create(8);
    }
}
