/*
 * Placeholder IPrioritaet whose ID and Description return empty strings; it has no setters and no
 * fields, so any instance can stand in where a priority object is required but none is set.
 */
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Public and unsealed; it does not implement IIdentifier, so its ID is read-only.
    /// </summary>
    public class EmptyPriority : IPrioritaet
    {

        #region IPrioritaet Member

        /// <summary>
        /// Priority ID
        /// </summary>
        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Name of priority
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion IPrioritaet Member
    }
}
