/*
 * Copies a client's transferred fields into one flat object that XmlSerializer can write, for the
 * bulk save of clients. Element names are the client's property names; a referenced company,
 * branch or subject group is written with its Guid, identifier, number and name under the prefixed
 * names (CompanyGuid, CompanyIdentifier ...), the columns the client's row carries for it.
 */
using System;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Fields are copied once, in the constructor, and the object keeps no link to the client
    /// afterwards. XmlSerializer requires a public parameterless constructor, which the empty
    /// constructor gives it. Every property is public and read-write, which is what the serializer
    /// needs to write and read it. A null client leaves every property at its default, and a
    /// missing company, branch or subject group leaves its four properties at their defaults: null
    /// for text, 0 for numbers.
    /// </summary>
    public class ClientXml
    {
        /// <summary>
        /// Leaves every property at its default; the serializer builds the object this way before
        /// it fills it.
        /// </summary>
        public ClientXml()
        {
        }

        public ClientXml(IClient client)
        {
            // A null client gives an object with all defaults instead of an exception.
            if (client == null)
                return;

            Guid = client.Guid;
            Number = client.Number;
            Name = client.Name;
            Group = client.Group;
            Street = client.Street;
            Zip = client.Zip;
            Location = client.Location;
            Email = client.Email;
            Fax = client.Fax;
            Status = client.Status;
            TaxNo = client.TaxNo;
            CompetenceMandateResponsibility = client.CompetenceMandateResponsibility;
            CompetenceAnnualAccounts = client.CompetenceAnnualAccounts;
            CompetenceAccounting = client.CompetenceAccounting;
            CompetenceWageAccounting = client.CompetenceWageAccounting;
            CompetenceTaxDeclaration = client.CompetenceTaxDeclaration;
            CompetenceTaxConsulting = client.CompetenceTaxConsulting;
            CompetenceNoticeAudit = client.CompetenceNoticeAudit;
            CompetenceAssetAccounting = client.CompetenceAssetAccounting;
            CompetenceBusinessCounselling = client.CompetenceBusinessCounselling;
            CompetenceLegalCounselling = client.CompetenceLegalCounselling;
            CompetenceNotarialTasks = client.CompetenceNotarialTasks;
            CompetenceFinancialAudit = client.CompetenceFinancialAudit;
            PartnerId = client.PartnerId;
            PartnerNo = client.PartnerNo;
            PartnerName = client.PartnerName;
            UstId = client.UstId;
            SysIndexState = client.SysIndexState;
            // The reference is flattened into four Company-prefixed values; the company object
            // itself is not kept.
            if (client.Company != null)
            {
                CompanyGuid = client.Company.Guid;
                CompanyIdentifier = client.Company.Identifier;
                CompanyNumber = client.Company.Number;
                CompanyName = client.Company.Name;
            }

            // Same flattening for the branch; without a branch its four properties stay null.
            if (client.Branch != null)
            {
                BranchGuid = client.Branch.Guid;
                BranchIdentifier = client.Branch.Identifier;
                BranchNumber = client.Branch.Number;
                BranchName = client.Branch.Name;
            }

            // Same flattening for the subject group; without one its four properties stay null.
            if (client.SubjectGroup != null)
            {
                SubjectGroupGuid = client.SubjectGroup.Guid;
                SubjectGroupIdentifier = client.SubjectGroup.Identifier;
                SubjectGroupNumber = client.SubjectGroup.Number;
                SubjectGroupName = client.SubjectGroup.Name;
            }
        }

        /// <summary>
        /// Held as text, exactly as the client gives it.
        /// </summary>
        public string Guid { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public string Street { get; set; }

        public string Zip { get; set; }

        public string Location { get; set; }

        public string Email { get; set; }

        public string Fax { get; set; }

        public string Status { get; set; }

        public string TaxNo { get; set; }

        public string CompetenceMandateResponsibility { get; set; }

        public string CompetenceAnnualAccounts { get; set; }

        public string CompetenceAccounting { get; set; }

        public string CompetenceWageAccounting { get; set; }

        public string CompetenceTaxDeclaration { get; set; }

        public string CompetenceTaxConsulting { get; set; }

        public string CompetenceNoticeAudit { get; set; }

        public string CompetenceAssetAccounting { get; set; }

        public string CompetenceBusinessCounselling { get; set; }

        public string CompetenceLegalCounselling { get; set; }

        public string CompetenceNotarialTasks { get; set; }

        public string CompetenceFinancialAudit { get; set; }

        /// <summary>
        /// PartnerId, PartnerNo and SysIndexState are numbers and read 0 when no client was given.
        /// </summary>
        public int PartnerId { get; set; }

        public int PartnerNo { get; set; }

        public string PartnerName { get; set; }

        public string UstId { get; set; }

        public int SysIndexState { get; set; }

        public string CompanyGuid { get; set; }

        /// <summary>
        /// The company identifier is a number, while the branch and subject group identifiers are
        /// text, matching the types the client's references give.
        /// </summary>
        public int CompanyIdentifier { get; set; }

        public string CompanyNumber { get; set; }

        public string CompanyName { get; set; }

        public string BranchGuid { get; set; }

        public string BranchIdentifier { get; set; }

        public string BranchNumber { get; set; }

        public string BranchName { get; set; }

        public string SubjectGroupGuid { get; set; }

        public string SubjectGroupIdentifier { get; set; }

        public string SubjectGroupNumber { get; set; }

        public string SubjectGroupName { get; set; }
    }
}
