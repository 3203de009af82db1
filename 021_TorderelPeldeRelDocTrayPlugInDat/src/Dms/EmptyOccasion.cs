/*
 * Gives IEreignis and IIdentifier a blank implementation in which Description, Year, Committee,
 * Type, Date, Shortname and Longname all return empty strings. Date is exposed as a string, so the
 * blank value is an empty string rather than a default date that would need parsing.
 */
using System;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Diagnostics;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Public and unsealed, so other assemblies can reference or derive from it; with no fields,
    /// all instances behave the same.
    /// </summary>
    public class EmptyOccasion : IEreignis, IIdentifier
    {
        /// <summary>
        /// This is a null occasion.
        /// </summary>
        #region IEreignis Member

        public string ID
        {
            get
            {
                return string.Empty;
            }
            // The setter drops the value; ID always reads back as an empty string.
            set
            {
            }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public string Year
        {
            get
            {
                return string.Empty;
            }
        }

        public string Committee
        {
            get
            {
                return string.Empty;
            }
        }

        public string Type
        {
            get
            {
                return string.Empty;
            }
        }

        public string Date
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

        public string Longname
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion IEreignis Member
    }
}
