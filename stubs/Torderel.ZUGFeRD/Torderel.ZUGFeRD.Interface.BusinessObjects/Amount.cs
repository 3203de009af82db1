// Stand-in for the ZUGFeRD service: an amount of an e-invoice with its currency code.
namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class Amount
    {
        public decimal Value { get; set; }

        public string Currency { get; set; }
    }
}
