/*
 * Lists nineteen trace codes for the order transfer, numbered 1 to 19 without gaps. They cover the
 * whole run and the ways of choosing orders: one, several, all, by order year, by case file,
 * changed ones, by referenced client and by year numbers. They also cover saving a single order,
 * setting relevant data and setting the transfer-all property. Finally there is an XML path that
 * turns orders into packages of a requested size and saves a client's orders to a file. Every
 * field calls Create once during class initialization, in the order written, and keeps the
 * resulting instance.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den OrderMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class OrderMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Every code here carries this module through the cast in Create. Because codes 1 to 19
        /// all share it, the number alone separates them, so two fields must never share a number.
        /// A new code takes 20, and renumbering would give an existing number to a different step.
        /// </summary>
        private const Module MODULE = Module.BusinessOrderMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The explicit conversion from Module to Domain keeps the underlying integer, so the
            // domain equals the module value numerically. Application, Component and Environment
            // are static members reached through MasterDataTransferComponent. Tags defaults to
            // None, and none of the nineteen fields overrides it.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Auftrag einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code für das Übernehmen eines einzelnen Auftrags
        /// </summary>
        public static readonly OPCode TransferSingleOrder = Create(2);
        
        /// <summary>
        ///     OP-Code für das Übernehmen mehrerer Aufträge
        /// </summary>
        public static readonly OPCode TransferMultipleOrders = Create(3);

        /// <summary>
        ///     OP-Code für das Übernehmen aller Aufträge
        /// </summary>
        public static readonly OPCode TransferAllOrders = Create(4);

        /// <summary>
        ///     OP-Code für das Übernehmen aller Aufträge, mit Filter nach unterschiedlichen Auftragsjahren
        /// </summary>
        public static readonly OPCode TransferAllOrderFilterOrderYear = Create(5);

        /// <summary>
        ///     OP-Code für das Übernehmen aller Aufträge, mit Filter nach AKTs (Akten)
        /// </summary>
        public static readonly OPCode TransferAllOrderFilterHavingCaseFile = Create(6);

        /// <summary>
        ///     OP-Code für das Übernehmen geänderter Aufträge
        /// </summary>        
        public static readonly OPCode TransferChangedOrders = Create(7);

        /// <summary>
        ///     OP-Code für Aufträge die einen Mandant referenzieren
        /// </summary>        
        public static readonly OPCode TransferOrdersReferencingClient = Create(8);

        /// <summary>
        ///     OP-Code für das Übernehmen von Aufträgen aller Jahre nach Auftags-Nummern
        /// </summary>
        public static readonly OPCode TransferOrdersForYearNumbers = Create(9);

        /// <summary>
        ///     OP-Code für das Übernehmen von Aufträgen
        /// </summary>
        public static readonly OPCode TransferOrders = Create(10);

        /// <summary>
        ///     OP-Code für eine einzelne Auftrag
        /// </summary>
        public static readonly OPCode TransferOrder = Create(11);

        /// <summary>
        ///     OP-Code für Auftrag in den DMS speichern
        /// </summary>
        public static readonly OPCode SaveOrderToDms = Create(12);

        /// <summary>
        ///     OP-Code zum Setzen der relevanten Daten eines Auftrags
        /// </summary>
        public static readonly OPCode SetRelevantData = Create(13);

        /// <summary>
        ///     OP-Code zum Setzen der DMS-Eigenschaft [RMDDP_TRANSFER_ALL_AUFTRAEGE] in MasterDataSystem 
        /// </summary>
        public static readonly OPCode SetPropertyTransAllOrdersOk = Create(14);

        /// <summary>
        ///     OP-Code für das Übernehmen mehrerer Aufträge zu den jeweiligen ReferencingClients
        /// </summary>
        public static readonly OPCode TransferOrdersForReferencingClients = Create(15);

        /// <summary>
        ///     OP-Code für das Übernehmen eines Auftrags im XML-Format
        /// </summary>
        public static readonly OPCode TransferOrderAsXml = Create(16);

        /// <summary>
        ///     OP-Code für das Übernehmen vom Auftragsxml-Aufträgen
        /// </summary>
        public static readonly OPCode OrderListToXml = Create(17);

        /// <summary>
        ///     OP-Code für die Übernehmen der Größe der angeforderten Auftragsdatenpakete
        /// </summary>
        public static readonly OPCode PackageSizeXml = Create(18);

        /// <summary>
        ///     OP-Code für das Speichern aller Aufträge eines ausgewählten Mandanten in eine XML-Datei
        /// </summary>
        public static readonly OPCode SaveOrderPackageAsXml = Create(19);

        #endregion
    }
}
