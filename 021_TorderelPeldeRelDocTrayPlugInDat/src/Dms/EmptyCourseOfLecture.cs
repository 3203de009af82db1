/*
 * Blank implementation of ILehrgang and IIdentifier whose ShortID, Year, Description and date
 * properties all return empty strings. Because DateFrom, DateTo and DateDeleted are strings, the
 * placeholder reports no validity range and no deactivation date rather than a minimum or maximum
 * date.
 */
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;
using System.Linq;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// represents a not fullfilled interface
    /// </summary>
    public sealed class EmptyCourseOfLecture : ILehrgang, IIdentifier
    {

        #region IIdentifier Member
        /// <summary>
        /// unique id
        /// </summary>
        public string ID
        {
            get
            {
                return string.Empty;
            }
            // Setting ID has no effect; the placeholder stays blank whatever is assigned.
            set { }
        }
        #endregion IIdentifier Member

        #region ILehrgang Member

        /// <summary>
        /// course shortid
        /// </summary>
        public string ShortID
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// year
        /// </summary>
        public string Year
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }               

        /// <summary>
        /// validity from
        /// </summary>
        public string DateFrom
        {
            // DateFrom and DateTo are both empty, so there are no validity bounds to compare
            // against.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// validity to
        /// </summary>
        public string DateTo
        {
            get
            {
                return string.Empty;
            }
        }       

        /// <summary>
        /// deactivated date
        /// </summary>
        public string DateDeleted
        {
            // An empty DateDeleted means the placeholder carries no deactivation date.
            get
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
