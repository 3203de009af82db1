// Stand-in for Torderel.Framework (smart parts): a smart part that describes how it wants to be shown.
using System;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }
}
