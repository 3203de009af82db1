// Stand-in for the ZUGFeRD service: one tax registration of a party ("VA" VAT id, "FC" tax number).
namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class TaxRegistration
    {
        public string Type { get; set; }

        public string Value { get; set; }
    }
}
