/*
 * Plain data holder for one component's tracing state: display name, component number, log path
 * and trace level, plus flags for active tracing, an existing log path and first-chance
 * exceptions. It has no behavior of its own.
 */
namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business
{
    public class ExtendedTracingComponentItem
    {
        #region Properties

        public string DisplayName { get; set; }
        public string ComponentNumber { get; set; }
        public string LogPath { get; set; }
        public string TraceLevel { get; set; }
        public bool IsTraceActive { get; set; }
        public bool IsLogPathExists { get; set; }
        public bool IsFirstChanceExpActive { get; set; }
        public bool IsFirstChanceExpAvaiable { get; set; }

        #endregion

        #region Constructor

        public ExtendedTracingComponentItem()
        {
        }

        #endregion
    }
}
