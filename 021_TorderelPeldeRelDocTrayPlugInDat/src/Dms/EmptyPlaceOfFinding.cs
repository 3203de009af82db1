/*
 * Placeholder IFundstelle whose ID and Description always return empty strings, so a non-null
 * value can be held when none is set.
 */
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Does not implement IIdentifier; ID is read-only and there is nothing to assign.
    /// </summary>
    public class EmptyPlaceOfFinding : IFundstelle
    {
        /// <summary>
        /// This is a null place of finding.
        /// </summary>
        #region IFundstelle Member

        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion IFundstelle Member
    }
}
