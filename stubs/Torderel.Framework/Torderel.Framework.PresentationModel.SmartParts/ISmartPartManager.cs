// Stand-in for Torderel.Framework (smart parts): creates smart parts (views) for a work item.
using System;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartManager
    {
        ISmartPart AddNewSmartPart(string id, Type smartPartType, WorkItem workItem);

        ISmartPart AddNewSmartPart(string id, string smartPartKey, WorkItem workItem);

        TSmartPart AddNewSmartPart<TSmartPart>(string id, WorkItem workItem);

        void RemoveSmartPart(ISmartPart smartPart, WorkItem workItem);
    }
}
