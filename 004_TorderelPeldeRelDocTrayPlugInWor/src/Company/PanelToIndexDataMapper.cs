/*
 * Translates the name of an indexing mask panel into the index data fields that panel shows. Each
 * field is written as a view prefix and a property, such as IndexMask, AccountingView,
 * ContractsView or the order views. Most panels map to exactly one field, but the payment date
 * panel covers four fields and two employee panels share one. The mapping is a fixed switch with
 * no state, so callers can ask for any key in any order.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company
{
	internal class PanelToIndexDataMapper
	{
		/// <summary>
		/// Builds a new list on every call, so a caller may change the result without affecting
		/// later calls. Keys are compared by exact, case-sensitive string equality, and an unknown
		/// or null key gives an empty list rather than null.
		/// </summary>
		internal static List<string> GetIndexDataItems(string key)
		{
			switch (key)
			{
				case "panelDocumentInbound":
					return new List<string> { "IndexMask.DocumentInboundDate" };

				case "panelDocumentOutbound":
					return new List<string> { "IndexMask.DocumentOutboundDate" };

				case "panelCompany":
					return new List<string> { "IndexMask.Company" };

				case "panelBusinessPartnerType":
					return new List<string> { "IndexMask.BusinessPartnerType" };

				case "panelBusinessPartner":
					return new List<string> { "IndexMask.BusinessPartner" };

				case "panelArea":
					return new List<string> { "IndexMask.Area" };

				case "panelFolder":
					return new List<string> { "IndexMask.Folder" };

				case "panelRegister":
					return new List<string> { "IndexMask.Register" };

				case "panelTopic":
					return new List<string> { "IndexMask.Topic" };

				case "panelYearOfAssessment":
					return new List<string> { "IndexMask.YearOfAssessment" };

				case "panelMonthOfAssessment":
					return new List<string> { "IndexMask.MonthOfAssessment" };

				case "panelResponsible":
					return new List<string> { "IndexMask.Responsible" };

				case "panelNoticeEmployees":
					return new List<string> { "IndexMask.NoticeEmployees" };

				case "panelDocumentState":
					return new List<string> { "IndexMask.DocumentState" };

				case "panelReminderDate":
					return new List<string> { "IndexMask.ReminderDate" };

				case "panelNote":
					return new List<string> { "IndexMask.Note" };

				case "panelInvoiceNumber":
					return new List<string> { "AccountingView.InvoiceNumber" };

				case "panelInvoiceDate":
					return new List<string> { "AccountingView.InvoiceDate" };

				case "panelInvoiceAmount":
					return new List<string> { "AccountingView.InvoiceAmount" };

				// The payment date is held as a date, as a string and as a stored copy of each, so
				// this one panel returns four fields, all of which belong to the same panel.
				case "panelDateOfPayment":
					return new List<string> { "AccountingView.DateOfPaymentAsDate", 
						"AccountingView.DateOfPaymentAsString", 
						"AccountingView.StoreDateOfPaymentAsDate",
						"AccountingView.StoreDateOfPaymentAsString" };

				case "panelCostCenter":
					return new List<string> { "AccountingView.CostCenter" };

				case "panelCostUnit":
					return new List<string> { "AccountingView.CostUnit" };

				case "panelImpersonalAccount":
					return new List<string> { "AccountingView.ImpersonalAccount" };

				case "panelFibuAccount":
					return new List<string> { "AccountingView.FibuAccount" };

				// Both panel names lead to the same personnel number field, so either panel yields
				// one identical field name.
				case "panelEmployee":
				case "panelPersonalNumber":
					return new List<string> { "HumanResourcesView.PersonnelNumber" };

				case "panelContractNumber":
					return new List<string> { "ContractsView.ContractNumber" };

				case "panelContractStartDate":
					return new List<string> { "ContractsView.ContractStartDate" };

				case "panelContractEndDate":
					return new List<string> { "ContractsView.ContractEndDate" };

				case "panelContractState":
					return new List<string> { "ContractsView.ContractState" };

				case "panelContractPeriod":
					return new List<string> { "ContractsView.ContractPeriod" };

				case "panelContractReminder":
					return new List<string> { "ContractsView.ReminderUser" };

				case "panelArticleNumber":
					return new List<string> { "ProductsView.ProductNumber" };

				case "panelArticleName":
					return new List<string> { "ProductsView.ProductName" };

				case "panelRecordNumber":
					return new List<string> { "OrderRecordsView.RecordNumber" };

				case "panelRecordDate":
					return new List<string> { "OrderRecordsView.RecordDate" };

				case "panelOperation":
					return new List<string> { "OrderManagementView.Operation" };

				case "panelProject":
					return new List<string> { "OrderManagementView.Project" };

				case "panelOrderFile":
					return new List<string> { "OrderProcessingView.OrderFile" };

				// Callers must be ready for an empty list, because any panel name not listed here,
				// including a misspelled one, ends here.
				default:
					return new List<string>();
			}
		}
	}
}
