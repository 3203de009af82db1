/*
 * Defines five trace codes, numbered 1 to 5, for the top-level transfer. They cover the initial
 * run and four checks before it: the setup-mode property of the master data system, that property
 * together with the install mode, the install scenario, and whether the environment allows a
 * transfer.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den MasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class MasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Gives these five codes their own domain. CheckValidMasterDataSystem has number 2 here
        /// and in the Guid assignment module, and this value is what keeps the two apart.
        /// </summary>
        private const Module MODULE = Module.BusinesMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The cast keeps the underlying number of MODULE. Tags default to None because no
            // field passes any, and a new code takes number 6.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für initiale Übernahme von Stammdaten
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code zur Prüfung der DMS-Eigenschaft [RMDDP_SETUP_MODUS_ACTIVE] in MasterDataSystem 
        /// </summary>
        public static readonly OPCode CheckValidMasterDataSystem = Create(2);

        /// <summary>
        ///     OP-Code zur Prüfung der DMS-Eigenschaft [RMDDP_SETUP_MODUS_ACTIVE,RMDDP_INSTALLMODUS] in MasterDataSystem 
        /// </summary>
        public static readonly OPCode CheckMasterDataSystemAndInstalledEnvironment = Create(3);

        /// <summary>
        ///     OP-Code zur Prüfung des Installationsszenarios (z.B. ob "LAWYER")
        /// </summary>
        public static readonly OPCode CheckValidInstallScenario = Create(4);

        /// <summary>
        ///     OP-Code zur Prüfung des gültigen MasterDataTransfer-Modus
        /// </summary>
        public static readonly OPCode CheckValidEnvironmentForMasterDataTransfer = Create(5);

        #endregion
    }
}
