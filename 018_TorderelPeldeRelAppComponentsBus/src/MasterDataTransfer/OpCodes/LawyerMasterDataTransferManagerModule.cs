/*
 * Builds the trace code for the one-time transfer step of this module. Create stamps each code
 * with this module's value, so number 1 here stays apart from number 1 in the sibling modules.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den LawyerMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class LawyerMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessLawyerMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The explicit enum conversion keeps the underlying number of MODULE, so the Domain
            // value matches the Module value one to one. Application, Component and Environment
            // are static members reached through MasterDataTransferComponent.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Daten einer Kanzlei einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        #endregion
    }
}
