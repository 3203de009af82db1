/*
 * Lists eight trace codes, numbered 1 to 8, for transferring companies, branches and cost centres
 * into the DMS. They cover the whole run, transferring one or several companies, reading one
 * company or a list from the MDS, refreshing redundant relations for one item or for a client's
 * list, and setting relevant data. Each field is built once by Create at class initialization.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using System;
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    ///     In dieser Klasse werden die OPCodes für den CompanyAndStructureMasterDataTransferManager hinterlegt.
    /// </summary>
    public sealed class CompanyAndStructureMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        /// <summary>
        /// Gives these eight codes their own domain, so they stay distinct from the same numbers
        /// used by the client or order modules. A new code takes number 9.
        /// </summary>
        private const Module MODULE = Module.BusinessCompanyAndStructureMasterDataTransferManager;

        /// <summary>
        ///     Eine lokale Funktion, die einen OPCode erstellt.
        /// </summary>
        /// <param name="code">Der OPCode.</param>
        /// <param name="tags">Die Tags.</param>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Converts MODULE to Domain by its underlying value and adds the base-class values
            // Application, Component and Environment. Tags stay at None because no field passes
            // any.
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        ///     OP-Code für Stammdaten vom Typ Unternehmen, Filiale und Kostenstelle einmalig in den DMS kopieren
        /// </summary>
        public static readonly OPCode ExecuteMasterDataTransfer = Create(1);

        /// <summary>
        ///     OP-Code für das Übernehmen mehrerer Unternehmen
        /// </summary>
        public static readonly OPCode TransferMultipleCompanies = Create(2);

        /// <summary>
        ///     OP-Code für das Übernehmen eines einzelnen Unternehmens
        /// </summary>
        public static readonly OPCode TransferSingleCompany = Create(3);

        /// <summary>
        ///     OP-Code für ein Unternehmen aus MDS holen
        /// </summary>
        public static readonly OPCode GetCompany = Create(4);

        /// <summary>
        ///     OP-Code für eine Liste von Unternehmen aus MDS holen
        /// </summary>
        public static readonly OPCode GetCompanyList = Create(5);

        /// <summary>
        ///     OP-Code für Aktualisierung redundanter Relation für ein einzelnes Unternehmen oder einer Struktur
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationCompanyAndStructures = Create(6);

        /// <summary>
        ///     OP-Code für Aktualisierung redundanter Relationen für eine Liste von Unternehmen und Strukturen für einen Mandanten (Client)
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationCompaniesAndStructures = Create(7);

        /// <summary>
        ///     OP-Code zum Setzen der relevanten Daten eines Unternehmens, einer Filiale als auch einer Kostenstelle
        /// </summary>
        public static readonly OPCode SetRelevantData = Create(8);

        #endregion
    }
}
