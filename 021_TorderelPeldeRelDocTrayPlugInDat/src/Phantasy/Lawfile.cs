/*
 * A full case file that PhantasyDataAccess.ReadXmlLawfile builds and ReadLawFile caches by Guid.
 * Besides the fields read from XML, it holds the current assignments that ReadLawFile adds to its
 * list. It also formats the register number on first request and derives a discarded flag from
 * AblageNr and Reaktiviert.
 */
using System.Collections.Generic;
using System.Globalization;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.Framework.Diagnostics;
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Phantasy
{
    internal sealed class Lawfile : ILawFile
    {
        /// <summary>
        /// Created once and exposed only by reference; ReadLawFile fills it while reading, and
        /// callers share the same list.
        /// </summary>
        private readonly IList<IComfortAssignment> lawFileAssignments = new List<IComfortAssignment>();

        private string formattedRegisterNumber = String.Empty;

        public string Id { get; set; }

        public string Rubrum { get; set; }

        public string RegisterNumber { get; set; }

        public string FormattedRegisterNumber
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod())
                {
                    // Computed on the first read only, then reused, so later changes to
                    // RegisterNumber or LocationNumber do not change it. Example: RegisterNumber
                    // "105000123" and LocationNumber 1234 give the last six characters "000123",
                    // 105000123 / 1000000 + 1900 = 2005, "1000012" cut to "012", and "34". The
                    // result is "000123-2005/012:34".
                    if (String.IsNullOrEmpty(this.formattedRegisterNumber))
                    {
                        long registerNumber = Int64.Parse(this.RegisterNumber);
                        string formattedRegisterYear = RegisterNumber.Length > 6 ? this.RegisterNumber.Substring(this.RegisterNumber.Length - 6, 6) : this.RegisterNumber;
                        var registerYear = registerNumber / 1000000 + 1900;
                        string even = String.Concat("10000", (this.LocationNumber / 100).ToString(CultureInfo.InvariantCulture));
                        string location = String.Concat("0", this.LocationNumber.ToString(CultureInfo.InvariantCulture));
                        this.formattedRegisterNumber = formattedRegisterYear + "-" + registerYear + "/" + even.Substring(even.Length - 3, 3) + ":" + location.Substring(location.Length - 2, 2);
                    }
                    Tracer.SetMethodReturnValue(trace, this.formattedRegisterNumber);
                    return this.formattedRegisterNumber;
                }
            }
        }

        public string ProjectNumber { get; set; }

        public int LocationNumber { get; set; }

        public int? ClerkNumber { get; set; }

        public Guid BusinessTaxClientId { get; set; }

        public IList<IComfortAssignment> LawFileAssignments
        {
            get { return this.lawFileAssignments; }
        }
        
        internal int AblageNr { get; set; }
        
        internal int Reaktiviert { get; set; }

        public bool IsDiscarded
        {
            get 
            { 
                using (IMethodTrace trace = Tracer.TraceMethod())
                {
                    // A file counts as discarded when it has a nonzero AblageNr and Reaktiviert is
                    // 0; a missing AblageNr reads as 0, so that file is not discarded.
                    bool returnValue = this.AblageNr != 0 && this.Reaktiviert == 0;
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }
    }
}
