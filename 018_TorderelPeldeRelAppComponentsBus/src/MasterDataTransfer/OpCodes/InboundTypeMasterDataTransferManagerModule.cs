/*
 * Holds the trace codes for copying inbound types into the DMS: the one-time run, saving, setting
 * relevant data and deleting, numbered 1 to 4. These numbers repeat those of the outbound modules,
 * and only the module value in MODULE tells them apart.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den InboundTypeMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class InboundTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Create converts this value to Domain by its underlying number, so this enum value
        /// becomes the domain of every code below.
        /// </summary>
        private const Module MODULE = Module.BusinessInboundTypeMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // No field passes tags, so each code uses the default None. A new code should take
            // number 5.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Eingangsart einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code für Eingangsart in den DMS speichern
        /// </summary>
        public static readonly OPCode SaveInboundTypeToDms = Create(2);

        /// <summary>
        ///     OP-Code zum Setzen der relevanten Daten einer Eingangsart
        /// </summary>
        public static readonly OPCode SetRelevantData = Create(3);

        /// <summary>
        ///     OP-Code zum Löschen der Daten eines Eingangs-Typs aus dem DMS
        /// </summary>
        public static readonly OPCode Delete = Create(4);

        #endregion
    }
}
