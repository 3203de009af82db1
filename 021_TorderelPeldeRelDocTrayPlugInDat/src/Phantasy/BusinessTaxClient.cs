/*
 * Links a case file, given by its number and location, to a tax client's Guid through plain
 * settable properties.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Phantasy
{
    internal sealed class BusinessTaxClient
    {
        internal string LawfileNumber { get; set; }

        internal int LawfileLocation { get; set; }

        internal Guid TaxClientGuid { get; set; }
    }
}
