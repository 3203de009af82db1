// Stand-in for Torderel.Framework (diagnostics): the trace levels of program flow.
namespace Torderel.Framework.Diagnostics
{
    public static class FlowLevels
    {
        public const Level InternalFlowControl = Level.FlowControl;

        public const Level VisibleUserInterface = Level.Interface;
    }
}
