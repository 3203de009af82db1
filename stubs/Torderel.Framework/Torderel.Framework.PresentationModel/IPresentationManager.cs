// Stand-in for Torderel.Framework (presentation model): the presentations of an application, by key.
using System.Collections.Generic;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public interface IPresentationManager
    {
        IEnumerable<IPresentation> Presentations { get; }

        IPresentation GetPresentation(string key, WorkItem workItem);

        void UpdatePresentations(string resourceName);
    }
}
