/*
 * Reads and writes the subject groups of the DMS data model (N_KZL_SACHGEBIET).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ISubjectGroupPersistenceService
    {
        ISubjectGroup GetSubjectGroup(Expression<Func<ISubjectGroup, bool>> filter);

        /// <summary>
        /// Like cost centres, subject groups are read by a string id or by a Guid.
        /// </summary>
        ISubjectGroup GetSubjectGroupById(string subjectGroupId);

        ISubjectGroup GetSubjectGroupByGuid(Guid subjectGroupGuid);

        void InsertSubjectGroup(ISubjectGroup subjectGroup);

        /// <summary>
        /// There is an Insert and a Save but no Update method, the same pair the cost centre
        /// service has.
        /// </summary>
        void SaveSubjectGroup(ISubjectGroup subjectGroup);
    }
}
