/*
 * Disposable recording scope that accepts a return value and formatted information messages while
 * it is open.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    using System;

    public interface IRecorderScope : IDisposable
    {
        void SetScopeReturnValue(Object returnValue);

        void RecordInformation(String text, params Object[] arguments);
    }
}
