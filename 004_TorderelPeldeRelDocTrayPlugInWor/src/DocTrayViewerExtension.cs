/*
 * Offers the document viewer one live-OCR target, whose display text is read from the plug-in
 * resources, and turns recognised text sent back for that target into a global event.
 * GetLiveOcrTargets registers the target id, and ProcessLiveOcrResult compares against the same id
 * before raising NewOcrNoteAvailable through FireNewOcrNoteAvailable. The two id literals must
 * therefore stay equal, or results are silently dropped.
 */
using System;
using System.Collections.Generic;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework;
using Torderel.Framework.EventModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	[WorkItem(typeof(IDocTrayViewerExtension))]
	public class DocTrayViewerExtension : WorkItem, IDocTrayViewerExtension
	{
		private readonly Dictionary<string, string> ocrTargets = new Dictionary<string, string>();
		private Framework.ResourceDataModel.IResourceDataManager resourceDataManager;

		private Framework.ResourceDataModel.IResourceDataManager ResourceDataManager
		{
			get
			{
				// Resolved on first use and cached in the field, so the service lookup happens at
				// most once per instance.
				return resourceDataManager ?? (resourceDataManager = Services.Get<Framework.ResourceDataModel.IResourceDataManager>(true));
			}
		}

		public IDictionary<string, string> GetLiveOcrTargets()
		{
			ocrTargets["Torderel.PeldeRel.DocTrayPlugIn.ViewerExtension"] = ResourceDataManager.Get<string>("DocumentViewer.LiveOCR", "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
			return ocrTargets;
		}

		public void ProcessLiveOcrResult(String targetId, String content)
		{
			// Results for any other target id are ignored without a trace or event.
			if (targetId == "Torderel.PeldeRel.DocTrayPlugIn.ViewerExtension")
			{
				FireNewOcrNoteAvailable(content);
			}
		}

		[EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.NewOcrNoteAvailable", PublicationScope.Global)]
		public event EventHandler<DataEventArgs<string>> NewOcrNoteAvailable;

		private void FireNewOcrNoteAvailable(string content)
		{
			using (Framework.Diagnostics.Tracer.TraceMethod(Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
			{
				// Copying the delegate to a local keeps a subscriber that unsubscribes between the
				// null check and the call from causing a null invocation.
				var handler = NewOcrNoteAvailable;
				if (handler != null)
				{
					handler(this, new DataEventArgs<string>(content));
				}
			}
		}
	}
}
