/*
 * RecorderEnvironmentScope drives this contract. GetScopeObject creates a native scope object,
 * BeginScope and EndScope bracket the work with it, and SetScopeReturnValue records a result
 * against it. Trace writes a message or an exception at a RecordLevel, and the configuration
 * argument receives the scope's trace category.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing
{
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using System;

    public interface IEnvironmentTraceAdapter
    {
        IDisposable GetScopeObject(String text, String configuration, Object traceInstance, params Object[] arguments);

        void BeginScope(IDisposable nativeScopeObject, String text, String configuration, Object[] parameters);

        void EndScope(IDisposable nativeScopeObject, String configuration, Object[] parameters);

        void Trace(RecordLevel recordLevel, String configuration, String text, params Object[] arguments);

        void Trace(RecordLevel recordLevel, String configuration, Exception exception);

        void SetScopeReturnValue(IDisposable nativeScopeObject, Object resultValue);
    }
}
