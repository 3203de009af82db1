/*
 * An assessment month with a number and a name; NullableNumber turns zero or negative numbers into
 * null, and DisplayName simply returns the name.
 */
using Torderel.Framework.ObjectBuilder;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    internal sealed class MonthOfAssessment : IMonthOfAssessment
    {
        public short Number { get; set; }

        public short? NullableNumber
        {
            get { return this.Number > 0 ? this.Number : (short?)null; }
        }
 
        public string Name { get; set; }

        public string DisplayName
        {
            get { return this.Name; }
        }
    }
}
