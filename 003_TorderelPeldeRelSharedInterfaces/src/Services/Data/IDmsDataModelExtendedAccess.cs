/*
 * The extended form of a data-model access: a query whose result the caller goes on to count
 * or enumerate.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public interface IDmsDataModelExtendedAccess<TDto> where TDto : class
    {
        IEnumerable<TDto> QueryOperator(params Expression<Func<TDto, bool>>[] filters);
    }
}
