/*
 * Keeps the current report list model for other services to share, and Reset drops it by setting
 * it back to null.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
	[Service(typeof(IDmsReportListStateHandler))]
	public sealed class DmsReportListStateHandler : DmsBaseMicropartService, IDmsReportListStateHandler
	{
		#region Methods

		/// <summary><see cref="IDmsReportListStateHandler.ReportListModel"/></summary>
		public IDmsReportListModel ReportListModel { get; set; }

		/// <summary><see cref="IDmsReportListStateHandler.Reset"/></summary>
		public void Reset()
		{
			// Readers of ReportListModel get null until a new model is assigned.
			ReportListModel = null;
		}

		#endregion

	}
}
