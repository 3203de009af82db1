/*
 * Reads the lawyer data from the master-data source: case files, clerks and units.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Torderel.PeldeRel.AppComponents.Core;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Read-side contract over the lawyer data. A case file can be fetched on its own by GUID
    /// string or register number, or in bulk by a list of GUIDs. Larger sets come through a package
    /// reader that covers all, active or changed case files. Clerks and units can be fetched one at
    /// a time or all together. Bulk reads take a cancellation token, while single lookups do not.
    /// </summary>
    public interface ILawyerDataProvider
    {
        ICaseFile GetCaseFileFilterSpecificCaseFileByGuid(string caseFileGuid);

        ICaseFile GetCaseFileFilterSpecificCaseFileByRegisterNr(string registerNumber);

        /// <summary>
        /// The returned reader is IDisposable; the caller owns it and should dispose it once the
        /// packages have been read.
        /// </summary>
        ICaseFilePackageReader GetCaseFilesAllAsPackages(int packageSize, CancellationToken cancellationToken);

        ICaseFilePackageReader GetCaseFilesFilterActiveCaseFilesAsPackages(int packageSize, CancellationToken cancellationToken);

        /// <summary>
        /// changedSince is nullable, so a caller may pass no start time.
        /// </summary>
        ICaseFilePackageReader GetCaseFilesFilterChangedCaseFilesAsPackages(DateTime? changedSince, int packageSize, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the single lookup above, which takes a GUID string, this method takes Guid
        /// values.
        /// </summary>
        IEnumerable<ICaseFile> GetCaseFilesHavingGuids(IEnumerable<Guid> caseFileGuids, CancellationToken cancellationToken);

        IEnumerable<IClerk> GetAllClerks(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, CancellationToken cancellationToken);

        IClerk GetClerkByGuid(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clerkGuid);

        IUnit GetUnitByNumber(int unitNumber);

        IEnumerable<IUnit> GetAllUnits(CancellationToken cancellationToken);
    }
}
