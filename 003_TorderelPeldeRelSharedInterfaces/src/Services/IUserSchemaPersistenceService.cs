/*
 * Reads the users of the DMS data model (XSUSR_Schema).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using System;
    using System.Linq.Expressions;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IUserSchemaPersistenceService
    {
        IUserSchema GetUser(Expression<Func<IUserSchema, bool>> filter);
    }
}
