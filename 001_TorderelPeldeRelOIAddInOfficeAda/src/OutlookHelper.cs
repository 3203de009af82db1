/*
 * Helpers for Outlook items reached late bound: whether an item carries a named user property, and
 * whether it is an item the DMS has filed (it carries the DOCID user property the office
 * integration writes when it archives a mail).
 */
using System;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    internal static class OutlookHelper
    {
        internal static bool IsUserPropertyPresent(object item, string propertyName)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "NO Outlook-item given!");
            }
            dynamic userProperty = ((dynamic)item).UserProperties.Find(propertyName, Type.Missing);
            return userProperty != null;
        }

        internal static bool IsDmsOutlookItem(object item)
        {
            return IsUserPropertyPresent(item, "DOCID");
        }
    }
}
