// Stand-in for Torderel.Framework (smart parts): creates smart parts (views) of a type for a work item.
using System;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartManager
    {
        object AddNewSmartPart(string id, Type smartPartType, WorkItem workItem);
    }
}
