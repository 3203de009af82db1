/*
 * Declares what the extended tracing work item gives its view: the editable list of traced
 * components, default values for the enabled flag, trace level and exception tracing, and whether
 * advanced mode is active, plus calls to mark pending changes and to reset the tracing settings.
 */
using System.Collections.Generic;

using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces
{
    public interface IExtendedTracingWorkItem
    {
        /// <summary>
        /// Fields of Tracing Settings that can be viewed and edited
        /// </summary>
        IList<ExtendedTracingComponentItem> TracingComponents { get; }

        bool DefaultTraceEnabled { get; }

        string DefaultTraceLevel { get; }

        bool DefaultExceptionTraceEnabled { get; }

        /// <summary>
        /// Gets a value to indicate if the Advanced Mode is active.
        /// </summary>
        bool IsAdvancedModeActive { get; }

        void SetDirty();

        void ResetTracings();
    }
}
