/*
 * Recorder environments as distinct flag bits that combine; for example, Dfl|Base is 0x03.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation
{
    using System;

    [Flags]
    public enum RecorderEnvironment
    {
        None              = 0x00,
        Dfl               = 0x01,
        Base              = 0x02,
        OfficeIntegration = 0x04,
        Client            = 0x08
    }
}
