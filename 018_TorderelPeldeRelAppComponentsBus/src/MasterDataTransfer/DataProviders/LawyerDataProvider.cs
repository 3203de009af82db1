/*
 * Reads the lawyer data from the master-data service: case files (records "CaseFile", active
 * unless CastOff is set, changed at their Changed time), clerks (records "Clerk") and units
 * (records "Unit"). Case files are handed out in packages of the requested size.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Linq;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.Core;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Registered as the ILawyerDataProvider service. All reads go through MasterDataSource, and
    /// readers and lists hold fully loaded data.
    /// </summary>
    [Service(typeof(ILawyerDataProvider))]
    public sealed class LawyerDataProvider : ILawyerDataProvider
    {
        public ICaseFile GetCaseFileFilterSpecificCaseFileByGuid(string caseFileGuid)
        {
            return CaseFiles(MasterDataSource.Filter("Guid", caseFileGuid)).FirstOrDefault();
        }

        public ICaseFile GetCaseFileFilterSpecificCaseFileByRegisterNr(string registerNumber)
        {
            // Matches the CaseFileReferenceRegisterNumber attribute, which Fill stores as
            // RegisterNumber on the case file's CaseFileReference object. Returns null when
            // nothing matches.
            return CaseFiles(MasterDataSource.Filter("CaseFileReferenceRegisterNumber", registerNumber)).FirstOrDefault();
        }

        public ICaseFilePackageReader GetCaseFilesAllAsPackages(int packageSize, CancellationToken cancellationToken)
        {
            // All case files are loaded first; the reader only splits that list into packages.
            return new CaseFilePackageReader(CaseFiles(null), packageSize, cancellationToken);
        }

        public ICaseFilePackageReader GetCaseFilesFilterActiveCaseFilesAsPackages(int packageSize, CancellationToken cancellationToken)
        {
            // A case file counts as active when CastOff is null or empty. The test runs in memory
            // after every case file has been read.
            return new CaseFilePackageReader(CaseFiles(null).Where(caseFile => string.IsNullOrEmpty(caseFile.CastOff)).ToList(), packageSize, cancellationToken);
        }

        public ICaseFilePackageReader GetCaseFilesFilterChangedCaseFilesAsPackages(DateTime? changedSince, int packageSize, CancellationToken cancellationToken)
        {
            // The test runs on the raw records before they are converted. A null changedSince
            // keeps every record, and a record whose Changed cannot be parsed counts as
            // DateTime.MaxValue, so it is kept for any earlier cutoff.
            var changed = MasterDataSource.Records("CaseFile").Where(record => changedSince == null || Changed(record) > changedSince.Value);
            return new CaseFilePackageReader(changed.Select(MasterDataSource.Dto<ICaseFile>).ToList(), packageSize, cancellationToken);
        }

        public IEnumerable<ICaseFile> GetCaseFilesHavingGuids(IEnumerable<Guid> caseFileGuids, CancellationToken cancellationToken)
        {
            // A null list counts as empty and duplicates collapse. Each case file's Guid text is
            // parsed with new Guid for the lookup.
            var guids = new HashSet<Guid>(caseFileGuids ?? new Guid[0]);
            return CaseFiles(null).Where(caseFile => guids.Contains(new Guid(caseFile.Guid))).ToList();
        }

        public IEnumerable<IClerk> GetAllClerks(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, CancellationToken cancellationToken)
        {
            return Clerks(null);
        }

        public IClerk GetClerkByGuid(FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clerkGuid)
        {
            return Clerks(MasterDataSource.Filter("Guid", clerkGuid)).FirstOrDefault();
        }

        public IUnit GetUnitByNumber(int unitNumber)
        {
            // The integer is sent as invariant text, so unit 7 gives WHERE Number='7'. Returns
            // null when no unit matches.
            return MasterDataSource.Records("Unit", MasterDataSource.Filter("Number", unitNumber)).Select(MasterDataSource.Dto<IUnit>).FirstOrDefault();
        }

        public IEnumerable<IUnit> GetAllUnits(CancellationToken cancellationToken)
        {
            return MasterDataSource.Records("Unit").Select(MasterDataSource.Dto<IUnit>).ToList();
        }

        internal static DateTime Changed(XElement record)
        {
            DateTime changed;
            // OrderDataProvider also uses this for its changed-orders filter. A missing or
            // unreadable Changed value gives DateTime.MaxValue, which treats the record as changed
            // after any earlier cutoff.
            return DateTime.TryParse((string)record.Attribute("Changed"), CultureInfo.InvariantCulture, DateTimeStyles.None, out changed) ? changed : DateTime.MaxValue;
        }

        private static IList<ICaseFile> CaseFiles(string filter)
        {
            return MasterDataSource.Records("CaseFile", filter).Select(MasterDataSource.Dto<ICaseFile>).ToList();
        }

        private static IList<IClerk> Clerks(string filter)
        {
            // Clerks are filled into the local Clerk class rather than a DMS data object. The
            // properties come from IClerk and the interfaces it extends.
            return MasterDataSource.Records("Clerk", filter).Select(record => (IClerk)MasterDataSource.Fill(new Clerk(), typeof(IClerk), record)).ToList();
        }

        /// <summary>
        /// A clerk of the master-data service; the DMS keeps no table of clerks, so it is read only
        /// and tracks its states in a set.
        /// </summary>
        private sealed class Clerk : IClerk
        {
            /// <summary>
            /// Holds the states set on this clerk; each state is present at most once.
            /// </summary>
            private readonly HashSet<AlterStates> _states = new HashSet<AlterStates>();

            public string Guid { get; set; }

            public int? Number { get; set; }

            public string Name { get; set; }

            public bool Modified
            {
                // A clerk reads as modified only after NotifyMethodInvocation or SetState has
                // added Updated, and again stops reading so after RemoveState or ClearAll.
                get { return HasState(AlterStates.Updated); }
            }

            public string GetParameterValue(string parameterKey)
            {
                // No key has a value; null is returned for every parameterKey.
                return null;
            }

            public void NotifyMethodInvocation(MethodInfo method, params object[] parameters)
            {
                // Any reported invocation, whatever the method or arguments, marks the clerk as
                // Updated.
                SetState(AlterStates.Updated);
            }

            public bool HasState(AlterStates alterState)
            {
                return _states.Contains(alterState);
            }

            public void SetState(AlterStates alterState)
            {
                _states.Add(alterState);
            }

            public void RemoveState(AlterStates alterState)
            {
                _states.Remove(alterState);
            }

            public void ClearAll()
            {
                _states.Clear();
            }
        }

        /// <summary>
        /// Hands out slices of an already loaded list in order. The position is kept in _next, so
        /// one reader should be walked by one caller at a time.
        /// </summary>
        private sealed class CaseFilePackageReader : ICaseFilePackageReader
        {
            private readonly IList<ICaseFile> _caseFiles;
            private readonly int _packageSize;
            private readonly CancellationToken _cancellationToken;
            private int _next;

            public CaseFilePackageReader(IList<ICaseFile> caseFiles, int packageSize, CancellationToken cancellationToken)
            {
                _caseFiles = caseFiles;
                // A size of zero or less becomes Count + 1, so the first package holds every case
                // file. For example, 40 files with size 0 give a single package of 40.
                _packageSize = packageSize > 0 ? packageSize : caseFiles.Count + 1;
                _cancellationToken = cancellationToken;
            }

            public int GetTotalCaseFileCount()
            {
                return _caseFiles.Count;
            }

            public int GetTotalCaseFileCountNo()
            {
                // Counts only case files whose CaseFileReference exists and has a non-empty
                // Number, so this can be smaller than GetTotalCaseFileCount.
                return _caseFiles.Count(caseFile => caseFile.CaseFileReference != null && !string.IsNullOrEmpty(caseFile.CaseFileReference.Number));
            }

            public IEnumerable<ICaseFile> GetFirstPackage()
            {
                _next = 0;
                // Resetting the position lets a caller start over from the first case file at any
                // time.
                return GetNextPackage();
            }

            public IEnumerable<ICaseFile> GetNextPackage()
            {
                // Null marks the end, both when the list is used up and once cancellation is
                // requested. An empty list returns null from the very first package.
                if (_next >= _caseFiles.Count || _cancellationToken.IsCancellationRequested)
                {
                    return null;
                }

                // With 250 case files and a size of 100, this returns 100, then 100, then 50, and
                // after that null.
                var package = _caseFiles.Skip(_next).Take(_packageSize).ToList();
                _next += package.Count;
                return package;
            }

            public void Dispose()
            {
            }
        }
    }
}
