/*
 * Defines the trace operation codes for the add-in's COM infrastructure. Create builds each one
 * from the vendor domain, two fixed component numbers, the OfficeInfrastructure module and a code
 * number. The five codes label the trace scopes of the Excel message filter's three callbacks and
 * of its register and revoke steps.
 */
#region netweaver

using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

#endregion

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    /// Steht für die OpCodes, welche für den Infrastruktur-Teil verwendet werden.
    /// </summary>
    public sealed class AdapterInfrastructureModule : OfficeIntegrationComponent
    {
        #region OPCode realization

        /// <summary>
        /// Steht für den Adapter-Infrastruktur-Teil.
        /// </summary>
        private const Module MODULE = OfficeIntegrationComponent.Module.OfficeInfrastructure;

        /// <summary>
        /// Elementare Methode zur OpCode-Erstellung.
        /// </summary>
        /// <param name="code">OpCode naturgemäß.</param>
        /// <param name="tags">RealTimeTracing-Tags.</param>
        /// <returns>OpCode-Objekt.</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // All codes in this class share every argument except the code number and tags, so the
            // number alone tells the operations apart.
            return new OPCode(OPDomain.Vendor, 9, 23, (int)MODULE, code, tags);
        }

        #endregion OPCode realization

        #region OpCode definitions

        #region ExcelAdapters
        
        /// <summary>
        /// Numbers 1 to 5 must stay unique within this module, so a new code takes the next free
        /// number.
        /// </summary>
        public static readonly OPCode HandleInComingCall = Create(1, OPCodeTags.None);
        public static readonly OPCode RetryRejectedCall = Create(2, OPCodeTags.None);
        public static readonly OPCode MessagePending = Create(3, OPCodeTags.None);
        public static readonly OPCode RegisterMessageFilter = Create(4, OPCodeTags.None);
        public static readonly OPCode RevokeMessageFilter = Create(5, OPCodeTags.None);
        
        #endregion ExcelAdapters

        #endregion OpCode definitions
    }
}
