/*
 * Copies an order's transferred fields into one flat object that XmlSerializer can write, for the
 * bulk save of orders. Element names are the order's property names; a referenced cost centre,
 * branch, subject group, company or client is written as its Guid under the prefixed name.
 */
using System;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    public class OrderXml
    {
        public OrderXml()
        {
        }

        public OrderXml(IOrder order)
        {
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
            CostCentreGuid = order.CostCentre != null ? order.CostCentre.Guid : null;
            BranchGuid = order.Branch != null ? order.Branch.Guid : null;
            SubjectGroupGuid = order.SubjectGroup != null ? order.SubjectGroup.Guid : null;
            CompanyGuid = order.Company != null ? order.Company.Guid : null;
            ClientGuid = order.Client != null ? order.Client.Guid : null;
        }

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

        public DateTime? CreationDate { get; set; }

        public int PartnerId { get; set; }

        public int SysIndexState { get; set; }

        public string CostCentreGuid { get; set; }

        public string BranchGuid { get; set; }

        public string SubjectGroupGuid { get; set; }

        public string CompanyGuid { get; set; }

        public string ClientGuid { get; set; }
    }
}
