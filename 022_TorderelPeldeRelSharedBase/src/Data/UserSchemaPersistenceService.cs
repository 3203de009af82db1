/*
 * Reads the users of the archive (XSUSR_Schema).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IUserSchemaPersistenceService. It is read-only over the XSUSR_Schema
    /// access.
    /// </summary>
    [DmsService(typeof(IUserSchemaPersistenceService))]
    public sealed class UserSchemaPersistenceService : IUserSchemaPersistenceService
    {
        private readonly DmsDataModelAccess<IUserSchema> _users = new DmsDataModelAccess<IUserSchema>();

        /// <summary>
        /// The filter goes to ReadSingle. EnvironmentService uses this to find the signed-in user
        /// by login name.
        /// </summary>
        public IUserSchema GetUser(Expression<Func<IUserSchema, bool>> filter)
        {
            return _users.ReadSingle(filter);
        }
    }
}
