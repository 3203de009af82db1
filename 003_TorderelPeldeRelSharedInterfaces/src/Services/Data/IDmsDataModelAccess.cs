/*
 * Reads the DTOs of one data-model table that satisfy every given filter.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public interface IDmsDataModelAccess<TDto> where TDto : class
    {
        IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filters);

        TDto ReadSingle(params Expression<Func<TDto, bool>>[] filters);
    }
}
