/*
 * Declares what the settings work item gives its table view: the list of editable setting fields,
 * the loaded ProDiagConfiguration and the advanced-mode state, together with calls to mark unsaved
 * edits and to reset the configuration.
 */
using System.Collections.Generic;

using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces
{
    /// <summary>
    /// Contract of the WorkItem left side table presentation.
    /// </summary>
    public interface IOiConfigurationWorkItem
    {
        /// <summary>
        /// Fields of OiSettings
        /// </summary>
        IList<OiPropertyItem> OiSettingsFieldMap { get; }

        /// <summary>
        /// Gets the ProDiagConfiguration.
        /// </summary>
        ProDiagConfiguration Configuration { get; }

        /// <summary>
        /// Gets a value to indicate if the Advanced Mode is checked.
        /// </summary>
        bool IsAdvancedMode { get; }

        /// <summary>
        /// SetDirty marks the settings as having pending changes; ResetConfiguration resets them.
        /// </summary>
        void SetDirty();
        void ResetConfiguration();

    }
}
