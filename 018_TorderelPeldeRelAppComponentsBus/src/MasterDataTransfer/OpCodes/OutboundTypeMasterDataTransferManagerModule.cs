/*
 * Holds the trace codes for copying outbound types into the DMS. It has the same four steps and
 * the same numbers 1 to 4 as the outbound document type module, but a different module value, so
 * the two sets of codes differ by domain.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den OutboundTypeMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class OutboundTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Create casts this value to Domain, so changing it moves every code of this class to
        /// another domain at once.
        /// </summary>
        private const Module MODULE = Module.BusinessOutboundTypeMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Each call builds a new OPCode. Each static readonly field calls it exactly once, so
            // every code is one shared instance for the life of the class.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Ausgabe-Typen einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code für Ausgabes-Typen in den DMS speichern
        /// </summary>
        public static readonly OPCode SaveOutboundTypeToDms = Create(2);

        /// <summary>
        ///     OP-Code zum Setzen der relevanten Daten eines Ausgabe-Typs
        /// </summary>
        public static readonly OPCode SetRelevantData = Create(3);

        /// <summary>
        ///     OP-Code zum Löschen der Daten eines Ausgabe-Typs aus dem DMS
        /// </summary>
        public static readonly OPCode Delete = Create(4);

        #endregion
    }
}
