/*
 * Holds the add-in's component id and declares a log-level enumeration.
 */
using Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties;
using Res = Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties.Resources;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    /// <summary class="code">
    /// <see cref="ThisAddin" /> global variables stored in separated file for readability.
    /// </summary>
    internal static class OiGlobals
    {
        /// <summary>
        /// Same literal the tracing adapter registers under; the exception handler reads its
        /// settings and opens its protocol with this id.
        /// </summary>
        internal const string OiComponentId = "K0000180";
    }


    /// <summary class="code">
    /// Log Levels
    /// </summary>
    internal enum OiLogLevelType
    {
        None = 0,
        Info = 1,
        User = 2,
        Warning = 3,
        MinorError = 4,
        MajorError = 5,
        NoLogging = 6,
    }
}
