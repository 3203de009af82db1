/*
 * Token names for the company business partner and for the invoice area, folder and register; each
 * invoice token also has a Pattern form.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Globals
{
    public static class Tokens
    {
        public static class Company
        {
            public const string BusinessPartner = "Dms.Company.BusinessPartner";

            /// <summary>
            /// A Pattern is its token in braces: Dms.Company.InvoiceArea becomes
            /// {Dms.Company.InvoiceArea}, so edit each pair together.
            /// </summary>
            public const string InvoiceArea = "Dms.Company.InvoiceArea";
            public const string InvoiceAreaPattern = "{Dms.Company.InvoiceArea}";

            public const string InvoiceFolder = "Dms.Company.InvoiceFolder";
            public const string InvoiceFolderPattern = "{Dms.Company.InvoiceFolder}";

            public const string InvoiceRegister = "Dms.Company.InvoiceRegister";
            public const string InvoiceRegisterPattern = "{Dms.Company.InvoiceRegister}";
        }
    }
}
