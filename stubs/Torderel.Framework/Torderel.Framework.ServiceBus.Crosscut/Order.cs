// Stand-in for Torderel.Framework (service bus, crosscut data): an order as the order management returns it.

namespace Torderel.Framework.ServiceBus.Crosscut
{
    public class Order : Result
    {
        public Order()
        {
            ResultType = ResultType.Order;
        }

        public int OrderNumber { get; set; }
        public string OrderName { get; set; }
        public string OrderYear { get; set; }
        public string AssessmentYear { get; set; }
        public long ClientNumber { get; set; }
        public bool Internal { get; set; }
        public string OrderType { get; set; }
        public int Employee1Number { get; set; }
        public string Employee1Name { get; set; }
        public int Employee2Number { get; set; }
        public string Employee2Name { get; set; }
        public int PartnerNumber { get; set; }
        public string PartnerName { get; set; }
    }
}
