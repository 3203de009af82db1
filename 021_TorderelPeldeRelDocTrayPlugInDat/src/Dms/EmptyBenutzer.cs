/*
 * Placeholder for IBenutzer and IIdentifier whose properties all return empty strings, so a user
 * reference can be passed around when no user is set.
 */

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    internal class EmptyBenutzer : IBenutzer,IIdentifier
    {
        #region IBenutzer Member

        public string LogInName
        {
            get {
                return string.Empty;
            }
        }

        public string Longname
        {
            get
            {
                return string.Empty;
            }
        }

        public string Shortname
        {
            get
            {
                return string.Empty;
            }
      
        }

        public string Number
        {
            get
            {
                return string.Empty ;
            }
        }

        public string AreaID
        {
            get
            {
                return string.Empty;
            }
        }

        public string AreaDescription
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion IBenutzer Member

        #region IIdentifier Memeber

        /// <summary>
        /// IIdentifier requires a setter, but assignments are discarded; reading ID right after
        /// setting it still returns an empty string, so the placeholder can never be given an
        /// identity.
        /// </summary>
        public string ID
        {
            get
            {
                return string.Empty;
            }
            set { }
        }

        #endregion IIdentifier Memeber
    }
}
