/*
 * Keeps the string keys for the two diagnostics work items and their smart parts in one place, so
 * each registration and later lookup uses exactly the same name.
 */
namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics
{
    /// <summary>
    /// Summary for class Globals
    /// </summary>
    internal static class Globals
    {
        #region WorkItemKeys
        /// <summary>
        /// Each work item key here has a matching smart part key of the same member name below.
        /// </summary>
        internal static class WorkItemKeys
        {
            internal const string OiConfiguration = "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.OiConfigurationWorkItem";
            internal const string ExtendedTracings = "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.ExtendedTracingsWorkItem";
        }
        #endregion

        #region SmartPartKeys
        /// <summary>
        /// Smart part keys, one for each work item key above.
        /// </summary>
        internal static class SmartPartKeys
        {
            internal const string OiConfiguration = "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.OiConfigurationSmartPart";
            internal const string ExtendedTracings = "Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.ExtendedTracingsSmartPart";
        }
        #endregion
    }
}
