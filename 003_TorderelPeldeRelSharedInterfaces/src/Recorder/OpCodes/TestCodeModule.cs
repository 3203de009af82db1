/*
 * Defines two operation codes for tracing from test code, one for a single traced action and one
 * for a method scope, under the test component and module TestCode.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public sealed class TestCodeModule : TestComponent
    {
        const TestComponent.Module MODULE = Module.TestCode;

        private static OPCode Create (int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DmsDomain.DOMAIN, (short)DmsDomain.Application.Dms, (short)COMPONENT, (short)MODULE, code, tags);
        }

        public static readonly OPCode SimpleTraceAction = Create(1);
        public static readonly OPCode MethodScopeTraceAction = Create(2);
    }
}
