/*
 * Keys for company automation fields: invoice accounting values under Company.AccountingExtender,
 * and archive area, folder and sender under Company.ArchiveData. Const values are compiled into
 * the assemblies that use them, so a changed value reaches those assemblies only after they are
 * rebuilt.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Globals
{
    public static class AutomationFieldKeys
    {
        public static class Company
        {
            public const string InvoiceDate = "Company.AccountingExtender.InvoiceDate";
            public const string InvoiceNumber = "Company.AccountingExtender.InvoiceNumber";
            public const string InvoiceAmount = "Company.AccountingExtender.InvoiceAmount";
            /// <summary>
            /// The member name carries an Invoice prefix that the value lacks; the value ends in
            /// Company.AccountingExtender.AccountingKey.
            /// </summary>
            public const string InvoiceAccountingKey = "Company.AccountingExtender.AccountingKey";
            public const string InvoiceCostCenter = "Company.AccountingExtender.CostCenter";
            public const string InvoiceCostUnit = "Company.AccountingExtender.CostUnit";
            public const string InvoiceImpersonalAccount = "Company.AccountingExtender.ImpersonalAccount";
            public const string InvoiceVoucher1 = "Company.AccountingExtender.Voucher1";
            public const string InvoiceVoucher2 = "Company.AccountingExtender.Voucher2";
            public const string ArchiveArea = "Company.ArchiveData.Area";
            public const string ArchiveFolder = "Company.ArchiveData.Folder";
            public const string ArchiveSender = "Company.ArchiveData.Sender";
        }
    }
}
