/*
 * A validator extender (loaded with the index-mask extensions) that checks the invoice number of the company mask's accounting section.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IInvoiceNumberValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
