/*
 * Reads and writes the subject groups (N_KZL_SACHGEBIET) of the companies; saving updates the row or adds it.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the ISubjectGroupPersistenceService over the N_KZL_SACHGEBIET access. Groups
    /// can be found by a filter, by identifier or by Guid.
    /// </summary>
    [DmsService(typeof(ISubjectGroupPersistenceService))]
    public sealed class SubjectGroupPersistenceService : ISubjectGroupPersistenceService
    {
        private readonly DmsDataModelAccess<ISubjectGroup> _subjectGroups = new DmsDataModelAccess<ISubjectGroup>();

        public ISubjectGroup GetSubjectGroup(Expression<Func<ISubjectGroup, bool>> filter)
        {
            return _subjectGroups.ReadSingle(filter);
        }

        /// <summary>
        /// Searches the Identifier column, not the Guid. It returns the first match, or null when
        /// there is none.
        /// </summary>
        public ISubjectGroup GetSubjectGroupById(string subjectGroupId)
        {
            return _subjectGroups.ReadWhere(_subjectGroups.Column("Identifier"), subjectGroupId).FirstOrDefault();
        }

        /// <summary>
        /// The Guid lookup goes through ReadByGuid instead of a column search.
        /// </summary>
        public ISubjectGroup GetSubjectGroupByGuid(Guid subjectGroupGuid)
        {
            return _subjectGroups.ReadByGuid(subjectGroupGuid);
        }

        public void InsertSubjectGroup(ISubjectGroup subjectGroup)
        {
            _subjectGroups.Insert(subjectGroup);
        }

        /// <summary>
        /// Unlike InsertSubjectGroup, this suits a caller that does not know whether the group is
        /// already stored.
        /// </summary>
        public void SaveSubjectGroup(ISubjectGroup subjectGroup)
        {
            _subjectGroups.Save(subjectGroup);
        }
    }
}
