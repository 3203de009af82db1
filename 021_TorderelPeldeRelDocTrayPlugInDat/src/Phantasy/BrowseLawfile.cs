/*
 * A light case-file entry used for lists and single lookups, filled from the attributes of an Akte
 * element by PhantasyDataAccess. DisplayName joins the register number and Kurzrubrum for showing
 * in a list.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Timers;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.Framework.Diagnostics;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Common;
using Torderel.Framework.PresentationModel;
using Torderel.Sdd.UI.ClientInterfaces;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Framework.Diagnostics.RealTimeTracing;

#pragma warning disable 1591

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Phantasy
{
    public sealed class BrowseLawfile : IBrowseLawfile
    {
        public string ID { get; set; }

        public string RegisterNummer { get; set; }

        public string Kurzrubrum { get; set; }

        public string Sachbearbeiter { get; set; }

        public string DisplayName
        {
            get
            {
                // Joined with one space and trimmed, so a missing part leaves no stray space:
                // RegisterNummer "105000123" with an empty Kurzrubrum gives "105000123", and the
                // blank entry from ReadAllLawfiles gives "".
                return String.Format(CultureInfo.CurrentCulture, "{0} {1}", RegisterNummer, Kurzrubrum).Trim();
            }
        }
    }
}
