// Stand-in for Torderel.Framework (smart parts): the info provider component of a view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    /// <summary>
    /// Holds the smart part infos of a view and hands out the one of a requested type.
    /// </summary>
    public class SmartPartInfoProvider : Component, ISmartPartInfoProvider
    {
        public SmartPartInfoProvider()
        {
        }

        public SmartPartInfoProvider(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public IList<ISmartPartInfo> Items { get; } = new List<ISmartPartInfo>();

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return Items.FirstOrDefault(i => smartPartInfoType == null || smartPartInfoType.IsInstanceOfType(i));
        }
    }
}
