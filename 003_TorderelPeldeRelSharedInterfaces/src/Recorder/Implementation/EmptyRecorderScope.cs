/*
 * Provides a scope that ignores return values, information text and disposal, for use wherever
 * nothing should be recorded.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    internal struct EmptyRecorderScope : IRecorderScope
    {
        public void SetScopeReturnValue (object returnValue) { }
        public void RecordInformation (string text, params object[] arguments) { }
        public void Dispose () { }
    }
}
