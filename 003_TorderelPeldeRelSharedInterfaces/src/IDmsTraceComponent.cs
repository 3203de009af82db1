namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    /// <summary>
    /// Universal trace component capable of writing trace information to different listeners
    /// </summary>
    /// <version>1.0</version>
    public interface IDmsTraceComponent : IDmsProtocolComponent, IDisposable
    {
        /// <summary>
        /// Initializes a trace component
        /// </summary>
        /// <param name="applicationName">Name of the calling application</param>
        /// <param name="componentId">A unique n component id</param>
        /// <version>1.0</version>
        void InitializeTrace(string applicationName, string componentId);

        /// <summary>
        /// Initializes a trace component
        /// </summary>
        /// <param name="applicationName">Name of the calling application</param>
        /// <param name="componentId">A unique n component id</param>
        /// <param name="append">Whether to append to an existing protocol or not</param>
        /// <param name="rolloverOptions">Provides the roll-over configuration of the trace file. Null means roll-over disabled</param>
        /// <version>1.0</version>
        void InitializeTrace(string applicationName, string componentId, bool append, DmsTraceRolloverOptions rolloverOptions = null);

        /// <summary>
        /// Terminates a trace
        /// </summary>
        /// <version>1.0</version>
        void TerminateTrace();

        /// <summary>
        /// Writes a piece of text to the protocol according to trace level
        /// </summary>
        /// <param name="level">The target level</param>
        /// <param name="text">The content</param>
        /// <param name="arguments">Variable number of arguments to be processed in case a format item found in <cref>text</cref></param>
        /// <version>1.0</version>
        void Trace(DmsTraceLevel level, string text, params object[] arguments);
    }
}
