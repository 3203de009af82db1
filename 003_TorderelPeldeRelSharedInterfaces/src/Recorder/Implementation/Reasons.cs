/*
 * Independent flag bits that RecorderScope masks one at a time; for example, 0x05 selects
 * Performance and LiveRecording.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    using System;

    [Flags]
    public enum Reasons
    {
        None = 0x00,
        Performance = 0x01,
        Diagnostic = 0x02,
        LiveRecording = 0x04,
        Error = 0x08
    }
}
