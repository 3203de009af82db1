/*
 * Lists twenty trace codes for the client transfer, numbered 1 to 20 without gaps. They trace
 * reading clients and client groups from the MDS, saving groups and clients to the DMS, attaching
 * a group to a client and setting relevant data. They also trace refreshing redundant relations
 * for one or all clients, transferring one or several clients and writing the transfer-done
 * property. Finally there is an XML path that packs clients into packages of a requested size and
 * saves them to a file. Each static field calls Create once, in the order written, when the class
 * is initialized.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den ClientMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class ClientMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// All twenty codes share this value. Code 1 is also the first code of every other transfer
        /// module, so this value is what tells the client run apart from, say, the order run in a
        /// trace. A new code takes number 21.
        /// </summary>
        private const Module MODULE = Module.BusinessClientMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Builds one OPCode from the three base-class members, the module cast to Domain by
            // its underlying number, the given number and the tags. No field passes tags, so all
            // codes use None. Because each static readonly field holds the instance it got here,
            // each step has exactly one OPCode object for the life of the class.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Mandanten einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code für Mandanten aus MDS holen
        /// </summary>
        public static readonly OPCode GetClientList = Create(2);

        /// <summary>
        ///     OP-Code für Mandantengruppen aus MDS holen
        /// </summary>
        public static readonly OPCode GetClientGroupForClientList = Create(3);

        /// <summary>
        ///     OP-Code für einzelne Mandantengruppe aus MDS holen
        /// </summary>
        public static readonly OPCode GetClientGroupForClient = Create(4);

        /// <summary>
        ///     OP-Code für Mandantengruppe in den DMS speichern
        /// </summary>
        public static readonly OPCode SaveClientGrouptoDms = Create(5);

        /// <summary>
        ///     OP-Code für einzelnen Mandant einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransferSingleClient = Create(6);

        /// <summary>
        ///     OP-Code für einzelnen Mandant anhand der ID aus MDS holen
        /// </summary>
        public static readonly OPCode GetClientByGuid = Create(7);

        /// <summary>
        ///     OP-Code für Mandant in den DMS speichern
        /// </summary>
        public static readonly OPCode SaveClientToDms = Create(8);

        /// <summary>
        ///     OP-Code zum Setzen der relevanten Daten eines Mandanten
        /// </summary>
        public static readonly OPCode SetRelevantData = Create(9);

        /// <summary>
        ///     OP-Code zum Setzen der Mandantengruppe in einem Mandant
        /// </summary>
        public static readonly OPCode SetClientGroupToClient = Create(10);

        /// <summary>
        ///     OP-Code zum Setzen der DMS-Eigenschaft [MASTER_TRANSFER_CLIENT_OK] in MasterDataSystem 
        /// </summary>
        public static readonly OPCode SetPropertyTransAllClientsOk = Create(11);

        /// <summary>
        ///     OP-Code zum Aktualisieren der redundanten Beziehung
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationClients = Create(12);

        /// <summary>
        ///     Op-Code für intern verwendetes Laden eines einzelnen Mandanten
        /// </summary>
        public static readonly OPCode GetClient = Create(13);

        /// <summary>
        ///     Op-Code für Aktualisierung redundanter Relationen für einen Client
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationClient = Create(14);

        /// <summary>
        ///     OP-Code für das Übernehmen mehrerer Mandanten
        /// </summary>
        public static readonly OPCode TransferMultipleClients = Create(15);

        /// <summary>
        ///     Op-Code für das Übernehmen eines einzelnen Mandanten
        /// </summary>
        public static readonly OPCode TransferSingleClient = Create(16);

        /// <summary>
        ///     OP-Code für das Übernehmen eines Mandanten im XML-Format
        /// </summary>
        public static readonly OPCode TransferClientAsXml = Create(17);

        /// <summary>
        ///     OP-Code für die Übernehmen der Größe des angeforderten Paketes der relevanten XML-Daten
        /// </summary>
        public static readonly OPCode PackageSizeXml = Create(18);

        /// <summary>
        ///     OP-Code für die Übernehmen vom Mandantenxml-aufträgen
        /// </summary>
        public static readonly OPCode ClientListToXml = Create(19);

        /// <summary>
        ///     OP-Code für das Speichern aller Mandanten in eine XML-Datei
        /// </summary>
        public static readonly OPCode SaveClientPackageAsXml = Create(20);

        #endregion
    }    
}
