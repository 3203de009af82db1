/*
 * None and Information share 0, so both mean the same level.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    public enum RecordLevel
    {
        None = 0,
        Information = 0,
        Info = 0,
        Verbose = 1,
        Warning = 2,
        Error = 3
    }
}
