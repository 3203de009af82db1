/*
 * Checks that the business-partner parser maps exactly "D" and "K" to their types and treats any
 * other code, even a lowercase one, as Unknown.
 */
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Xunit;

namespace Enterprise.Tests.P011
{
    /// <summary>
    /// The one-letter business-partner codes the master data carries ("D" customer, "K" supplier).
    /// </summary>
    public class BusinessPartnerTypesParserTests
    {
        [Fact]
        public void Parse_MapsTheCodesAndNothingElse()
        {
            Assert.Equal(BusinessPartnerTypes.Customer, BusinessPartnerTypesParser.Parse("D"));
            Assert.Equal(BusinessPartnerTypes.Supplier, BusinessPartnerTypesParser.Parse("K"));
            Assert.Equal(BusinessPartnerTypes.Unknown, BusinessPartnerTypesParser.Parse("d"));
            Assert.Equal("K", BusinessPartnerTypesParser.ToString(BusinessPartnerTypesParser.Parse("K")));
            // Unknown has no code, so formatting it back gives an empty string; a known type
            // round-trips, as "K" does above.
            Assert.Equal(string.Empty, BusinessPartnerTypesParser.ToString(BusinessPartnerTypes.Unknown));
        }
    }
}
