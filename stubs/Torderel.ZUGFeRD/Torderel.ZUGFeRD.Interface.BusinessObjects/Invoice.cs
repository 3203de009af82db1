// Stand-in for the ZUGFeRD service: the invoice data read from an e-invoice.
using System;
using Torderel.Framework.ServiceBus.Crosscut;

namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public class Invoice : Result
    {
        public string NumberFormatted { get; set; }

        public DateTime InvoiceDateFormatted { get; set; }

        public Amount AmountFormatted { get; set; }

        public bool IsTestInvoice { get; set; }

        public TradeParty Seller { get; set; }
    }
}
