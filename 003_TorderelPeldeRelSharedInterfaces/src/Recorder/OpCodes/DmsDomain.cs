/*
 * Roots the operation code hierarchy in the Dms domain, whose constant the module factories read
 * as DmsDomain.DOMAIN, and lists the applications within that domain.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class DmsDomain : IOPCodeDefinition
    {
        protected const OPDomain DOMAIN = OPDomain.Dms;

        protected DmsDomain()
        { }


        /// <summary>
        /// Codes use each member's position, so Dms is 9. Reordering or inserting members changes
        /// every code built from them.
        /// </summary>
        protected enum Application
        {
            None,

            Dap,
            Sdd,
            Tasks,
            Pfb,
            Muv,
            Trm,
            Ai,
            Kan,
            Dms,
            Dok,
            Tom,
            Phantasy,
            Rsp,
            IV,
            Synchronization,
            Bop,
            Comfort,
            IndTab,
            Mid,
            StdPosD,
            Zkm,
            LUEClient,
            Vgs,
            LaunchStep,
            Cs,
            Mobility,
            SteB,
            Crm,
            Kuv,
            Rea,
            AuskunftssystemClient,
            AuskunftssystemServer,
            Auf
        }
    }
}
