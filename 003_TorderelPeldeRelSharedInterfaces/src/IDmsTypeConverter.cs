/*
 * Converts an instance either between compile-time source and result types or to a Type given at
 * runtime.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    public interface IDmsTypeConverter
    {
        TResult ConvertTo<TSource, TResult>(TSource instance);

        object ConvertTo(object sourceInstance, Type destination);
    }
}
