/*
 * Defines twelve trace codes, numbered 1 to 12, for assigning missing Guids. They cover starting
 * the run, checking the master data system, and checking whether an assignment is needed or
 * allowed. They also cover assigning Guids for companies with their structures and for clients;
 * saving companies, branches, cost centres and subject groups; checking branch consistency; and
 * recording success in the master data system. Each field calls Create once during class
 * initialization, in the order written.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den GuidAssignManager hinterlegt.
    /// </summary>
    public sealed class GuidAssignManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Gives these twelve codes their own domain. Code 2 has the same number as
        /// CheckValidMasterDataSystem in the master data transfer manager module and is told apart
        /// only by this value. A new code takes 13.
        /// </summary>
        private const Module MODULE = Module.BusinessGuidAssignManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The enum cast keeps the underlying number, and the three leading values come from
            // MasterDataTransferComponent, the base class shared with the transfer modules. No
            // field passes tags, so all twelve carry None.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code zur Initiierung zur Zuordnungsprüfung der fehlenden Guids.
        /// </summary>
        public static readonly OPCode ExecuteAssignGuid = Create(1);

        /// <summary>
        ///     OP-Code zur Prüfung der DMS-Eigenschaft [RMDDP_SETUP_MODUS_ACTIVE] in MasterDataSystem 
        /// </summary>
        public static readonly OPCode CheckValidMasterDataSystem = Create(2);

        /// <summary>
        ///     OP-Code zur Prüfung ob ein Update der Guid-Zuordnung erforderlich ist.
        /// </summary>
        public static readonly OPCode CheckNeedsGuidAssignment = Create(3);

        /// <summary>
        ///     OP-Code zum Update der DMS-Eigenschaft APP_VERSION und ASSIGNMENT_SUCCESSFUL in MasterDataSystem.
        /// </summary>
        public static readonly OPCode UpdateGuidAssignmentSuccess = Create(4);

        /// <summary>
        ///     OP-Code zu Guid Zuordung (nur für Unternehmen, Filialen und Kostenstellen).
        /// </summary>
        public static readonly OPCode CheckGuidAssignmentAllowed = Create(5);

        /// <summary>
        ///     OP-Code zu Guid Zuordung für Unternehmen, Filialen und Kostenstellen.
        /// </summary>
        public static readonly OPCode AssignCompaniesAndStructures = Create(6);

        /// <summary>
        ///     OP-Code zum Save der Unternehmen.
        /// </summary>
        public static readonly OPCode SaveCompany = Create(7);

        /// <summary>
        ///     OP-Code zum Save der Filialen.
        /// </summary>
        public static readonly OPCode SaveBranches = Create(8);

        /// <summary>
        ///     OP-Code zum Save der Kostenstellen.
        /// </summary>
        public static readonly OPCode SaveCostCentres = Create(9);

        /// <summary>
        ///     OP-Code zum Save der Sachgebiete.
        /// </summary>
        public static readonly OPCode SaveSubjectGroupes = Create(10);

        /// <summary>
        ///     OP-Code zur Guid Zuordung für Mandanten.
        /// </summary>
        public static readonly OPCode AssignGuidForClients = Create(11);

        /// <summary>
        ///     OP-Code für zur Konsitenz aller Filialen.
        /// </summary>
        public static readonly OPCode BranchDataConsistency = Create(12);

        #endregion
    }
}
