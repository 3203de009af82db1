// Stand-in for Torderel.Framework (diagnostics): the detail levels a trace line is written at.
namespace Torderel.Framework.Diagnostics
{
    public enum Level
    {
        None = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        Information = 3,
        Basic = 4,
        Activity = 5,
        Api = 6,
        Client = 6,
        Interface = 6,
        Flow = 7,
        FlowControl = 7,
        Function = 8,
        Method = 8,
        MethodScope = 8,
        L3 = 8,
        Detail = 9,
        Extended = 9,
        FullInfo = 9,
        Trace = 10,
        Debug = 10,
        Verbose = 11,
        DebugVerbose = 12
    }
}
