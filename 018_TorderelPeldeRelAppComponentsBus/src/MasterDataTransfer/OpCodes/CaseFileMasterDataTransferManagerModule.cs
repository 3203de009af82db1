/*
 * Holds the trace codes for copying case files and their references into the DMS, numbered in name order from 1.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.OpCodes
{
    using AppComponents.PrivateInterface.MasterDataTransfer.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Twenty-five codes are built by Create when the type is first used. They share the domain,
    /// the value 9, the inherited COMPONENT and this MODULE, and differ only in the number. Names
    /// such as ExecuteMasterDataTransfer and SetRelevantData recur in the other transfer modules,
    /// and ExecuteMasterDataTransfer even takes 2 in each of them. Only MODULE keeps these codes
    /// apart from those.
    /// </summary>
    public sealed class CaseFileMasterDataTransferManagerModule : MasterDataTransferComponent
    {
        private const Module MODULE = Module.BusinessCaseFileMasterDataTransferManager;

        /// <summary>
        /// The tags parameter defaults to OPCodeTags.None, and none of the fields below passes one,
        /// so every code of this class carries no tags.
        /// </summary>
        static private OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.F3Developing, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        #region OPCodes

        /// <summary>
        /// The numbers run from 1 to 25 without gaps. A code appended after
        /// TransferSpecificCaseFiles would take 26, while inserting a name at its place in name
        /// order would mean changing the literals of all codes after it.
        /// </summary>
        public static readonly OPCode CaseFileListToXml = Create(1);

        public static readonly OPCode ExecuteMasterDataTransfer = Create(2);

        public static readonly OPCode GetAverageCaseFilePackageSize = Create(3);

        public static readonly OPCode GetCaseFileByNumberWithGuids = Create(4);

        public static readonly OPCode GetTransSingleCompanyFields = Create(5);

        public static readonly OPCode PackageSizeXml = Create(6);

        public static readonly OPCode RefreshRelationToCaseFile = Create(7);

        public static readonly OPCode RefreshRelationToCaseFiles = Create(8);

        public static readonly OPCode SaveCaseFileAndCaseFileReferenceToDms = Create(9);

        public static readonly OPCode SaveCaseFilePackageAsXml = Create(10);

        public static readonly OPCode SaveCaseFileReferenceToDms = Create(11);

        public static readonly OPCode SaveCaseFileToDms = Create(12);

        public static readonly OPCode SetCaseFileSyncDate = Create(13);

        public static readonly OPCode SetPropertyTransAllCaseFilesOk = Create(14);

        public static readonly OPCode SetRelevantData = Create(15);

        public static readonly OPCode SetRelevantDataToCaseFileReference = Create(16);

        public static readonly OPCode TranserReferencedDataFromPackage = Create(17);

        public static readonly OPCode TransferAllCaseFileFilterActiveCaseFile = Create(18);

        public static readonly OPCode TransferAllCaseFiles = Create(19);

        public static readonly OPCode TransferCaseFileAsXml = Create(20);

        public static readonly OPCode TransferCaseFiles = Create(21);

        public static readonly OPCode TransferChangedCaseFiles = Create(22);

        public static readonly OPCode TransferMultipleCaseFile = Create(23);

        public static readonly OPCode TransferSingleCaseFile = Create(24);

        public static readonly OPCode TransferSpecificCaseFiles = Create(25);
        #endregion
    }
}
