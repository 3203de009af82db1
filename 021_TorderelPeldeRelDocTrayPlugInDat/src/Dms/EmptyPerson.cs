/*
 * Blank IPerson and IIdentifier implementation in which ShortID, Description, Street, Location and
 * DateDeleted all return empty strings, so callers can hold a person reference with no address and
 * no deletion timestamp.
 */
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.ServiceModel;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// represents a not fullfilled interface
    /// </summary>
    public sealed class EmptyPerson : IPerson, IIdentifier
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
            // The ID setter discards its argument, so the instance never holds an identifier.
            set { }
        }
        #endregion IIdentifier Member

        #region IPerson Member

        /// <summary>
        /// code
        /// </summary>
        public string ShortID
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
        /// street
        /// </summary>
        public string Street
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// location
        /// </summary>
        public string Location
        {
            get
            {
                return string.Empty;
            }
        }        

        /// <summary>
        /// Zeitdatum des Löschen-Kennzeichens
        /// </summary>
        public string DateDeleted
        {
            // DateDeleted is typed as string, so the absent deletion timestamp is an empty string,
            // not a DateTime default.
            get
            {
                return string.Empty;
            }
        }
        #endregion  
    }
}
