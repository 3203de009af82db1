/*
 * Copies a case file's reference parts, clerk and partner data, unit, order, client, branch and
 * company fields into one flat object of get/set properties that XmlSerializer can write and read
 * back. The parameterless constructor serves deserialization. The other constructor reads
 * everything from an ICaseFile in one pass. Nothing else fills the properties, so an instance
 * built from null keeps every property at its default. ToString gives a short, culture-independent
 * tag with the type name and main reference.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Externe Darstellung der eines <see cref="ICaseFile"/>es im Xml-Format.
    /// </summary>
    [XmlSerializerAssembly]
    public class CaseFileXml
    {
        /// <summary>
        /// Parameterloser konstruktor zum Ermöglichen von Serialisierung.
        /// </summary>
        public CaseFileXml()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CaseFileXml"/> class.
        /// </summary>
        public CaseFileXml(ICaseFile caseFile)
        {
            // A null case file is not an error: the object stays empty, with null strings, null
            // nullable numbers and CompanyIdentifier 0.
            if (caseFile == null)
                return;

            // From here on, the case file must carry non-null CaseFileReference, Order, Client,
            // Branch and Company objects. Each is dereferenced without a check, so a missing one
            // throws NullReferenceException out of the constructor.
            Number = caseFile.CaseFileReference.Number;
            // A blank or whitespace-only reference is stored as null instead of "" or spaces, so
            // XmlSerializer omits the element and a blank reference reads like a missing one. For
            // example, "  " becomes null, while "A-100" is kept unchanged.
            FileReference = !string.IsNullOrWhiteSpace(caseFile.CaseFileReference.Reference) ? caseFile.CaseFileReference.Reference : null;
            // The remaining reference fields are copied as they are, with no blank-to-null step,
            // so an empty RegisterNumber or Rubrum stays an empty string and still appears in the
            // XML.
            GerAzNumberReference = caseFile.CaseFileReference.NumberReference;
            RegisterNumber = caseFile.CaseFileReference.RegisterNumber;
            Rubrum = caseFile.CaseFileReference.Rubrum;
            CurrentNumber = caseFile.CaseFileReference.CurrentNumber;
            Year = caseFile.CaseFileReference.Year;
            Location = caseFile.CaseFileReference.Location;
            CompanyLocation = caseFile.CaseFileReference.CompanyLocation;
            // ProjectNumber follows the same blank-to-null rule as FileReference.
            ProjectNumber = !string.IsNullOrWhiteSpace(caseFile.ProjectNumber) ? caseFile.ProjectNumber : null;
            AccountingClerkGuid = caseFile.AccountingClerkGuid;
            AccountingClerkName = caseFile.AccountingClerkName;
            AccountingClerkNumber = caseFile.AccountingClerkNumber;
            PartnerGuid = caseFile.PartnerGuid;
            Partner = caseFile.Partner;
            PartnerNumber = caseFile.PartnerNumber;
            CastOff = caseFile.CastOff;

            Guid = caseFile.Guid;
            UnitNumber = caseFile.UnitNumber;
            UnitName = caseFile.UnitName;

            // Order, client, branch and company values are flattened into prefixed properties, so
            // the XML needs no nested elements for them.
            OrderYearNumber = caseFile.Order.YearNumber;
            OrderName = caseFile.Order.Name;

            ClientIdentifier = caseFile.Client.Identifier;
            ClientNumber = caseFile.Client.Number;
            ClientName = caseFile.Client.Name;

            BranchGuid = caseFile.Branch.Guid;
            BranchIdentifier = caseFile.Branch.Identifier;
            BranchName = caseFile.Branch.Name;
            BranchNumber = caseFile.Branch.Number;

            CompanyGuid = caseFile.Company.Guid;
            CompanyIdentifier = caseFile.Company.Identifier;
            CompanyNumber = caseFile.Company.Number;
            CompanyName = caseFile.Company.Name;
        }

        /// <summary>
        /// Aktenzeichen und Registernummer als eindeutiger Identifikator der Akte innerhalb einer Kanzlei.
        /// </summary>
        public string GerAzNumberReference { get; set; }

        /// <summary>
        /// Registernummer.
        /// </summary>
        public string RegisterNumber { get; set; }

        /// <summary>
        /// Hauptreferenz der Akte.
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Zusätzliche Referenz der Akte, z.B. Aktenzeichen für NAkt-Akten.
        /// </summary>
        public string FileReference { get; set; }

        /// <summary>
        /// Aktenkurzbezeichnung.
        /// </summary>
        public string Rubrum { get; set; }

        /// <summary>
        /// Aktueller Sequenznummer indem Wertebereich der Register.
        /// </summary>
        public int? CurrentNumber { get; set; }

        /// <summary>
        /// Jahreskomponente der Hauptreferenz.
        /// </summary>
        public int? Year { get; set; }

        /// <summary>
        /// Standortkomponente der Hauptreferenz.
        /// </summary>
        public int? Location { get; set; }

        /// <summary>
        /// Gesellschaftszusatz der Hauptreferenz.
        /// </summary>
        public int? CompanyLocation { get; set; }

        /// <summary>
        /// Projektnummer.
        /// </summary>
        public string ProjectNumber { get; set; }

        /// <summary>
        /// Guid des Sachbearbeiters.
        /// </summary>
        public string AccountingClerkGuid { get; set; }

        /// <summary>
        /// Name des Sachbearbeiters.
        /// </summary>
        public string AccountingClerkName { get; set; }

        /// <summary>
        /// Nummer des Sachbearbeiters.
        /// </summary>
        public int? AccountingClerkNumber { get; set; }

        /// <summary>
        /// Guid des Ansprechpartners.
        /// </summary>
        public string PartnerGuid { get; set; }

        /// <summary>
        /// Holds caseFile.Partner as it is, next to PartnerGuid and PartnerNumber from the same
        /// source.
        /// </summary>
        public string Partner { get; set; }

        /// <summary>
        /// Nummer des Ansprechpartners
        /// </summary>
        public int? PartnerNumber { get; set; }

        /// <summary>
        /// Abgaben.
        /// </summary>
        public string CastOff { get; set; }

        /// <summary>
        /// Guid der Akte.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Nummer der Einheit in der die Akte angelegt ist.
        /// </summary>
        public string UnitNumber { get; set; }

        /// <summary>
        /// Bezeichnung der Einheit in der die Akte angelegt ist.
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Jahresnummer der zugehörigen Bearbeitungsnummer.
        /// </summary>
        public string OrderYearNumber { get; set; }

        /// <summary>
        /// Bezeichnung der zugehörigen Bearbeitungsnummer.
        /// </summary>
        public string OrderName { get; set; }

        /// <summary>
        /// ID 
        /// </summary>
        public string ClientIdentifier { get; set; }

        /// <summary>
        /// ClientNumber and ClientName mirror caseFile.Client and, together with ClientIdentifier,
        /// describe the client without a nested object.
        /// </summary>
        public string ClientNumber { get; set; }

        public string ClientName { get; set; }

        /// <summary>
        /// BranchGuid and BranchIdentifier come from caseFile.Branch, like BranchNumber and
        /// BranchName below.
        /// </summary>
        public string BranchGuid { get; set; }

        public string BranchIdentifier { get; set; }

        /// <summary>
        /// Nummer der zugehörigen Niederlassung.
        /// </summary>
        public string BranchNumber { get; set; }

        /// <summary>
        /// Bezeichnung der zugehörigen Niederlassung.
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Comes from caseFile.Company. CompanyIdentifier below is a non-nullable int, unlike the
        /// other identifiers, so it is always written and reads 0 when the constructor got null.
        /// </summary>
        public string CompanyGuid { get; set; }

        /// <summary>
        /// ID 
        /// </summary>
        public int CompanyIdentifier { get; set; }

        /// <summary>
        /// Nummer der zugehörigen Gesellschaft.
        /// </summary>
        public string CompanyNumber { get; set; }

        /// <summary>
        /// Bezeichnung der zugehörigen Gesellschaft.
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Stellt eine <see cref="T:System.String" /> bereit, die das aktuelle <see cref="T:System.Object" /> darstellt.
        /// </summary>
        /// <returns>
        /// Eine <see cref="T:System.String" />, die das aktuelle <see cref="T:System.Object" /> darstellt.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture keeps the text independent of the current culture. A record with
            // Number "A-100" prints as "CaseFileXml;Number=A-100", and a null Number leaves the
            // text after the equals sign empty. GetType().Name reports the runtime type, so a
            // subclass shows its own name.
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1}", GetType().Name, Number);
        }
    }   
}
