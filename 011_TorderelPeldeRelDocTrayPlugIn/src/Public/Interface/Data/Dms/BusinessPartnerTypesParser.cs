/*
 * Maps business partner types to and from one-letter codes: "D" is Customer and "K" is Supplier.
 * The two methods reverse each other only for these two values. Any other string parses to
 * Unknown, and any other value becomes an empty string.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    /// <summary>
    /// Converts business partner types from and to their string representation.
    /// </summary>
    public static class BusinessPartnerTypesParser
    {
        /// <summary>
        /// Parse a given business partner type string into a <see cref="BusinessPartnerTypes"/> entry.
        /// </summary>
        /// <param name="businessPartnerType">Specifies the business partner type string to parse.</param>
        /// <returns>Returns a <see cref="BusinessPartnerTypes"/> entry. Returns <see cref="BusinessPartnerTypes.Unknown"/> If no match was found.</returns>
        public static BusinessPartnerTypes Parse(string businessPartnerType)
        {
            switch (businessPartnerType)
            {
                // Matching is exact and case-sensitive, so "d", " D" and null all give Unknown.
                case "D": return BusinessPartnerTypes.Customer;
                case "K": return BusinessPartnerTypes.Supplier;
                default: return BusinessPartnerTypes.Unknown;
            }
        }

        /// <summary>
        /// Convert a <see cref="BusinessPartnerTypes"/> value into a string.
        /// </summary>
        /// <param name="businessPartnerType">Specifies the business partner type to parse into a string.</param>
        /// <returns>Returns a string representation of <paramref name="businessPartnerType"/>.</returns>
        public static string ToString(BusinessPartnerTypes businessPartnerType)
        {
            switch (businessPartnerType)
            {
                case BusinessPartnerTypes.Customer: return "D";
                case BusinessPartnerTypes.Supplier: return "K";
                // An empty string parses back to Unknown, so a round trip through both methods
                // keeps Unknown as Unknown.
                default: return string.Empty;
            }
        }
    }
}
