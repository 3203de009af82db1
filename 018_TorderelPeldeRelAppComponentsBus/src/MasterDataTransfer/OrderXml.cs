/*
 * Copies an order's transferred fields into one flat object that XmlSerializer can write, for the
 * bulk save of orders. Element names are the order's property names; a referenced cost centre,
 * branch, subject group, company or client is written with its Guid, identifier, number and name
 * under the prefixed names, the columns the order's row carries for it.
 */
using System;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// The constructor that takes an order fills the properties from it in one pass, and each
    /// property is assigned independently of the others. The parameterless constructor leaves every
    /// property at its default, which gives XmlSerializer the public parameterless constructor it
    /// needs to create instances.
    /// </summary>
    public class OrderXml
    {
        /// <summary>
        /// XmlSerializer creates instances through this constructor. Because it sets nothing, the
        /// strings and CreationDate stay null and the int properties stay 0.
        /// </summary>
        public OrderXml()
        {
        }

        public OrderXml(IOrder order)
        {
            // A null order yields the same empty object as the parameterless constructor instead
            // of an exception.
            if (order == null)
                return;

            StateOfSettlement = order.StateOfSettlement;
            StateOfOrder = order.StateOfOrder;
            YearNumber = order.YearNumber;
            TypeGroup = order.TypeGroup;
            Name = order.Name;
            ResponsibleEmployee = order.ResponsibleEmployee;
            AssessmentYear = order.AssessmentYear;
            FiscalYear = order.FiscalYear;
            TypeGroupName = order.TypeGroupName;
            Type = order.Type;
            TypeName = order.TypeName;
            PartnerName = order.PartnerName;
            PartnerNumber = order.PartnerNumber;
            CaseFileCurrentNumber = order.CaseFileCurrentNumber;
            Guid = order.Guid;
            CreationDate = order.CreationDate;
            PartnerId = order.PartnerId;
            SysIndexState = order.SysIndexState;
            // Each referenced object is read only when it is present. A missing cost centre leaves
            // its four properties at null, and the same holds for the branch, subject group and
            // client.
            if (order.CostCentre != null)
            {
                CostCentreGuid = order.CostCentre.Guid;
                CostCentreIdentifier = order.CostCentre.Identifier;
                CostCentreNumber = order.CostCentre.Number;
                CostCentreName = order.CostCentre.Name;
            }

            if (order.Branch != null)
            {
                BranchGuid = order.Branch.Guid;
                BranchIdentifier = order.Branch.Identifier;
                BranchNumber = order.Branch.Number;
                BranchName = order.Branch.Name;
            }

            if (order.SubjectGroup != null)
            {
                SubjectGroupGuid = order.SubjectGroup.Guid;
                SubjectGroupIdentifier = order.SubjectGroup.Identifier;
                SubjectGroupNumber = order.SubjectGroup.Number;
                SubjectGroupName = order.SubjectGroup.Name;
            }

            // A missing company leaves CompanyIdentifier at 0 rather than null, because that
            // property is an int.
            if (order.Company != null)
            {
                CompanyGuid = order.Company.Guid;
                CompanyIdentifier = order.Company.Identifier;
                CompanyNumber = order.Company.Number;
                CompanyName = order.Company.Name;
            }

            if (order.Client != null)
            {
                ClientGuid = order.Client.Guid;
                ClientIdentifier = order.Client.Identifier;
                ClientNumber = order.Client.Number;
                ClientName = order.Client.Name;
            }
        }

        /// <summary>
        /// XmlSerializer writes only public read/write properties, so each property here keeps its
        /// public setter; without one, that element would drop out of the output.
        /// </summary>
        public string StateOfSettlement { get; set; }

        public string StateOfOrder { get; set; }

        public string YearNumber { get; set; }

        public string TypeGroup { get; set; }

        public string Name { get; set; }

        public string ResponsibleEmployee { get; set; }

        public string AssessmentYear { get; set; }

        public string FiscalYear { get; set; }

        public string TypeGroupName { get; set; }

        public string Type { get; set; }

        public string TypeName { get; set; }

        public string PartnerName { get; set; }

        public string PartnerNumber { get; set; }

        public string CaseFileCurrentNumber { get; set; }

        public string Guid { get; set; }

        /// <summary>
        /// This property is nullable, so an order without a creation date keeps null here rather
        /// than DateTime.MinValue.
        /// </summary>
        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// PartnerId and SysIndexState read 0 both when the order holds 0 and when no order was
        /// given, so a 0 alone does not tell the two cases apart.
        /// </summary>
        public int PartnerId { get; set; }

        public int SysIndexState { get; set; }

        /// <summary>
        /// Each reference group is filled from a single object, so its Guid, Identifier, Number and
        /// Name are either all copied or all left at their defaults.
        /// </summary>
        public string CostCentreGuid { get; set; }

        public string CostCentreIdentifier { get; set; }

        public string CostCentreNumber { get; set; }

        public string CostCentreName { get; set; }

        public string BranchGuid { get; set; }

        public string BranchIdentifier { get; set; }

        public string BranchNumber { get; set; }

        public string BranchName { get; set; }

        public string SubjectGroupGuid { get; set; }

        public string SubjectGroupIdentifier { get; set; }

        public string SubjectGroupNumber { get; set; }

        public string SubjectGroupName { get; set; }

        public string CompanyGuid { get; set; }

        /// <summary>
        /// This is the only int among the reference identifiers; the other groups keep their
        /// identifiers as strings.
        /// </summary>
        public int CompanyIdentifier { get; set; }

        public string CompanyNumber { get; set; }

        public string CompanyName { get; set; }

        public string ClientGuid { get; set; }

        public string ClientIdentifier { get; set; }

        public string ClientNumber { get; set; }

        public string ClientName { get; set; }
    }
}
