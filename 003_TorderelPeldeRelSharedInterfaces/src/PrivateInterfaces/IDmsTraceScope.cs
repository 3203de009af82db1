/*
 * A trace scope that ends when it is disposed.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    public interface IDmsTraceScope : IDisposable
    {
    }
}
