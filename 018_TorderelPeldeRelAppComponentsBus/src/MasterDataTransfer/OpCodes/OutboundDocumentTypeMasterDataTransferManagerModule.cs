/*
 * Holds four trace codes for moving outbound document types into the DMS: the one-time run,
 * saving, setting the relevant data and deleting. Each static field is built once, in textual
 * order, when the class is initialized, by calling Create with its own number from 1 to 4.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den OutboundDocumentTypeMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class OutboundDocumentTypeMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// All four codes share this module value, so only their numbers tell them apart. A new
        /// code takes the next free number, 5, so that no existing number comes to name a different
        /// step.
        /// </summary>
        private const Module MODULE = Module.BusinessOutboundDocumentTypeMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Tags defaults to None, and no field here passes any, so every code carries no tags.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Ausgabedokumente-Typen (Schriftguträger) einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code für Ausgabedokumente-Typen in den DMS speichern
        /// </summary>
        public static readonly OPCode SaveOutboundDocumentTypeToDms = Create(2);

        /// <summary>
        ///     OP-Code zum Setzen der relevanten Daten eines Ausgabedokumente-Typs
        /// </summary>
        public static readonly OPCode SetRelevantData = Create(3);

        /// <summary>
        ///     OP-Code zum Löschen der Daten eines Ausgabedokumente-Typs aus dem DMS
        /// </summary>
        public static readonly OPCode Delete = Create(4);

        #endregion
    }
}
