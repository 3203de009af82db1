/*
 * Fixed keys that name the form configurations for each kind of index data and for each company
 * area, all written as upper-case GUID strings. Because they are const, their values are built
 * into every assembly that uses them, so a changed value only reaches callers after those callers
 * are recompiled.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class MaskConfigurationKeys
    {
        #region Constants

        public const string IndexDataForTaxclient = "1A265069-780F-4188-AF17-4CE94E55F24D";

        public const string IndexDataForLawfile = "AA8FB99E-A10C-4E3E-919C-84707893D2BA";
        
        public const string IndexDataForRecord = "47E48599-644A-4518-AE8A-1D7A999B9FC5";

        public const string IndexDataForCompany = "26AA060A-5AAD-4FEE-B164-00D5A198FCFB";

        public const string IndexDataForAssociation = "2253C8D1-5D34-4D60-8B7D-E2E1FEB7F358";

        public const string IndexDataAssociationMultiIndexData = "77A76C7B-1BDF-4C1C-AB0A-68E288BD3FB2";

        public const string IndexDataCompanyAccounting = "445F473F-26E8-4BAA-8BE4-77D72B67C7B0";

        public const string IndexDataCompanyControlProcess = "D35204DC-FE7E-4378-9F1F-9D72E282BB8D";

        public const string IndexDataCompanyHumanResources = "607044F6-C03D-40AA-B31D-A008BB1CFFB7";

        public const string IndexDataCompanyContracts = "72D22FEA-B169-464B-ACC3-7FC3CFA04D8F";

        public const string IndexDataCompanyProducts = "3FB12EB6-A82D-4F05-A7BE-4AEC9E43AE40";

        public const string IndexDataCompanyOrderRecords = "2B0C1659-0547-4CF1-9F09-13E0484FEC53";

        public const string IndexDataCompanyOrderManagement = "6B8AFEDF-E3AF-4E85-B4B5-ABBB63907843";

        public const string IndexDataCompanyOrderProcessing = "0A95A4A2-836C-4137-9982-43B6CFF40337";

        /// <summary>
        /// Custom fields is the one key whose name ties it to no taxclient, lawfile, record,
        /// company or association form.
        /// </summary>
        public const string IndexDataCustomFields = "3C001A26-BB35-4E79-92D4-B46E2F60D5D5";

        #endregion Constants
    }
}
